/*
 * Builds the tutorial scene as objects: the shared game data, camera and audio, the board that
 * LevelScene.Board makes, then the guide's UI and the GuideController that is handed every piece
 * of it, and last the lesson complete box. The board has to exist before the guide, because the
 * bubble mask is created as the board's child.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// The tutorial: GuideController's four lessons over the board, with the tip line, the phone
    /// and shake hints, the four item buttons and the lesson complete box.
    /// </summary>
    public static class GuideScene
    {
        public static void Build()
        {
            Scenes.GameData();
            Camera cam = Scenes.MainCamera();
            Scenes.Audio();
            Add<NBSceneLoader>("SceneLoader");
            GameObject canvas = Obj("Canvas");
            GameObject prefabs = Obj("Prefabs", (Component)null, false);
            // The returned manager is kept so the bubble mask can be parented to it, and the
            // bubble prefabs go under the prefabs holder.
            BubbleManager board = LevelScene.Board(prefabs);
            GuideGravityCtrll gravity = Add<GuideGravityCtrll>("GuideGravity");

            GuideUIController ui = Add<GuideUIController>("GuideUI", canvas);
            ui.uiBox = Obj("uiBox", ui, false);
            ui.guideTitle = Label("guideTitle", ui);
            ui.skillBox = Obj("skillBox", ui.uiBox);
            ui.skillCount = Label("skillCount", ui.skillBox);
            ui.scoreBox = Obj("scoreBox", ui.uiBox);
            ui.scoreTxt = Label("scoreTxt", ui.scoreBox);
            ui.itembox = Obj("itembox", ui.uiBox);
            NBItemBoxControll items = ui.itembox.AddComponent<NBItemBoxControll>();
            items.costItem = false;
            Button[] allItem = new Button[4];
            for (int i = 0; i < 4; i++)
            {
                // This is declared inside the loop so each listener keeps its own id, "1" to "4".
                // A lambda that read i would see the loop's last value, 4, on every button.
                string id = (i + 1).ToString();
                allItem[i] = Btn("Item" + id, ui.itembox, () => items.UseItem(id));
            }

            GuideController guide = Add<GuideController>("Guide", canvas);
            guide.guideUi = ui;
            // The mask shares the bubbles' parent: a highlighted bubble moved after it shows through.
            guide.bubbleMask = Obj("bubbleMask", board, false);
            guide.uiMask = Obj("uiMask", guide, false);
            guide.itemMask = Obj("itemMask", guide, false);
            guide.guideTip = Add<NBTip>("GuideTip", canvas);
            guide.guideTip.tipText = Label("tipText", guide.guideTip);
            PhoneTipControll phone = Add<PhoneTipControll>("goTip", canvas, false);
            phone.gameObject.AddComponent<CanvasGroup>();
            guide.goTip = phone.gameObject;
            guide.waveTip = Add<WaveEffect>("waveTip", canvas, false).gameObject;
            guide.handTip = Add<HandEffect>("handTip", canvas, false).gameObject;
            guide.allItem = allItem;
            guide.paopoacamera = cam;
            // This is bit 8 of the layer mask, 256, the layer that LevelScene.Bubble puts every
            // bubble on.
            guide.targetLayer = 1 << 8;

            GuideCompleteBox done = Add<GuideCompleteBox>("GuideComplete", canvas);
            done.mask = Obj("mask", done, false);
            done.uiBox = Obj("uiBox", done, false);
            done.buttonTxt = Label("buttonTxt", Btn("Next", done.uiBox, done.OnClickNextGuide));

            Placeholders(canvas, prefabs, gravity.gameObject);
        }
    }
}
