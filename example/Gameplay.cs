/*
 * Builds the gameplay scene in code. It creates the coin holder, camera, land and sky, then a
 * Main_Gameplay wired to unit prefabs, HUD labels and popups. It adds a TheGameStatus with its
 * start, speed and pause buttons, an ObjectPolling pool filled from Prefabs, and a
 * TheSkillManager. The top bar, shop, win, lose and pause screens, the unit panel and the loading
 * cover come last, each from a helper that returns what the components need. Prefabs.Units,
 * Prefabs.FireBullet and the other Prefabs fields are only read here, so they must already be
 * filled when this runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>The gameplay scene: the level loads, waves come and go, units are built, the level is won or lost.</summary>
public static partial class Scenes
{
    public static void Gameplay()
    {
        Add<TheCoinAndGem>(Obj("TheCoinAndGem"));
        Add<Camera>(Obj("Main Camera", null, 0, 0, "MainCamera"));
        Spr("Land", null, "Land");
        Spr("Sky", null, "Sky");
        Transform canvas = Obj("Canvas").transform;

        Main_Gameplay main = Add<Main_Gameplay>(Obj("Main_Gameplay"));
        main.m_pSpriterPointToBuildPlayer = Sprite("BuildSpot");
        // Loaded from the path RegisterGameplay registers for the Soldier enemy, so this is the
        // enemy soldier, not one of the player units below.
        main.m_objSoldier = Resources.Load<GameObject>("Prefabs/Em/Soldier");
        // Each lookup throws KeyNotFoundException if Prefabs.Units lacks that type;
        // RegisterGameplay fills one entry per PLAYER_TYPE value.
        main.m_objPlayerSoldier_1 = Prefabs.Units[ThePlayer.PLAYER_TYPE.Soldier_1];
        main.m_objPlayerSoldier_2 = Prefabs.Units[ThePlayer.PLAYER_TYPE.Soldier_2];
        main.m_objPlayerSoldier_3 = Prefabs.Units[ThePlayer.PLAYER_TYPE.Soldier_3];
        main.m_objPlayerCanon = Prefabs.Units[ThePlayer.PLAYER_TYPE.Canon];
        main.m_PlayerCanonAirPlane = Prefabs.Units[ThePlayer.PLAYER_TYPE.CanonAirplane];
        main.m_PlayerRockKet = Prefabs.Units[ThePlayer.PLAYER_TYPE.Rocket];
        // The build-spot prefab is a Spot object carrying a ThePlayerPos, the same pairing each
        // level map gives its own spots.
        main.m_objPlayerPos = Prefabs.BuildSpot;
        main.m_tranGroupEnemy = Obj("Enemies").transform;
        main.m_txtHeart = Label("Text_HeartTitle", canvas, "HEART");
        main.m_txtCurrentHeart = Label("Text_Heart", canvas);
        main.m_txtCoin = Label("Text_CoinTitle", canvas, "COIN");
        main.m_txtCurrentCoin = Label("Text_Coin", canvas);
        main.m_txtWaveBattle = Label("Text_WaveTitle", canvas, "WAVE");
        main.m_txtWave = Label("Text_Wave", canvas);
        // These overlays are asked for inactive and given a TimeLife, so they start hidden: the
        // wave board lasts 2 s, and the circle and unit group below last 5 s.
        main.m_objBoardWave = Obj("Board_Wave", canvas, active: false);
        TimeLife(main.m_objBoardWave, 2f);
        main.m_txtBoardWave = Label("Text", main.m_objBoardWave.transform, "NEW WAVE");
        main.m_objCircle = Spr("Circle", null, "Circle").gameObject;
        main.m_objCircle.SetActive(false);
        TimeLife(main.m_objCircle, 5f);
        main.m_objGroupPlayer = Obj("Group_Units", canvas, active: false);
        TimeLife(main.m_objGroupPlayer, 5f);
        // One buy button per TheChoosingPlayer.PLAYER_TYPE value under the unit group, so the enum
        // decides how many buttons there are and in what order.
        foreach (TheChoosingPlayer.PLAYER_TYPE type in Enum.GetValues(typeof(TheChoosingPlayer.PLAYER_TYPE)))
        {
            Button b = Btn("Choose_" + type, main.m_objGroupPlayer.transform, null, "");
            TheChoosingPlayer choose = Add<TheChoosingPlayer>(b.gameObject);
            choose.m_ePlayerType = type;
            // The price rises one gem per enum step: a type whose value is 0 costs 2 gems, and
            // value 3 costs 5.
            choose.m_iGemPrice = 2 + (int)type;
            // The listener is bound to this button's own component, so each button buys its own
            // type.
            b.onClick.AddListener(choose.Buy);
        }
        main.m_objPopupProperties = Obj("Popup_Unit", canvas, active: false);
        Transform popup = main.m_objPopupProperties.transform;
        // Level-up and sell call Main_Gameplay methods directly; the popup gets no component of
        // its own.
        Btn("Button_LevelUp", popup, main.PlayerProperities_LevelUp, "");
        Btn("Button_Sell", popup, main.PlayerProperities_Sell, "");
        main.m_txtPropertieNamePlayer = Label("Text_UnitName", popup);
        main.m_imaPropertieBarDam = Img("Bar_Damage", popup, "Bar_Damage");
        main.m_objPopupTutorial = Tutorial(canvas);

        // TheGameStatus sits on the canvas, and its buttons, pause text and lock are children of
        // its own transform.
        TheGameStatus status = Add<TheGameStatus>(Obj("TheGameStatus", canvas));
        Transform s = status.transform;
        (status.m_spStart, status.m_spPause, status.m_spSpeedNormal, status.m_spSpeedFast) = (Sprite("Start"), Sprite("Pause"), Sprite("Speed_1x"), Sprite("Speed_2x"));
        status.m_buStartGame = Btn("Button_Start", s);
        // The start and speed buttons open showing the start and normal-speed sprites; the pause
        // and fast sprites are only stored on the component.
        status.m_buStartGame.GetComponent<Image>().sprite = status.m_spStart;
        status.m_buFastSpeed = Btn("Button_Speed", s);
        status.m_buFastSpeed.GetComponent<Image>().sprite = status.m_spSpeedNormal;
        status.m_buPause = Btn("Button_Pause", s);
        status.m_objTextPause = Obj("Text_Pause", s);
        // One Text is shared by two components: TheGameStatus holds its object and Main_Gameplay
        // holds the Text itself, which opens reading PRESS START.
        main.m_txtPause = Add<Text>(status.m_objTextPause);
        main.m_txtPause.text = "PRESS START";
        status.Lock = Obj("Lock", s);
        // The unlock button under Lock is wired straight to a TheGameStatus method.
        Btn("Lock_GoOn", status.Lock.transform, status.LockGoOn, "WATCH AN AD TO UNLOCK");

        GameObject pool = Obj("ObjectPolling");
        ObjectPolling polling = Add<ObjectPolling>(pool);
        polling.m_preShadowExplosion = Prefabs.ShadowExplosion;
        // These four keys must match the ones RegisterGameplay writes into FireBullet, or the
        // lookup throws.
        polling.m_preFireBullet_Soldier = Prefabs.FireBullet["Soldier"];
        polling.m_preFireBullet_Canon = Prefabs.FireBullet["Canon"];
        polling.m_preFireBullet_Airplane = Prefabs.FireBullet["Airplane"];
        polling.m_preFireBullet_Rocket = Prefabs.FireBullet["Rocket"];
        polling.m_preCircleDistance = Prefabs.CircleDistance;
        polling.m_preProperties = Prefabs.Properties;
        polling.m_preSmockingBuilding = Prefabs.SmokingBuilding;
        polling.m_objEffLevelUp = Prefabs.EffLevelUp;
        polling.m_preHomeExplosionByAirplane = Prefabs.HomeExplosion;
        polling.m_objLight = Prefabs.Light;
        polling.m_objExplosionAirplane = Prefabs.ExplosionAirplane;
        // Five pooled blood texts, TextBlood_1 to TextBlood_5 (Range(1, 5) yields 1 through 5).
        // Each starts hidden with a Text child and a 1 s life.
        polling.m_arrTextBlood = Enumerable.Range(1, 5).Select(i =>
        {
            GameObject blood = Obj("TextBlood_" + i, canvas, active: false);
            Label("Text", blood.transform);
            TimeLife(blood, 1f);
            return blood;
        }).ToArray();

        // Each skill below is a button with an Overlay image child, and the field pairs take them
        // by position. So the Skill_Coin button fills the Exploision fields, and Skill_LevelUp
        // fills the A fields.
        TheSkillManager skills = Add<TheSkillManager>(Obj("TheSkillManager", canvas));
        Transform k = skills.transform;
        (skills.m_buSkill_Freeze, skills.m_imageBlackFreeze) = Skill("Skill_Freeze", k);
        (skills.m_buSkill_HomeDefense, skills.m_imageBlackDefense) = Skill("Skill_HomeDefense", k);
        (skills.m_buSkill_Exploision, skills.m_imageBlackExplosion) = Skill("Skill_Coin", k);
        (skills.m_buSkill_A, skills.m_imageBlackSkillA) = Skill("Skill_LevelUp", k);
        // Index 0 is the x1 coin sprite and index 1 the x5; the icon starts at x1.
        skills.m_arrSpriteTextCoin = new[] { Sprite("Coin_x1"), Sprite("Coin_x5") };
        skills.m_imageTextCoin = Img("Coin_Icon", k, "Coin_x1");
        // The ice overlay is an image on the canvas kept hidden at start.
        skills.m_objScreenSkillIce = Img("Ice", canvas, "Ice").gameObject;
        skills.m_objScreenSkillIce.SetActive(false);
        skills.m_objSkillHomeDefense = Prefabs.SkillHomeDefense;
        skills.m_objSkillLevelUp = Prefabs.SkillLevelUp;

        TheBarTop bar = TopBar(canvas, TheBarTop.BACK_SCENE.None);
        status.m_objIAP = bar.m_objScreenIAP;
        // The chained assignment gives TheGameStatus and the top bar the same shop screen, and
        // status reuses the bar's IAP screen. The shop receives the Screen_IAP that Store placed
        // on that screen, so all three point at one store.
        status.m_objShop = bar.m_objScreenShop = Shop(canvas, bar.m_objScreenIAP.GetComponent<Screen_IAP>());
        status.m_objWin = Win(canvas);
        status.m_objLose = Lose(canvas);
        status.m_objPause = Pause(canvas);
        // The unit panel and its standing unit are built after the HUD and before the loading
        // cover.
        ChoosingPanel(canvas, main);
        Loading(canvas);
    }

    /// <summary>
    /// Returns a skill button with no click action and its Overlay image child, as a pair.
    /// </summary>
    static (Button, Image) Skill(string name, Transform parent)
    {
        Button b = Btn(name, parent, null, "");
        return (b, Img("Overlay", b.transform, "Overlay"));
    }

    /// <summary>
    /// Three pages, Tutorial_1 to Tutorial_3, with page 1 shown first. Next, Back and Skip call
    /// Screen_Tutorial's methods, and their label Texts are handed back to it.
    /// </summary>
    static GameObject Tutorial(Transform canvas)
    {
        GameObject screen = Obj("Screen_Tutorial", canvas, active: false);
        Transform t = screen.transform;
        Screen_Tutorial tutorial = Add<Screen_Tutorial>(screen);
        tutorial.m_arrSpriteTutorial = Enumerable.Range(1, 3).Select(i => Sprite("Tutorial_" + i)).ToArray();
        tutorial.m_imSprite = Img("Tutorial_Page", t, "Tutorial_1");
        tutorial.m_txtContent = Label("Caption", t, "HOW TO GET OUR SOLDIERS !");
        tutorial.m_buNext = LabelOf(Btn("Tutorial_Next", t, tutorial.Button_Next, "NEXT"));
        tutorial.m_buBack = LabelOf(Btn("Tutorial_Back", t, tutorial.Button_Back, "BACK"));
        tutorial.m_buSkip = LabelOf(Btn("Tutorial_Skip", t, tutorial.Button_Skip, "SKIP"));
        return screen;
    }

    /// <summary>
    /// The shop popup that offers gems when coins run short. Shop_Close hides this screen through
    /// the component, and Shop_IAP calls the component's store method, with the Screen_IAP passed
    /// in stored on it.
    /// </summary>
    static GameObject Shop(Transform canvas, Screen_IAP iap)
    {
        GameObject screen = Obj("Screen_Shop", canvas, active: false);
        Transform t = screen.transform;
        Screen_Shop shop = Add<Screen_Shop>(screen);
        shop.m_objScreenIAP = iap;
        shop.m_txtContent_1 = Label("Content_1", t, "Not enough coins!");
        shop.m_txtContent_2 = Label("Content_2", t, "Buy it with gems:");
        shop.m_txtButGem = LabelOf(Btn("Shop_Buy", t, shop.Buy, ""));
        shop.m_txtBack = LabelOf(Btn("Shop_Close", t, () => shop.HidePopup(screen), "BACK"));
        Btn("Shop_IAP", t, shop.ButtonIAP);
        return screen;
    }

    static GameObject Win(Transform canvas)
    {
        GameObject screen = Obj("Screen_Win", canvas, active: false);
        Transform t = screen.transform;
        Screen_Win win = Add<Screen_Win>(screen);
        // Three star images, turned off right after creation so a fresh win screen shows none.
        win.m_arrObjStar = Enumerable.Range(1, 3).Select(i => Img("Star_" + i, t, "Star").gameObject).ToArray();
        foreach (GameObject star in win.m_arrObjStar) star.SetActive(false);
        win.m_txtTitle = Label("Title", t, "VICTORY");
        win.m_txtNameWorld = Label("Place", t);
        win.m_txtLevel = Label("Level", t);
        (win.m_buRestart, win.m_txtRestart) = Labeled("Win_Restart", t, "RESTART");
        (win.m_buLevelSelection, win.m_txtLevelSelection) = Labeled("Win_LevelSelection", t, "LEVELS");
        (win.m_buMenu, win.m_txtMenu) = Labeled("Win_Menu", t, "WORLDS");
        // Five content labels for the kill, miss and reward lines; only Reward starts with text.
        win.m_txtContent_1 = Label("Killed", t);
        win.m_txtContent_2 = Label("Miss", t);
        win.m_txtContent_3 = Label("Reward", t, "REWARD");
        win.m_txtContent_4 = Label("Coins", t);
        win.m_txtContent_5 = Label("Gems", t);
        return screen;
    }

    static GameObject Lose(Transform canvas)
    {
        GameObject screen = Obj("Screen_Lose", canvas, active: false);
        Transform t = screen.transform;
        Screen_Lose lose = Add<Screen_Lose>(screen);
        lose.m_txtTitle = Label("Title", t, "DEFEAT");
        (lose.m_buRestart, lose.m_txtRestart) = Labeled("Lose_Restart", t, "RESTART");
        (lose.m_buLevelSelection, lose.m_txtLevelSelection) = Labeled("Lose_LevelSelection", t, "LEVELS");
        // A second level-selection button with no label, built apart from the labeled one.
        lose.m_buLevelSelection2 = Btn("Lose_LevelSelection2", t);
        (lose.m_buMenu, lose.m_txtMenu) = Labeled("Lose_Menu", t, "WORLDS");
        // The video, more-hearts and buy-life buttons get no click action here.
        lose.m_WathchVideo = Btn("Lose_Video", t, null, "WATCH A VIDEO");
        lose.m_buShowScreenNote = Btn("Lose_Note", t, null, "MORE HEARTS");
        lose.m_txtGetLife_1 = Label("GetLife_1", t, "Get more hearts");
        lose.m_txtGetLife_2 = Label("GetLife_2", t, "and go on");
        // The note panel starts hidden and holds a text and the buy-life button.
        lose.m_objScreenNote = Obj("Note", t, active: false);
        Label("Text", lose.m_objScreenNote.transform);
        lose.m_buBuyLife = Btn("Lose_BuyLife", lose.m_objScreenNote.transform, null, "");
        return screen;
    }

    static GameObject Pause(Transform canvas)
    {
        GameObject screen = Obj("Screen_Pause", canvas, active: false);
        Transform t = screen.transform;
        Screen_Pause pause = Add<Screen_Pause>(screen);
        // The music and sound buttons below start with empty labels.
        pause.m_txtTitle = Label("Title", t, "PAUSE");
        (pause.m_buResume, pause.m_txtResume) = Labeled("Pause_Resume", t, "RESUME");
        (pause.m_buRestart, pause.m_txtRestart) = Labeled("Pause_Restart", t, "RESTART");
        (pause.m_buLevelSelection, pause.m_txtLevelSelection) = Labeled("Pause_LevelSelection", t, "LEVELS");
        (pause.m_buMenu, pause.m_txtMenu) = Labeled("Pause_Menu", t, "WORLDS");
        (pause.m_buMusic, pause.m_txtMusic) = Labeled("Pause_Music", t, "");
        (pause.m_buSound, pause.m_txtSound) = Labeled("Pause_Sound", t, "");
        pause.m_buTutorial = Btn("Pause_Tutorial", t, null, "TUTORIAL");
        return screen;
    }

    /// <summary>The unit panel, wired to a unit standing in the scene and to the build-spot prefab.</summary>
    static void ChoosingPanel(Transform canvas, Main_Gameplay main)
    {
        Main_ChoosingPlayer panel = Add<Main_ChoosingPlayer>(Obj("Panel_Unit", canvas));
        // A separate copy of the Soldier_1 unit, placed at (5, 4.5, 0) and renamed Unit_Guard, so
        // the panel acts on a unit standing in the scene rather than on the prefab kept in
        // Prefabs.Units.
        panel.m_objPlayer = UnityEngine.Object.Instantiate(Prefabs.Units[ThePlayer.PLAYER_TYPE.Soldier_1], new Vector3(5, 4.5f, 0), Quaternion.identity);
        panel.m_objPlayer.name = "Unit_Guard";
        panel.m_objPlayerPos = Prefabs.BuildSpot;
        Btn("Panel_Back", panel.transform, panel.Bu_Back, "BACK");
        // Bu_LevelUp is called through a lambda, while Back and Sell are passed as method groups.
        Btn("Panel_LevelUp", panel.transform, () => panel.Bu_LevelUp(), "LEVEL UP");
        Btn("Panel_Sell", panel.transform, panel.Bu_Sell, "SELL");
    }
}
