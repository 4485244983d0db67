/*
 * Builds the splash and menu scenes in code with the helpers imported from Make. Splash fills a
 * PlatformManager with one game config for each PLATFORM_MANAGER value and picks ANDROID_ToyWar
 * and the map names. It then puts a MainCode_Slash and its logo under a canvas, plus a
 * SplashAnimation that calls ChangeOtherScene once its two-second countdown ends. Menu loads six
 * user data text assets into InitDataToSDAndroid and puts a background, a Main_Menu and its
 * loading label under a canvas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>The scenes, built in code as the Unity scenes hold them: one function a scene.</summary>
public static partial class Scenes
{
    static readonly string[] MapNames = { "Desert", "Forest", "Snow", "City", "Swamp", "Volcano" };

    public static void Splash()
    {
        PlatformManager platform = Add<PlatformManager>(Obj("PlatformManager"));
        foreach (PlatformManager.PLATFORM_MANAGER p in System.Enum.GetValues(typeof(PlatformManager.PLATFORM_MANAGER)))
        {
            // An enum value of 0 gives i = 1, so the first config reads Game 1, com.example.game1
            // and Logo_Game1.
            int i = (int)p + 1;
            // Enumerable.Range(2, 5) yields 2 to 6, so game 1 gets the IAP keys game1.coins2
            // through game1.coins6.
            platform.LIST_ID_GAME_CONFIG.Add(new PlatformManager.ID_GAME
            {
                NAME_GAME = "Game " + i,
                ePlatform = p,
                strBundleId = "com.example.game" + i,
                strLinkMoreGame = "https://example.com/game" + i + "/more",
                strLinkLike = "https://example.com/game" + i + "/like",
                strFacebook = "https://example.com/game" + i + "/page",
                sprLogoPNG = Sprite("Logo_Game" + i),
                LIST_IAP_KEY = Enumerable.Range(2, 5).Select(k => "game" + i + ".coins" + k).ToList(),
                strEmailReport = "report@example.com",
                strEmailUser = "support" + i + "@example.com",
            });
        }
        // ANDROID_ToyWar is one of the enum values the loop walked, so the selected platform
        // always has a config in LIST_ID_GAME_CONFIG.
        platform.m_ePlatform = PlatformManager.PLATFORM_MANAGER.ANDROID_ToyWar;
        platform.CONFIG_NAME_OF_MAP = MapNames.ToList();

        Transform canvas = Obj("Canvas").transform;
        MainCode_Slash slash = Add<MainCode_Slash>(Obj("MainCode_Slash", canvas));
        slash.m_imLogoSlash = Img("Logo", canvas);
        Add<SplashAnimation>(Obj("SplashAnimation")).m_slash = slash;
    }

    public static void Menu()
    {
        InitDataToSDAndroid data = Add<InitDataToSDAndroid>(Obj("InitDataToSDAndroid"));
        // Range(1, 6) loads UserData_1 to UserData_6 in that order; Resources.Load puts null in
        // the array for any asset it cannot find.
        data.m_data = Enumerable.Range(1, 6).Select(i => Resources.Load<TextAsset>("Data/UserData/UserData_" + i)).ToArray();
        Transform canvas = Obj("Canvas").transform;
        Img("Background", canvas, "BG_Menu");
        Main_Menu menu = Add<Main_Menu>(Obj("Main_Menu", canvas));
        menu.m_txtLoading = Label("Text_Loading", canvas, "Loading...");
    }
}

/// <summary>The splash animation, which calls ChangeOtherScene when it ends after 2 s.</summary>
public class SplashAnimation : MonoBehaviour
{
    public MainCode_Slash m_slash;
    /// <summary>
    /// Seconds left before the scene change, falling by the frame time on each Update.
    /// </summary>
    float m_fTime = 2f;

    void Update()
    {
        m_fTime -= Time.deltaTime;
        // The bool test on m_slash is false once the slash object is destroyed. Clearing m_slash
        // after the call makes the scene change fire only once, although Update keeps running and
        // the timer keeps falling.
        if (m_fTime <= 0f && m_slash)
        {
            m_slash.ChangeOtherScene();
            m_slash = null;
        }
    }
}
