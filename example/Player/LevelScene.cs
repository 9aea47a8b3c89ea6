/*
 * Builds a normal level's objects and wires the fields of the game's own components. These are the
 * board, BD with the point where bubbles are added and its tip texts, the HUD and the boxes
 * UIManager switches between, the buy dialog and the frame lock. Clip plays the part of an
 * animation clip: given an object and a length, it turns the object off that many seconds after
 * each time it is turned on. GuideScene builds its board through the same public Board method.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// A normal level: BD with its bubble adder and tilt input, the board, the boxes UIManager
    /// drives, the item box, the buy dialog and the frame lock.
    /// </summary>
    public static class LevelScene
    {
        public static void Build()
        {
            Scenes.GameData();
            Scenes.MainCamera();
            Scenes.Audio();
            GameObject canvas = Obj("Canvas");
            GameObject prefabs = Obj("Prefabs", (Component)null, false);

            Board(prefabs);

            BD bd = Add<BD>("BD");
            bd.BubbleAddPos = Obj("BubbleAddPos", bd).transform;
            // The add point is x 0, y 250. On Game.Board's 40 unit grid that is column (0 + 240) /
            // 40 = 6 and row (400 - 250) / 40 = 3.75, cut to 3.
            bd.BubbleAddPos.position = new Vector3(0, 250, 0);
            Add<BDBubbleAdd>("BubbleAdder", bd);
            Add<BDInput>("Input", bd);
            bd.gameTip = Add<NSTip>("Tip", canvas, false);
            bd.gameTip.tipText = Label("tipText", bd.gameTip);
            bd.readyTip = Label("ReadyTip", canvas, "Ready Go!", false).gameObject;
            bd.hurryTip = Label("HurryTip", canvas, "Hurry up!", false).gameObject;
            // The game shows these and never hides them: their animation did, as long as the
            // wait that follows them in BD.
            Clip.On(bd.readyTip, 1.4f);
            Clip.On(bd.hurryTip, 1.5f);

            UIManager ui = Add<UIManager>("UI", canvas);
            GameUIBox hud = Add<GameUIBox>("GameUIBox", canvas);
            hud.gameObject.AddComponent<ICLooper>();
            hud.uiBox = Obj("uiBox", hud, false);
            hud.levelPassEff = Label("levelPassEff", hud.uiBox, "Level passed!", false).gameObject;
            hud.timeTextDangerColor = Color.red;
            Btn("Pause", hud.uiBox, hud.OnPauseBtnClick);
            NBItemBoxControll items = Add<NBItemBoxControll>("ItemBox", hud.uiBox);
            items.itemGrid = Obj("itemGrid", items).transform;

            GameBox game = Add<GameBox>("GameBox", canvas, false);

            PauseBox pause = Add<PauseBox>("PauseBox", canvas);
            pause.mask = Obj("mask", pause, false);
            pause.uiBox = Obj("uiBox", pause, false);
            Btn("Resume", pause.uiBox, pause.OnPlayBtnClick);
            Btn("Replay", pause.uiBox, pause.OnRePlayBtnClick);
            Btn("Home", pause.uiBox, pause.OnBackBtnClick);

            GameFailedBox failed = Add<GameFailedBox>("GameFailedBox", canvas);
            failed.mask = Obj("mask", failed, false);
            failed.uiBox = Obj("uiBox", failed, false);
            Button watch = Btn("WatchAd", failed.uiBox, failed.OnWatchADBtnClick, false);
            Label("text", watch);
            failed.WatchAdBtn = watch.gameObject;
            failed.adTipText = new[] { "Watch a video: more time!", "Loading a video..." };
            Btn("FailedPlayAgain", failed.uiBox, failed.OnPlayAgainBtnClick);

            BDWinLevelStart start = Add<BDWinLevelStart>("LevelStartBox", canvas);
            start.uiBox = Obj("uiBox", start, false);
            start.effStart = Obj("effStart", start, false);
            // The start box's panel turns itself off 2 s after each time it is shown.
            Clip.On(start.uiBox, 2f);

            GameCompleteBox complete = Add<GameCompleteBox>("GameCompleteBox", canvas);
            complete.mask = Obj("mask", complete, false);
            complete.uiBox = Obj("uiBox", complete, false);
            complete.zeroTxtScore = Label("zeroTxtScore", complete.uiBox, "0");
            complete.zeroTxtShake = Label("zeroTxtShake", complete.uiBox, "0");
            complete.startGameBtn = Btn("NextLevel", complete.uiBox, complete.OnNextLevelBtnClick).gameObject;
            complete.backHomeBtn = Btn("BackHome", complete.uiBox, complete.OnBackHomeBtnClick).gameObject;
            complete.restartBtn = Btn("PlayAgain", complete.uiBox, complete.OnPlayAgainBtnClick).gameObject;
            complete.coinRewardAudio = complete.gameObject.AddComponent<AudioSource>();

            ui.gameUIBox = hud;
            // In UIBoxType's order.
            ui.boxes = new NBUIBox[] { hud, game, pause, failed, start, complete };
            Scenes.BuyDialog(canvas);

            FrameLock frame = Add<FrameLock>("FrameLock");
            frame.lockFrame = true;
            frame.maxFrame = 50;

            Placeholders(canvas, bd.gameObject, prefabs);
        }

        /// <summary>
        /// The board and its bubbles: normal, stone and special, on the Bubble layer (8) with the
        /// Bubble tag, the score tip, and the walls ContectEdge places (2D boxes as thick as its widths).
        /// </summary>
        public static BubbleManager Board(GameObject _prefabs)
        {
            BubbleManager board = Add<BubbleManager>("Board");
            StoneBubbleUnit stone = Bubble<StoneBubbleUnit>("StoneBubble", _prefabs);
            stone.HitText = Label("HitText", stone);
            SpecialBubbleUnit special = Bubble<SpecialBubbleUnit>("SpecialBubble", _prefabs);
            // This is a trigger circle of radius 90 on a child of the special bubble, against the
            // bubble body's 28. As a trigger it reports what overlaps it without pushing anything.
            special.checkCollider = Add<SpecialCheckCollider>("Check", special, false);
            CircleCollider2D area = special.checkCollider.gameObject.AddComponent<CircleCollider2D>();
            area.radius = 90;
            area.isTrigger = true;
            // The prefabs are indexed 0 for the plain bubble, 1 for the stone and 2 for the
            // special.
            board.bubblePrefabs = new BubbleUnit[] { Bubble<BubbleUnit>("Bubble", _prefabs), stone, special };
            BDScoreTip tip = Add<BDScoreTip>("ScoreTip", _prefabs);
            tip.TextUI = Label("text", tip);
            board.scoreTip = tip;
            ContectEdge edge = Add<ContectEdge>("Walls");
            edge.mainCamera = Camera.main;
            // Every wall width is 20, the same as the thickness the wall colliders get below.
            edge.leftWidth = edge.rightWidth = edge.topWidth = edge.bottomWidth = 20;
            Placeholders(edge.gameObject);
            // The walls are ordered left, right, top, bottom, so the first two are the upright
            // ones.
            Transform[] walls = { edge.leftWall, edge.rightWall, edge.topWall, edge.bottomWall };
            for (int i = 0; i < 4; i++)
                walls[i].gameObject.AddComponent<BoxCollider2D>().size = i < 2 ? new Vector2(20, 1000) : new Vector2(1000, 20);
            return board;
        }

        /// <summary>
        /// Makes one bubble prefab of type T under the prefabs holder. It gets the Bubble tag and
        /// layer 8, which the tutorial's target mask 1 &lt;&lt; 8 matches, a UI Image for its look
        /// and a circle collider of radius 28, so two touching bubbles sit 56 apart.
        /// </summary>
        static T Bubble<T>(string _name, GameObject _prefabs) where T : BubbleUnit
        {
            GameObject go = Obj(_name, _prefabs);
            go.tag = "Bubble";
            go.layer = 8;
            T bubble = go.AddComponent<T>();
            bubble.bubbleImage = go.AddComponent<Image>();
            bubble.bubCollider = go.AddComponent<CircleCollider2D>();
            bubble.bubCollider.radius = 28;
            // A Rigidbody2D is dynamic by default, so the bubble falls with Physics2D.gravity,
            // which Game.Start sets to 980 downwards.
            go.AddComponent<Rigidbody2D>();
            return bubble;
        }
    }

    /// <summary>
    /// What a scene's animation clip does to an object the game turns on and never off: turns it
    /// off when the clip ends.
    /// </summary>
    public class Clip : MonoBehaviour
    {
        /// <summary>
        /// These are the seconds the object stays on after each enable.
        /// </summary>
        public float length;
        /// <summary>
        /// This holds the time left in the current showing and counts down from length.
        /// </summary>
        float mLeft;

        public static void On(GameObject _go, float _length)
        {
            _go.AddComponent<Clip>().length = _length;
        }

        void OnEnable()
        {
            // It is reset on every enable, so an object shown a second time gets the full length
            // again rather than whatever was left.
            mLeft = length;
        }

        void Update()
        {
            // This uses scaled frame time, so the countdown stops while Time.timeScale is 0, and
            // also while the object is off, since Update runs only on active objects. With length
            // 1.4 and 0.02 s frames it reaches zero after about 70 frames.
            mLeft -= Time.deltaTime;
            if (mLeft <= 0)
                gameObject.SetActive(false);
        }
    }
}
