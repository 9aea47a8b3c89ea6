// Replacement for the audio toolkit's AudioController / AudioObject, which can't be had here.
// Lives in stubs/AudioToolkit. There is no sound device, so nothing is heard: it keeps which music
// plays, whether it is paused or stopped, and its pitch.
using System.Collections.Generic;

public static class AudioController
{
    // The music playing or paused now; null before any music and after StopMusic.
    public static AudioObject CurrentMusic { get; private set; }

    // Replaces the current music (volume, delay and start time don't matter without a device).
    public static AudioObject PlayMusic(string name, float volume, float delay, float startTime)
    {
        StopMusic(0f);
        CurrentMusic = new AudioObject(name);
        return CurrentMusic;
    }

    public static void StopMusic(float fadeOut)
    {
        if (CurrentMusic != null) CurrentMusic.stopped = true;
        CurrentMusic = null;
    }

    public static void PauseMusic(float fadeOut)
    {
        if (CurrentMusic != null) CurrentMusic.paused = true;
    }

    public static void UnpauseMusic(float fadeIn)
    {
        if (CurrentMusic != null) CurrentMusic.paused = false;
    }

    public static AudioObject Play(string name)
    {
        return Play(name, 1f, 0f, 0f);
    }

    public static AudioObject Play(string name, float volume, float delay, float startTime)
    {
        return new AudioObject(name);
    }
}

public class AudioObject
{
    internal bool paused, stopped;

    internal AudioObject(string name) { clipName = name; }

    public string clipName { get; }
    public float pitch { get; set; } = 1f;
    public bool IsPaused => paused && !stopped;
}
