/// <summary>
/// Music control for the mode controllers.
/// </summary>
public static class ICMusicPlayer
{
    public static void Stop()
    {
        AudioManager.Instance.StopMusic();
    }
}
