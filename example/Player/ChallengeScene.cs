/*
 * Builds a challenge scene in code: game data, camera and audio first, then a canvas, an inactive
 * Prefabs root holding the board, the challenge screens and the controller. Each screen gets an
 * inactive uiBox whose buttons call the screen's or the manager's handlers, and the manager is
 * handed all four screens. The controller shares its object with a BDInput and gets the manager
 * and a spawn point. Placeholders runs last, so only references still unset after this wiring get
 * blank objects.
 */
using UnityEngine;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// A challenge: NBChallengeController with its tilt input, the board, and the challenge's
    /// play, pause, success and failed screens.
    /// </summary>
    public static class ChallengeScene
    {
        public static void Build()
        {
            Scenes.GameData();
            Scenes.MainCamera();
            Scenes.Audio();
            GameObject canvas = Obj("Canvas");
            GameObject prefabs = Obj("Prefabs", (Component)null, false);
            LevelScene.Board(prefabs);

            ChallengeUIManager ui = Add<ChallengeUIManager>("ChallengeUI", canvas);
            ChallengePlayUI play = Add<ChallengePlayUI>("PlayUI", ui);
            // uiBox starts inactive, so each screen stays hidden until it is shown.
            play.uiBox = Obj("uiBox", play, false);
            Btn("Pause", play.uiBox, play.OnClickPause);
            ChallengePauseUI pause = Add<ChallengePauseUI>("PauseUI", ui);
            pause.uiBox = Obj("uiBox", pause, false);
            Btn("Resume", pause.uiBox, pause.OnClickResume);
            Btn("Home", pause.uiBox, ui.OnClickHome);
            ChallengeSuccessUI success = Add<ChallengeSuccessUI>("SuccessUI", ui);
            success.uiBox = Obj("uiBox", success, false);
            Btn("Home", success.uiBox, ui.OnClickHome);
            ChallengeFailedUI failed = Add<ChallengeFailedUI>("FailedUI", ui);
            failed.uiBox = Obj("uiBox", failed, false);
            Label("text", failed.uiBox, "Time is up!");
            Btn("Home", failed.uiBox, ui.OnClickHome);
            ui.challengePlayUi = play;
            ui.challengePauseUi = pause;
            ui.challengeSuccessUi = success;
            ui.challengeFailedUi = failed;

            NBChallengeController game = Add<NBChallengeController>("Challenge");
            game.gameObject.AddComponent<BDInput>();
            game.UIController = ui;
            game.BubbleAddPos = Obj("BubbleAddPos", game).transform;
            game.BubbleAddPos.position = new Vector3(0, 250, 0);

            Placeholders(canvas, game.gameObject, prefabs);
        }
    }
}
