/*
 * Builds the world-selection and level-selection scenes and the top bar they share with gameplay.
 * Each scene adds the coin holder, a canvas and its main component wired to buttons, labels and
 * sprites. It then adds the top bar with its setting, store, quit and spin popups, and a black
 * loading cover last. Popups are created inactive on the canvas and handed to their components,
 * and their close buttons call the component's hide method for the matching screen. TopBar adds an
 * InAppPurchaseManager on every call and returns the bar, so callers can reach its screens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>World selection, level selection, and the top bar with its popups that they share.</summary>
public static partial class Scenes
{
    public static void WorldSelection()
    {
        Add<TheCoinAndGem>(Obj("TheCoinAndGem"));
        Transform canvas = Obj("Canvas").transform;
        Img("Background", canvas, "BG_WorldSelection");
        Main_WorldSelection main = Add<Main_WorldSelection>(Obj("Main_WorldSelection", canvas));
        main.m_preMusic = Prefabs.Music;
        main.m_preSound = Prefabs.Sound;
        main.m_sTick = Sprite("Tick");
        main.m_sNoTick = Sprite("NoTick");
        string[] levels = { "Easy", "Normal", "Hard" };
        // Each button passes its own index, 0 for Easy through 2 for Hard, since Select gives the
        // lambda a separate i per element.
        main.m_arrButtonDiffcult = Enumerable.Range(0, 3).Select(i => Btn("Button_" + levels[i], canvas, () => main.WorldSelection(i), levels[i])).ToArray();
        main.m_txtEasy = LabelOf(main.m_arrButtonDiffcult[0]);
        main.m_txtNormal = LabelOf(main.m_arrButtonDiffcult[1]);
        main.m_txtHard = LabelOf(main.m_arrButtonDiffcult[2]);
        main.txtUserName = Label("Text_UserName", canvas, "Player");
        // Six grayed worlds, each with a TheWorldSelec indexed 0–5, a lock image, a name and a
        // star label, added to LIST_WORLD_SELECTION in order.
        for (int i = 0; i < 6; i++)
        {
            Image world = Img("World_" + (i + 1), canvas, "World_" + (i + 1));
            world.color = Color.gray;
            // The button gets no listener here.
            world.gameObject.AddComponent<Button>();
            TheWorldSelec selec = Add<TheWorldSelec>(world.gameObject);
            selec.m_iIndex = i;
            selec.m_objLock = Img("Lock", world.transform, "Lock").gameObject;
            selec.m_txtNameWorld = Label("Name", world.transform, MapNames[i]);
            selec.m_txtTotalStart = Label("Stars", world.transform);
            main.LIST_WORLD_SELECTION.Add(selec);
        }
        Btn("Button_MoreGame", canvas, main.MoreGmae);
        Btn("Button_Hide", canvas, main.Hide);
        Btn("Button_CustomerService", canvas, main.kefu);
        Btn("Button_Exit", canvas, main.QuitGame);
        TopBar(canvas, TheBarTop.BACK_SCENE.Menu);

        // The daily gift popup starts inactive, with three gift buttons and a message.
        GameObject gift = Obj("Screen_DailyGift", canvas, active: false);
        Screen_DailyGift daily = Add<Screen_DailyGift>(gift);
        daily.M_bButton1 = Btn("Gift_1", gift.transform);
        daily.M_bButton2 = Btn("Gift_2", gift.transform);
        daily.M_bButton3 = Btn("Gift_3", gift.transform);
        daily.m_objMess = Obj("Message", gift.transform);
        Label("Text", daily.m_objMess.transform);
        main.m_objScreenGiftDaily = gift;
        Loading(canvas);
    }

    public static void LevelSelection()
    {
        Add<TheCoinAndGem>(Obj("TheCoinAndGem"));
        GameObject camera = Obj("Main Camera", null, 0, 0, "MainCamera");
        Add<Camera>(camera);
        Add<TheCamera>(camera);
        Transform canvas = Obj("Canvas").transform;
        Main_LevelSelection main = Add<Main_LevelSelection>(Obj("Main_LevelSelection", canvas));
        main.m_objCamera = camera;
        // The two camera positions are 20 apart, matching the level groups placed at x = 0 and x =
        // 20.
        main.m_vCam1 = new Vector3(0, 0, -10);
        main.m_vCam2 = new Vector3(20, 0, -10);
        main.m_objDot1 = Spr("Dot_1", null, "Dot", -0.5f, -4).gameObject;
        main.m_objDot2 = Spr("Dot_2", null, "Dot", 0.5f, -4).gameObject;
        // The sprite order is the index: 0 locked, 1–3 stars, 4 open.
        main.m_arrSpiteButtonLevel = new[] { "Level_Locked", "Level_1Star", "Level_2Stars", "Level_3Stars", "Level_Open" }.Select(Sprite).ToArray();
        main.m_arrSpriteDiffcuft = new[] { "Mark_Easy", "Mark_Normal", "Mark_Hard" }.Select(Sprite).ToArray();
        main.m_txtNameWorldBattle = Label("Text_World", canvas);
        main.m_txtTotalStar = Label("Text_TotalStar", canvas);
        main.m_txtNameWorld = Label("Text_NameWorld", canvas, "WORLD");
        main.m_txtTotalStart = Label("Text_TotalStart", canvas, "STARS");
        for (int g = 1; g <= 2; g++)
        {
            GameObject group = Obj("Group_" + g, null, (g - 1) * 20, 0);
            Add<TheGroup>(group).m_iIndexGroup = g;
            // 15 levels per group in a 5 × 3 grid: x = (g − 1) × 20 + (i % 5) × 2 − 4 and y = 2 −
            // (i / 5) × 2. For group 2, i = 7 gives Level_23 at x = 20, y = 0.
            for (int i = 0; i < 15; i++)
            {
                SpriteRenderer button = Spr("Level_" + ((g - 1) * 15 + i + 1), group.transform, "Level_Locked", (g - 1) * 20 + (i % 5) * 2 - 4, 2 - (i / 5) * 2);
                Add<BoxCollider2D>(button.gameObject).size = Vector2.one * 1.5f;
                // Only Level_1 starts unlocked.
                Add<TheButtonLevel>(button.gameObject).m_bUnlockedLevel = g == 1 && i == 0;
                // Each level gets a Number text and a Dif sprite child.
                Add<TextMesh>(Obj("Number", button.transform));
                Add<SpriteRenderer>(Obj("Dif", button.transform));
            }
        }
        TopBar(canvas, TheBarTop.BACK_SCENE.LevelSelection);
        Loading(canvas);
    }

    static void Loading(Transform canvas)
    {
        // A black cover image whose Screen_Loading has m_fTime set to 1.
        Image cover = Img("Screen_Loading", canvas, "Black");
        cover.color = Color.black;
        Add<Screen_Loading>(cover.gameObject).m_fTime = 1f;
    }

    /// <summary>The top bar with its setting, store, quit and spin popups, and the store's purchasing manager.</summary>
    static TheBarTop TopBar(Transform canvas, TheBarTop.BACK_SCENE back)
    {
        // Every call adds a purchasing manager object, one per scene that builds a bar.
        Add<InAppPurchaseManager>(Obj("InAppPurchaseManager"));
        TheBarTop bar = Add<TheBarTop>(Obj("TheBarTop", canvas));
        Transform t = bar.transform;
        bar.m_eBackScene = back;
        bar.m_buBack = Btn("Bar_Back", t);
        bar.m_buSpine = Btn("Bar_Spin", t);
        bar.m_buAddGem = Btn("Bar_Gem", t);
        bar.m_buSetting = Btn("Bar_Setting", t);
        bar.m_Quit = Btn("Bar_Quit", t);
        bar.m_txtGem = Label("Text_Gem", t);
        // The gem animation text starts hidden with a 1 s life.
        bar.m_objAddAniText = Obj("AddGemText", t, active: false);
        TimeLife(bar.m_objAddAniText, 1f);
        bar.m_txtGemAni = Label("Text", bar.m_objAddAniText.transform);
        // The popups are built as canvas children, not under the bar, and stored on it.
        bar.m_objScreenSetting = Setting(canvas);
        bar.m_objScreenIAP = Store(canvas).gameObject;
        bar.m_objScreenQuit = Quit(canvas);
        bar.m_objScreenSpin = Spin(canvas);
        return bar;
    }

    static GameObject Setting(Transform canvas)
    {
        GameObject screen = Obj("Screen_Setting", canvas, active: false);
        Transform t = screen.transform;
        Screen_Setting setting = Add<Screen_Setting>(screen);
        setting.m_txtTitle = Label("Title", t, "SETTINGS");
        (setting.m_buMusic, setting.m_txtMusic) = Labeled("Setting_Music", t, "");
        (setting.m_buSound, setting.m_txtSound) = Labeled("Setting_Sound", t, "");
        (setting.m_buResetGame, setting.m_txtResetGame) = Labeled("Setting_Reset", t, "RESET");
        setting.m_txtFacebook = Label("Facebook", t, "FACEBOOK");
        setting.m_txtLikeUs = Label("LikeUs", t, "LIKE US");
        // The About panel is a hidden child of the settings screen; Setting_About shows it, and
        // About_Close hides only that panel.
        GameObject about = Obj("About", t, active: false);
        setting.m_txtAbout = LabelOf(Btn("Setting_About", t, () => setting.ShowScreen(about), "ABOUT"));
        Btn("Setting_Close", t, () => setting.HideScreen(screen));
        setting.m_sptLogoAbout = Img("Logo", about.transform);
        setting.m_txtAbout_Title = Label("Title", about.transform, "ABOUT");
        setting.m_txtAbout_Soldatia = Label("Game", about.transform, "A tower-defence game");
        setting.m_txtAbout_Add = Label("Contact", about.transform, "Contact us:");
        setting.m_txtAbout_Mail = Label("Mail", about.transform);
        Btn("About_Close", about.transform, () => setting.HideScreen(about));
        // A hidden note panel with title, content and continue labels.
        Transform note = Obj("Note", t, active: false).transform;
        setting.m_txtNote_Tit = Label("Title", note);
        setting.m_txtNote_Content = Label("Content", note);
        setting.m_txtNote_Continue = Label("Continue", note);
        return screen;
    }

    static Screen_IAP Store(Transform canvas)
    {
        GameObject screen = Obj("Screen_IAP", canvas, active: false);
        Transform t = screen.transform;
        Screen_IAP iap = Add<Screen_IAP>(screen);
        iap.m_imTitle = Img("Title", t);
        iap.m_spCoin = Sprite("Title_Coins");
        iap.m_spBoosts = Sprite("Title_Boosts");
        iap.m_buBack = Btn("IAP_Back", t, () => iap.HidePopup(screen));
        Btn("IAP_ShowCoins", t, iap.Button_ShowCoins);
        Btn("IAP_ShowBoosts", t, iap.Button_ShowBoosts);
        iap.M_txtSeccess = Label("Success", t, "SUCCESS!");
        // The success label gets a 1.5 s life and starts hidden.
        TimeLife(iap.M_txtSeccess.gameObject, 1.5f);
        iap.M_txtSeccess.gameObject.SetActive(false);
        iap.m_objCOINS = Obj("Coins", t);
        iap.m_objBOOSTS = Obj("Boosts", t);
        foreach (TrackIAP.TYLE type in System.Enum.GetValues(typeof(TrackIAP.TYLE)))
        {
            // Types from Freeze to Exploision go under Boosts and the rest under Coins, which
            // relies on the boost types being contiguous in TrackIAP.TYLE.
            bool boost = type >= TrackIAP.TYLE.Freeze && type <= TrackIAP.TYLE.Exploision;
            Button b = Btn("IAP_" + type, (boost ? iap.m_objBOOSTS : iap.m_objCOINS).transform);
            TrackIAP track = Add<TrackIAP>(b.gameObject);
            track.m_eTyle = type;
            track.m_txtGem = Label("Gem", b.transform);
            track.m_txtPrice = Label("Price", b.transform);
            track.m_txtContent = Label("Content", b.transform, type.ToString());
            // Each button's click goes to its own TrackIAP.
            b.onClick.AddListener(track.Button_IAP);
        }
        return iap;
    }

    static GameObject Quit(Transform canvas)
    {
        GameObject screen = Obj("Screen_Quit", canvas, active: false);
        Transform t = screen.transform;
        Screen_Quit quit = Add<Screen_Quit>(screen);
        quit.m_txtContent = Label("Content", t, "Quit the game?");
        quit.m_txtQuitNow = LabelOf(Btn("Quit_Now", t, quit.Button_Quit, "QUIT NOW"));
        quit.m_txtLikeUs = LabelOf(Btn("Quit_LikeUs", t, quit.Button_LikeUs, "LIKE US"));
        Btn("Quit_Close", t, () => quit.HidePopup(screen));
        // The rate popup is hidden inside the quit screen; Quit_Rate shows it and Rate_Close hides
        // it.
        GameObject rate = Obj("Rate", t, active: false);
        Label("Text", rate.transform, "Rate us five stars!");
        Btn("Quit_Rate", t, () => quit.ShowPopup(rate));
        Btn("Rate_Close", rate.transform, () => quit.HidePopup(rate));
        return screen;
    }

    static GameObject Spin(Transform canvas)
    {
        GameObject screen = Obj("Screen_Spin", canvas, active: false);
        Transform t = screen.transform;
        Screen_Spin spin = Add<Screen_Spin>(screen);
        spin.m_objSpine = Img("Wheel", t, "Wheel").transform;
        // Prize texts for the eight tracks, in track order.
        string[] prizes = { "2 gems", "Try again", "10 gems", "15 gems", "50 gems", "Try again", "Try again", "Try again" };
        Text[] texts = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            // m_arrTrack is written by index, not assigned, so Screen_Spin must already hold an
            // array of at least eight.
            spin.m_arrTrack[i] = Img("Track_" + (i + 1), t, "Track").gameObject;
            texts[i] = Label("Text", spin.m_arrTrack[i].transform, prizes[i]);
        }
        (spin.m_txtTrack1, spin.m_txtTrack2, spin.m_txtTrack3, spin.m_txtTrack4) = (texts[0], texts[1], texts[2], texts[3]);
        (spin.m_txtTrack5, spin.m_txtTrack6, spin.m_txtTrack7, spin.m_txtTrack8) = (texts[4], texts[5], texts[6], texts[7]);
        // The spin button's label starts empty.
        spin.m_txtTextOnButtonSpin = LabelOf(Btn("Spin_Go", t, spin.ButtonSpin, ""));
        spin.m_txtButtonSpin = Label("Title", t, "LUCKY SPIN");
        Btn("Spin_Close", t, () => spin.Bu_Back(screen));
        return screen;
    }
}
