/*
 * Registers each scene builder with the engine under its scene name and builds the objects that
 * several scenes share. GameData builds the web pages, the account, the tables and the item
 * factory with its two item prefabs, and stores its root object in sGameData. Audio then hangs the
 * AudioManager under that root, so it must run after GameData in the same build, which the
 * "GameData" scene's lambda does. BuyDialog builds the buy dialog and the purchase result box on a
 * given canvas. It links the result box's button to the dialog's close handler.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// The scenes the game loads, registered with the engine, and the parts several scenes hold.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            // The order inside this lambda matters: Audio reads sGameData, which GameData sets, so
            // calling Audio first would parent the music to whatever object an earlier build left
            // there.
            EngineHost.RegisterScene("GameData", () => { GameData(); Audio(); });
            EngineHost.RegisterScene("MainScene", MainScene.Build);
            EngineHost.RegisterScene("sc_Level", LevelScene.Build);
            EngineHost.RegisterScene("sc_Challenge", ChallengeScene.Build);
            EngineHost.RegisterScene("sc_Guide", GuideScene.Build);
            EngineHost.RegisterScene("Combat", CombatScene.Build);
        }

        /// <summary>
        /// The game data every scene holds and keeps across loads (a later copy removes itself): the
        /// web center with its pages, the save with its account, the challenge chosen, the tables
        /// and the item factory.
        /// </summary>
        public static void GameData()
        {
            // With no current game, or no server URL, every page gets an empty URL and correctNet
            // below is false.
            string server = Game.Current == null ? null : Game.Current.ServerUrl;
            ICWebCenter web = Add<ICWebCenter>("WebCenter");
            web.ACC = "player";
            web.NICKY = "Player";
            foreach (string function in new[] { "AccInfo", "AccInfoUpdate", "RequestProp" })
            {
                ICWebPage page = Add<ICWebPage>(function, web);
                page.Function = function;
                page.URL = string.IsNullOrEmpty(server) ? string.Empty : server.TrimEnd('/') + "/" + function;
            }

            GameObject data = Obj("GameData");
            // Kept in a static field so that Audio, called after this method, can parent to the
            // same object.
            sGameData = data;
            data.tag = "GameData";
            NBAcc acc = data.AddComponent<NBAcc>();
            acc.INFO = new NBAccountInfo();
            data.AddComponent<NBSaving>();
            Add<ChallengeInfo>("ChallengeInfo", data);
            Table<BDLevel>("Level", data, "Data/Level");
            Table<BDTip>("Tip", data, "Data/Tip");
            Table<NBItemData>("Items", data, "Data/Item");
            Table<NBTreasureBoxData>("Boxes", data, "Data/TreasureBox");
            Table<NBCommodityData>("Commodity", data, "Data/Commodity");

            NBItemFactory factory = Add<NBItemFactory>("ItemFactory", data);
            GameObject prefabs = Obj("Prefabs", factory, false);
            NBBubbleItem item = Add<NBBubbleItem>("BubbleItem", prefabs);
            item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnClickItem);
            item.icon = Add<Image>("icon", item);
            item.nameTxt = Label("nameTxt", item);
            item.countTxt = Label("countTxt", item);
            factory.bubbleItemPrefab = item;
            NBTreasureBoxItem box = Add<NBTreasureBoxItem>("TreasureBox", prefabs);
            Button open = box.gameObject.AddComponent<Button>();
            // The box's button starts disabled, so clicks on a box do nothing until something
            // enables it; the listener is attached now all the same.
            open.enabled = false;
            open.onClick.AddListener(box.OnClickBox);
            box.iconImag = Add<Image>("iconImag", Obj("IconRoot", box)).gameObject;
            box.countDownText = Label("countDownText", box, "", false);
            box.frezzeBubble = Btn("frezzeBubble", box, box.OnClickBubble).gameObject;
            box.boxEffect = Obj("boxEffect", box, false);
            factory.treasureBoxPrefab = box;

            NBGameDataController controller = data.AddComponent<NBGameDataController>();
            // This is true only when a server URL was given, matching the page URLs set above.
            controller.correctNet = !string.IsNullOrEmpty(server);
            controller.challengeInfoFile = "Data/Challenge";
            Placeholders(data);
        }

        /// <summary>
        /// Adds a table reader named _name under _parent and gives it the bundled text asset at
        /// _file. It also sets a fetch URL when a table URL is configured.
        /// </summary>
        static T Table<T>(string _name, GameObject _parent, string _file) where T : BCInfoReader
        {
            T table = Add<T>(_name, _parent);
            // The bundled text is assigned whether or not a URL is set below.
            table.Info = Resources.Load<TextAsset>(_file);
            if (!string.IsNullOrEmpty(Game.Current?.TableUrl))
                table.URL = Game.Current.TableUrl + System.IO.Path.GetFileName(_file) + ".txt";
            return table;
        }

        public static Camera MainCamera()
        {
            Camera cam = Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.orthographic = true;
            cam.transform.position = new Vector3(0, 0, -10);
            return cam;
        }

        /// <summary>
        /// The root object built by the latest GameData call; null before the first call.
        /// </summary>
        static GameObject sGameData;

        /// <summary>
        /// The music and sounds, under the game data just built, so they are kept across loads with it
        /// (a later copy removes itself) and the sound switched off stays off.
        /// </summary>
        public static AudioManager Audio()
        {
            // This relies on GameData having already run in this build; otherwise sGameData still
            // holds an earlier root, or null.
            AudioManager audio = Add<AudioManager>("AudioManager", sGameData);
            audio.allBGM = new[] { "BGM1", "BGM2", "BGM3" };
            audio.specialBGM = "BonusBGM";
            return audio;
        }

        /// <summary>
        /// The buy dialog and what it shows after a purchase; closing that goes through the
        /// dialog's close too, so a level paused for the purchase goes on.
        /// </summary>
        public static BuyItemControll BuyDialog(GameObject _canvas)
        {
            BuyItemControll buy = Add<BuyItemControll>("Buy", _canvas);
            buy.mask = Obj("mask", buy, false);
            buy.uiBox = Obj("uiBox", buy, false);
            buy.icon = Add<Image>("icon", buy.uiBox);
            buy.countObj = Obj("countObj", buy.uiBox);
            buy.nameTxt = Label("nameTxt", buy.uiBox);
            buy.priceTxt = Label("priceTxt", buy.uiBox);
            buy.countTxt = Label("countTxt", buy.countObj);
            buy.descriptionTxt = Label("descriptionTxt", buy.uiBox);
            // Both count buttons call one handler, with +1 for Add and -1 for Div.
            Btn("Add", buy.countObj, () => buy.OnClickAddOrDivBtn(1));
            Btn("Div", buy.countObj, () => buy.OnClickAddOrDivBtn(-1));
            Btn("BuyIt", buy.uiBox, buy.OnClickBuy);
            Btn("CloseBuy", buy.uiBox, buy.OnClickCloseBtn);
            buy.qiongBTip = Label("qiongBTip", Obj("Prefabs", buy, false), "Not enough coins!").gameObject;
            Clip.On(buy.qiongBTip, 1.5f);

            NBSShowBuy got = Add<NBSShowBuy>("ShowBuy", _canvas);
            got.uiBox = Obj("uiBox", got, false);
            got.icon = Add<Image>("icon", got.uiBox);
            got.gotTxt = Label("gotTxt", got.uiBox);
            Button ok = Btn("GotIt", got.uiBox, got.OnClickClose);
            // The GotIt button carries two listeners: the result box's own close and the buy
            // dialog's close, so one click shuts both.
            ok.onClick.AddListener(buy.OnClickCloseBtn);
            return buy;
        }
    }
}
