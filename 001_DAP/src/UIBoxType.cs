/// <summary>
/// Enumerates UI box kinds such as pause, game end and success.
/// </summary>
public enum UIBoxType
{
    GameUIBox,
    GameBox,
    PauseBox,
    GameEndBox,
    GameStart,
    GameSuccessBox,
}
