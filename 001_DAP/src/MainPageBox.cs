/*
 * Runs the main menu. It mirrors the saved coin count in coinText, toggles sound through
 * AudioManager and sends the player into the level scene through StartGame. The new-game and clean
 * buttons ask for confirmation with an NUI dialog. They change the save data only when OK is
 * chosen, then start the level the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainPageBox : NBUIBox
{
    public Image SoundImage;
    public Text coinText;
    /// <summary>
    /// Last coin value shown. Update compares it with the saved coins every frame and redraws the
    /// label when they differ, so changes made elsewhere appear without any event.
    /// </summary>
    private int myCoin;

    bool isFlashAd;

    /// <summary>
    /// When set in the inspector, Start overwrites the saved coins with 50000 and saves. Update
    /// corrects the label shown just before on the next frame.
    /// </summary>
    public bool haoDuoQian;


    private void Start()
    {
        BBase.AddLog("欢迎来到泡泡乐.");

        if (!AudioManager.Instance.isPlaying)
        {
            // The grey icon marks sound off; OnSoundBtnClick switches between this colour and
            // white.
            SoundImage.color = new Color(0.8f, 0.8f, 0.8f);
        }
        //播放背景声音
        else
        {
            AudioManager.Instance.PlayMusic("UIMusic");
        }

        if(GameData.Instacne != null)
        {
            UpdateCoin(GameData.SaveData.Coin);
        }

        if (GameData.Instacne != null)
        {
            if (haoDuoQian)
            {
                GameData.SaveData.Coin = 50000;
                GameData.SaveData.Save();
            }
        }
    }

    public void UpdateCoin(int _coin)
    {
        coinText.text = "x" + _coin;
        myCoin = _coin;


    }

    private void Update()
    {
        if (myCoin != GameData.SaveData.Coin)
        {
            UpdateCoin(GameData.SaveData.Coin);
        }
    }

    public override void ShowBox()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 點擊開始
    /// </summary>
    public void OnRestartGameClick()
    {
        AudioManager.Instance.ButtonClick();
        NUI.UI.ShowBox("R u Sure", " <color=#FF9000>Start a new game?</color>\nU will have a more enjoyable game from level:1.\n<size=18><color=#FF6060>[Some of your records will be reserved anyway.]</color></size> ", NUI.UIButtonsModel.bmOkCancel).WaitClose((box, result) =>
        {
            if (result == NUI.UIWindowResult.wrOK)
            {
                Debug.Log("重置游戏");
                AudioManager.Instance.ButtonClick();
                // The save data is reset before the scene load, so the level starts from the reset
                // save.
                GameData.SaveData.RestartGame();

                StartGame();
            }
        });
    }

    /// <summary>
    /// 点击清理按钮
    /// </summary>
    public void OnCleanClick()
    {
        AudioManager.Instance.ButtonClick();


        //系统弹框--有两个按钮，清理和取消
        NUI.UI.ShowBox("Notice", "Are U want to clean all your saved info?", NUI.UIButtonsModel.bmOkCancel).WaitClose((box, result) =>
        {
            //弹框确认 清理按钮
            if (result == NUI.UIWindowResult.wrOK)
            {
                AudioManager.Instance.ButtonClick();
                int guideLevel = PlayerPrefs.GetInt("GuideLevel", 1);
                //清理本地数据
                GameData.SaveData.ClearData();
                //保存数据
                PlayerPrefs.Save();

                StartGame();
            }
        });
    }

    //开始游戏
    public void OnStartGameClick()
    {
        AudioManager.Instance.ButtonClick();

        // Without a scene loader instance, the press only plays the click sound.
        if (NBSceneLoader.Instance!=null)
        {
            Debug.Log("加载场景");
            StartGame();
        }
    }

    public void OnChallengeGameClick()
    {
        // Loads the challenge scene with SceneManager directly, without the scene loader or a
        // click sound.
        UnityEngine.SceneManagement.SceneManager.LoadScene("sc_Challenge");
    }

    /// <summary>
    /// 关于按钮
    /// </summary>
    public void OnAboutClick()
    {
        AudioManager.Instance.ButtonClick();
    }

    /// <summary>
    /// 记录按鈕
    /// </summary>
    public void OnRecordBtnClick()
    {
        AudioManager.Instance.ButtonClick();
    }

    /// <summary>
    /// 商店鈕
    /// </summary>
    public void OnClickShopBtn()
    {
        AudioManager.Instance.ButtonClick();
        ISingleton<NNBShop>.Instance.OnClickOpenShop();

    }


    public void OnSoundBtnClick()
    {
        Debug.Log("点击声音");

        if (AudioManager.Instance.isPlaying)
        {
            AudioManager.Instance.DisenableAudio();
            SoundImage.color = new Color(0.8f, 0.8f, 0.8f);
        }
        else
        {
            
            Debug.Log("恢复声音");
            AudioManager.Instance.EnableAudio();
            SoundImage.color = new Color(1f, 1f, 1f);
        }

 
    }

    private void StartGame() 
    {
        // The first delegate reports whether BD.Instance exists yet, and the second calls
        // LevelStart on it.
        NBSceneLoader.Instance.LoadScene("sc_level", () => { return BD.Instance != null; }, () => { BD.Instance.LevelStart(); }, 0.0f);
    }
 
}
