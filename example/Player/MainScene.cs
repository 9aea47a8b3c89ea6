/*
 * Builds the main menu's objects and hooks each button's onClick to the handler on the component
 * it belongs to. The input script reaches these controls by object name through Game.Click. Click
 * acts on the first active object of that name whose button click goes through or whose toggle is
 * enabled and interactable, so names such as Start, Challenge2 or ItemTab are the words a script
 * clicks. The controllers are linked by fields here: MainSceneController to MainUIController,
 * which holds the start panel, the bag and the coin text.
 */
using NUI;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// The main menu: coins, start, new game, clear, sound, shop, the challenge picker, the bag with
    /// its boxes, the message window and the log panel.
    /// </summary>
    public static class MainScene
    {
        public static void Build()
        {
            Scenes.GameData();
            Scenes.MainCamera();
            Scenes.Audio();
            Add<NBSceneLoader>("SceneLoader");
            GameObject canvas = Obj("Canvas");

            MainSceneController scene = Add<MainSceneController>("MainSceneController", canvas);
            MainUIController ui = Add<MainUIController>("MainUI", canvas);
            scene.mainUiCtrller = ui;
            ui.coinTxt = Label("coinTxt", ui);

            MainPageBox page = Add<MainPageBox>("MainPage", canvas);
            page.coinText = Label("coinText", page);
            page.SoundImage = Add<Image>("Sound", page);
            // The Image's own object gets the Button, so Sound is clicked by that name rather than
            // being made through Btn.
            page.SoundImage.gameObject.AddComponent<Button>().onClick.AddListener(page.OnSoundBtnClick);
            Btn("Start", page, page.OnStartGameClick);
            Btn("NewGame", page, page.OnRestartGameClick);
            Btn("Clean", page, page.OnCleanClick);
            Btn("Shop", page, page.OnClickShopBtn);
            Btn("About", page, page.OnAboutClick);
            Btn("Record", page, page.OnRecordBtnClick);

            GameStartPanelController start = Add<GameStartPanelController>("StartPanel", canvas);
            ui.startGamePanel = start.gameObject;
            Btn("NormalGame", start, start.OnClickNormalGameBtn);
            Btn("ChallengeGame", start, start.OnClickChallengGameBtn);
            start.challengSelectPanel = Obj("ChallengePicker", start, false);
            Btn("ClosePicker", start.challengSelectPanel, start.OnCloseChallengPanelBtn);
            // This makes three pickers with level 1 to 3, named Challenge1 to Challenge3, and each
            // Button calls the OnClickLevelBtn of its own picker.
            for (int i = 1; i <= 3; i++)
            {
                ChallengLevelSelectBtn select = Add<ChallengLevelSelectBtn>("Challenge" + i, start.challengSelectPanel);
                select.level = i;
                select.costInfo = Label("costInfo", select);
                select.noMoneyTip = Label("noMoneyTip", select, "Not enough coins!", false).gameObject;
                select.gameObject.AddComponent<Button>().onClick.AddListener(select.OnClickLevelBtn);
            }

            PlayBagUiController bag = Add<PlayBagUiController>("Bag", canvas);
            // The bag's controller sits on the same object as its UI controller.
            bag.gameObject.AddComponent<NBPlayerBagController>();
            ui.playBagPanel = bag.gameObject;
            GameObject itemPage = Obj("ItemPage", bag);
            bag.bubbleItemGrid = Obj("ItemGrid", itemPage).transform;
            GameObject boxPage = Obj("BoxPage", bag, false);
            bag.treasureBoxGrid = Obj("BoxGrid", boxPage).transform;
            // ItemTab starts on and BoxTab off. Clicking a tab through Game.Click turns every
            // other toggle under Bag off and the clicked one on.
            bag.firstTab = Tab("ItemTab", bag, itemPage, true);
            Tab("BoxTab", bag, boxPage, false);

            ThawBox thaw = Add<ThawBox>("ThawBox", canvas);
            thaw.thawPanel = Obj("ThawPanel", thaw, false);
            thaw.tipWindow = Obj("tipWindow", thaw.thawPanel);
            thaw.openTime = Label("openTime", thaw.tipWindow);
            thaw.Icon = Add<Image>("Icon", thaw.tipWindow).gameObject;
            Btn("WatchAd", thaw.tipWindow, thaw.OnClickWatchAd);
            Btn("ThawNow", thaw.tipWindow, thaw.OnClickUseDiamond);
            Btn("NoThanks", thaw.tipWindow, thaw.OnClickNoThanks);

            BoxAnimMask anim = Add<BoxAnimMask>("BoxAnim", canvas);
            anim.mask = Obj("mask", anim, false);
            anim.rewardWindow = Obj("rewardWindow", anim, false);
            anim.rewardGrid = Obj("rewardGrid", anim.rewardWindow).transform;
            anim.poolTran = Obj("pool", anim, false).transform;
            Btn("IKnow", anim.rewardWindow, anim.OnClickIKnow);
            // The reward icon template lives under a Prefabs child of the box animation. Several
            // objects in this scene are named Prefabs, mask or uiBox, so Game.Find returns the
            // first one in scene order.
            GetItemIcon icon = Icon("RewardIcon", Obj("Prefabs", anim, false));
            anim.iconPrefab = icon.gameObject;

            NNBShop shop = Add<NNBShop>("Shop", canvas);
            shop.shopPanel = Obj("ShopPanel", shop, false);
            shop.uiBox = Obj("uiBox", shop.shopPanel);
            ShopController goods = shop.gameObject.AddComponent<ShopController>();
            goods.goodsGrid = Obj("goodsGrid", shop.uiBox).transform;
            // The goods template is an item icon like the reward one, with a Button added.
            goods.goodsPrefab = Icon("Goods", Obj("Prefabs", shop, false));
            goods.goodsPrefab.gameObject.AddComponent<Button>();
            Btn("CloseShop", shop.uiBox, shop.OnClickCloseShop);
            Scenes.BuyDialog(canvas);

            UIWindow window = Add<UIWindow>("Dialog", canvas, false);
            window.txTitle = Label("txTitle", window);
            window.txText = Label("txText", window);
            window.btOK = Btn("OK", window, window.OnClickOK).gameObject;
            window.btNo = Btn("No", window, window.OnClickNo).gameObject;
            window.btCancel = Btn("Cancel", window, window.OnClickCancel).gameObject;

            BLoger log = Add<BLoger>("LogPanel", canvas);
            log.ROOT = Obj("Lines", log).transform;
            // This is the template for one log line, kept under the panel's own Prefabs object
            // with its text label.
            BLogItem line = Add<BLogItem>("LogLine", Obj("Prefabs", log, false));
            line.UILog = Label("text", line);
            log.Mod_Item = line;

            Placeholders(canvas);
        }

        /// <summary>
        /// Makes a tab toggle under the bag and points a BagTabController at its page. It returns
        /// the toggle's object so the first tab can be stored.
        /// </summary>
        static GameObject Tab(string _name, Component _bag, GameObject _page, bool _on)
        {
            Toggle toggle = Add<Toggle>(_name, _bag);
            // The state is set before the listener is added, so the starting state does not call
            // OnClickToggle.
            toggle.isOn = _on;
            BagTabController tab = toggle.gameObject.AddComponent<BagTabController>();
            tab.target = _page;
            // The new value is ignored, so OnClickToggle runs on every change, whether the tab
            // turns on or off.
            toggle.onValueChanged.AddListener(on => tab.OnClickToggle());
            return toggle.gameObject;
        }

        /// <summary>
        /// Builds an item icon with main, back and mask images and name and count labels. It is
        /// used for both the reward icon and the shop goods.
        /// </summary>
        static GetItemIcon Icon(string _name, GameObject _parent)
        {
            GetItemIcon icon = Add<GetItemIcon>(_name, _parent);
            icon.mainImage = Add<Image>("main", icon);
            icon.backImage = Add<Image>("back", icon);
            icon.maskImage = Add<Image>("mask", icon);
            icon.nameTxt = Label("nameTxt", icon);
            icon.countTxt = Label("countTxt", icon);
            return icon;
        }
    }
}
