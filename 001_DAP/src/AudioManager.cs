/*
 * Wraps AudioController in a single shared component whose playback methods return early once
 * isPlaying is false. The music methods record currentMusicName and currentAudio so that later
 * calls can replay the last track (PlayOldMusic) or speed it up (AccelerateBGM). PlayRandomMusic
 * relies on RandomABGM, which avoids picking the track that is already recorded. DisenableAudio
 * and EnableAudio flip isPlaying, and EnableAudio restarts the "UIMusic" track.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private bool isPauseMusic = false;
    public bool isPlaying = true;
    public static AudioManager Instance = null;

    public string[] allBGM;
    public string specialBGM;
    private string currentMusicName;
    private AudioObject currentAudio;
    // Use this for initialization
    void Awake()
    {
        // A second instance destroys its own object at once, so Instance keeps pointing at the
        // first one.
        if (AudioManager.Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }

        AudioManager.Instance = this;
    }

    public void DisenableAudio()
    {
        // The pause has to come before the flag is cleared, because PauseMusic returns without
        // pausing once isPlaying is false.
        PauseMusic(0);
        isPlaying = false;
    }

    public void EnableAudio()
    {
        isPlaying = true;
        PlayMusic("UIMusic");
    }

    public void PlayMusic(string music)
    {
        if (!isPlaying)
            return;

        currentMusicName = music;
        currentAudio = AudioController.PlayMusic(music, 1f, 0f, 0f);
        currentAudio.pitch = 1f;
    }

    public void PlayOldMusic()
    {
        if (!isPlaying)
            return;

        if (string.IsNullOrEmpty(currentMusicName))
            return;

        currentAudio= AudioController.PlayMusic(currentMusicName, 1f, 0f, 0f);
    }

    public void PlayRandomMusic(bool _isChange, float _volume = 1f)
    {
        if (!isPlaying)
            return;

        // RandomABGM compares against the previous currentMusicName, so it must run before the
        // field is overwritten.
        currentMusicName = RandomABGM();
      
        if (!_isChange)
        {
            currentAudio = AudioController.PlayMusic(currentMusicName, _volume, 0f, 0f);
            currentAudio.pitch = 1f;
        }
        else
        {
            // When changing tracks, the running music is stopped with a 1-second argument before
            // the new track starts.
            AudioController.StopMusic(1f);

            currentAudio=AudioController.PlayMusic(currentMusicName, _volume, 1f, 0f);

            //现在不能播放同一个背景
            currentAudio.pitch = 1f;
        }
    }

    public void PlayBonusMusic()
    {
        if (!isPlaying)
            return;

        currentMusicName = specialBGM;
        Debug.Log(currentMusicName);
        AudioController.StopMusic(1f);
        //加载背景音乐资源
        currentAudio = AudioController.PlayMusic(currentMusicName, 1f, 1.2f, 0f);
        currentAudio.pitch = 1f;
    }

    // 结束所有音乐播放
    public void StopMusic(float _fadeOut = 0f)
    {
        if (!isPlaying)
            return;

        AudioController.StopMusic(_fadeOut);
    }

    //暂停音乐
    public void PauseMusic(float _fadeOut = 0f)
    {
        if (!isPlaying)
            return;

        AudioController.PauseMusic(_fadeOut);
        isPauseMusic = true;
    }

    //继续播放音乐
    public void ResumeMusic(float _fadeIn)
    {
        if (!isPlaying)
            return;

        AudioController.UnpauseMusic(_fadeIn);
        isPauseMusic = false;
    }

    public void AccelerateBGM()
    {
        if (!isPlaying)
            return;

        if (currentAudio != null)
        {
            // Pitch stays at 1.2 until PlayMusic, PlayRandomMusic or PlayBonusMusic sets it back
            // to 1. PlayOldMusic does not reset it.
            currentAudio.pitch = 1.2f;
        }
    }
    //音效调用
    public void Play(string sound)
    {
        if (!isPlaying)
            return;

        AudioController.Play(sound);
    }

    public void Play(string sound, float _volumn, float _delay)
    {
        if (!isPlaying)
            return;

        AudioController.Play(sound, _volumn, _delay, 0);
    }

    public void ButtonClick()
    {
        if (!isPlaying)
            return;

        Play("Button");
    }

    public void PlayBubble()
    {
        if (!isPlaying)
            return;

        // The integer overload of Random.Range excludes the upper bound, so random is 1 or 2,
        // giving "Boom1" or "Boom2".
        int random = Random.Range(1, 3);
        Play("Boom"+random);
    }

    private string RandomABGM()
    {
        string tempBGM=currentMusicName;
        // With fewer than two tracks there is no different track to pick. A single entry is
        // returned as it is, and a null or empty array returns the previous name unchanged.
        if (allBGM == null || allBGM.Length < 2)
        {
            return (allBGM != null && allBGM.Length == 1) ? allBGM[0] : tempBGM;
        }
        // Keeps drawing until the pick differs from the previous track. For example, with tracks
        // A, B and C and A last played, only B or C can come back.
        while (true)
        {
            string tempCurrentMusic = allBGM[Random.Range(0, allBGM.Length)];
            if (tempBGM != tempCurrentMusic)
            {
                tempBGM = tempCurrentMusic;
                break;
            }
        }
        return tempBGM;
      
    }



}
