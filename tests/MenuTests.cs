/*
 * Drives the menu scenes through the GameTest base: each test reaches world selection with
 * ToWorlds, sends scripted input through Do (click, tap, drag, wait, show) and checks the scene,
 * sprites, colours, PlayerPrefs and the TheCoinAndGem wallet singleton. Host.Boot(Data) starts the
 * game again on the same data directory, so a value read back afterwards must have been stored,
 * not only held in memory. Many waits are timed to land just before or just after a fade, a scene
 * load or a popup animation ends, so changing an animation length can break these tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchWalletIsSavedAndReadBackAfterARestart()
    {
        ToWorlds();
        TheCoinAndGem wallet = TheCoinAndGem.Instance;
        // A first launch gives 10 gems, 2 of each of the four skills, and music and sound both
        // switched on (1).
        Assert.Equal((10, 2, 2, 2, 2, 1, 1), (wallet.GEM_USER, wallet.SKILL_FREEZE, wallet.SKILL_A, wallet.SKILL_EXPLOSION, wallet.SKILL_DEFENSE, wallet.m_iOnOffMusic, wallet.m_iOnOffSound));
        // The restart below proves SaveGemUser wrote 33 to storage and that the second launch did
        // not reapply the first-launch defaults over it.
        wallet.SaveGemUser(33);
        Host.Boot(Data);
        ToWorlds();
        // Untouched values such as SKILL_A and the music switch read back at their defaults while
        // the saved gem count is kept.
        Assert.Equal((33, 2, 1), (TheCoinAndGem.Instance.GEM_USER, TheCoinAndGem.Instance.SKILL_A, TheCoinAndGem.Instance.m_iOnOffMusic));
        // The top bar text is drawn from the reloaded wallet, not only the field.
        Assert.Contains("Text_Gem: \"33\"", Do("show"));
    }

    [Fact]
    public void WorldsOpenByOrderStarsOrAdAndLoadTheirLevelSelection()
    {
        // Saves world 1 with 30 levels of (1, 1); the header shows 30 of 90, one star for each of
        // 30 levels out of a possible 3 each.
        SaveUserData(1, Enumerable.Repeat((1, 1), 30).ToArray());
        ToWorlds();
        Assert.Contains("Stars: \"30 / 90\"", Do("show"));
        // World 2 opens in order after world 1: it is tinted white and has no lock image.
        Assert.Equal(Color.white, Get<Image>("World_2").color);
        Assert.Null(Find("World_2").transform.Find("Lock").GetComponentInChildren<Image>());
        // Thirty stars are not enough to open world 3 by stars alone.
        Assert.False(Get<TheWorldSelec>("World_3").m_bUnlock);

        // Clicking a locked world plays the LockLevel rewarded ad, which these tests complete at
        // once; the world is then stored as open under PlayerPrefs key "2" and its level selection
        // loads with INDEX_WORKD 2.
        string output = Do("click World_3");
        Assert.Contains("rewarded ad LockLevel watched", output);
        Assert.Equal(1, PlayerPrefs.GetInt("2"));
        Assert.Equal(("LevelSelection", 2), (Runtime.SceneName, TheIndexLevelManager.INDEX_WORKD));

        // After going back, World_3 reads its unlock from prefs while World_4 stays locked, so one
        // ad opens exactly one world.
        Do("wait 0.1", "click Bar_Back", "wait 0.6");
        Assert.True(Get<TheWorldSelec>("World_3").m_bUnlock);
        Assert.Equal(Color.white, Get<Image>("World_3").color);
        Assert.False(Get<TheWorldSelec>("World_4").m_bUnlock);
        // World_1 loads with INDEX_WORKD 0, so the world index is zero-based, matching the key "2"
        // stored for World_3.
        Do("click World_1");
        Assert.Equal(("LevelSelection", 0), (Runtime.SceneName, TheIndexLevelManager.INDEX_WORKD));
    }

    [Fact]
    public void DifficultyIsSavedAndTickedOnlyForItsThreeValues()
    {
        ToWorlds();
        // Hard is stored as 2 under "GameDiffcult", and the tick sprite moves to the chosen button
        // while the others show NoTick.
        Do("click Button_Hard");
        Assert.Equal(2, PlayerPrefs.GetInt("GameDiffcult"));
        Assert.Equal("Tick", Get<Image>("Button_Hard").sprite.name);
        Assert.Equal("NoTick", Get<Image>("Button_Easy").sprite.name);
        // 3 and -1 lie outside the three difficulty values, so the saved value,
        // TheGameConfig.GAME_DIFFICULT and the tick must all stay at hard.
        Main_WorldSelection.Instance.WorldSelection(3);
        Main_WorldSelection.Instance.WorldSelection(-1);
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("GameDiffcult"), TheGameConfig.GAME_DIFFICULT));
        Assert.Equal("Tick", Get<Image>("Button_Hard").sprite.name);
    }

    [Fact]
    public void DailyGiftPaysOnceAndOnlyOnceADay()
    {
        ToWorlds();
        // The daily gift screen opens by itself the first time world selection shows on a day.
        Assert.NotNull(Find("Screen_DailyGift"));
        // Selecting Gift_2 greys the other gifts and scales it to 1.1, but after 1.4 seconds the
        // wallet still holds its 10 gems.
        Do("click Gift_2");
        Assert.Equal((Color.gray, Color.white), (Get<Image>("Gift_1").color, Get<Image>("Gift_2").color));
        Assert.Equal(1.1f, Find("Gift_2").transform.localScale.x, 3);
        Do("wait 1.4");
        Assert.Equal(10, TheCoinAndGem.Instance.GEM_USER);
        // The gift paid is random, adding 5, 10 or 15 gems, and the popup shows the same amount,
        // so 20 gems shows "+ 10".
        Do("click Gift_3", "wait 0.2");
        int gems = TheCoinAndGem.Instance.GEM_USER;
        Assert.Contains(gems, new[] { 15, 20, 25 });
        Assert.Contains("\"+ " + (gems - 10) + "\"", Do("show"));
        // The screen closes itself, and GetGemUser agrees with the field, so the gift was stored.
        Do("wait 2");
        Assert.Null(Find("Screen_DailyGift"));
        Assert.Equal(gems, TheCoinAndGem.Instance.GetGemUser());
        // Leaving and coming back after the 5-second reload must not show the gift a second time
        // the same day.
        Do("click Bar_Back", "wait 5.1");
        Assert.Equal("WorldSelection", Runtime.SceneName);
        Assert.Null(Find("Screen_DailyGift"));
    }

    [Fact]
    public void MuteTogglesFlipLabelsAndOutliveARestart()
    {
        ToWorlds();
        Do("wait 0.6", "click Bar_Setting");
        // The music label changes after a click, and only the music player is muted; the sound
        // player is left as it was.
        Assert.Equal("音乐关闭", Find("Setting_Music").GetComponentInChildren<Text>().text);
        Do("click Setting_Music");
        Assert.Equal("音乐开启", Find("Setting_Music").GetComponentInChildren<Text>().text);
        Assert.True(TheAudio.Instance_Mu.isMute());
        Assert.False(TheAudio.Instance_So.isMute());
        // After a restart, music is still muted and the menu soundtrack is loaded into the same
        // muted player.
        Host.Boot(Data);
        ToWorlds();
        Do("wait 0.6");
        TheAudio music = TheAudio.Instance_Mu;
        Assert.True(music.isMute());
        Assert.Equal("m_auSoundtrack_Menu", music.m_audioSource.clip.name);
        Assert.False(TheAudio.Instance_So.isMute());
        // Level selection keeps the same music player; going back to world selection makes a new
        // one and destroys the old one, which Unity's overloaded == reports as null.
        Do("click World_1", "wait 0.1");
        Assert.Same(music, TheAudio.Instance_Mu);
        Do("click Bar_Back", "wait 0.6");
        Assert.NotSame(music, TheAudio.Instance_Mu);
        Assert.True(music == null);
        // Tapping the level at (-4, 2) starts one of the two gameplay soundtracks, 1 or 2.
        Do("click World_1", "wait 0.1", "tap -4 2", "wait 0.1");
        Assert.Matches("^m_auSoundtrack_[12]$", TheAudio.Instance_Mu.m_audioSource.clip.name);
        Assert.True(TheAudio.Instance_Mu.m_audioSource.isPlaying);
    }

    [Fact]
    public void LevelButtonsShowSavedProgressSwipeAndOpenOnlyUnlockedLevels()
    {
        // Level 1 is saved as (3, 3) and level 2 as (1, 2); the header's 5 stars is 3 + 2, the sum
        // of the second values.
        SaveUserData(1, (3, 3), (1, 2));
        ToWorlds();
        Do("click World_1", "wait 0.2");
        string screen = Do("show");
        Assert.Contains("Text_World: \"Desert\"", screen);
        Assert.Contains("星星数量: 5 / 90.", screen);
        Assert.Equal(("Level_3Stars", "Mark_Hard"), (Get<SpriteRenderer>("Level_1").sprite.name, Find("Level_1").transform.Find("Dif").GetComponent<SpriteRenderer>().sprite.name));
        // Level 3, the one after the last saved level, is open; level 4 is locked.
        Assert.Equal("Level_Open", Get<SpriteRenderer>("Level_3").sprite.name);
        Assert.Equal("Level_Locked", Get<SpriteRenderer>("Level_4").sprite.name);
        Assert.Equal("16", Find("Level_16").GetComponentInChildren<TextMesh>().text);

        // A 4-unit leftward drag pages the camera to x = 20 and turns the second page dot yellow;
        // dragging back returns it to 0.
        Do("drag 2 0 -2 0", "wait 1");
        Assert.Equal(20, Camera.main.transform.position.x, 2);
        Assert.Equal((Color.gray, Color.yellow), (Get<SpriteRenderer>("Dot_1").color, Get<SpriteRenderer>("Dot_2").color));
        Do("drag -2 0 2 0", "wait 1");
        Assert.Equal(0, Camera.main.transform.position.x, 2);

        // None of these loads gameplay: the tap at (2, 2) does nothing, and so does a tap made
        // while the settings popup is open.
        Assert.DoesNotContain("Gameplay", Do("tap 2 2", "click Bar_Setting", "tap 0 2"));
        Do("click Setting_Close");
        // Once the popup is closed, the same tap at (0, 2) loads Gameplay with INDEX_LEVEL 2.
        Assert.Contains("\"Gameplay\"", Do("tap 0 2"));
        Assert.Equal(2, TheIndexLevelManager.INDEX_LEVEL);
    }

    [Fact]
    public void StoreSellsSkillsForGemsAndLeavesCoinPacksUnpaid()
    {
        ToWorlds();
        // The gem store opens on the coin packs page, and the boosts page takes its prices from
        // the price config, for example 20 for home defence.
        Do("click Bar_Gem");
        Assert.True(Find("Coins").activeSelf);
        Do("click IAP_ShowBoosts");
        Assert.Equal("Title_Boosts", Get<Image>("Title").sprite.name);
        Assert.Equal("20", Get<TrackIAP>("IAP_HomeDefense").m_txtGem.text);
        // With 30 gems, two freeze purchases cost 15 each and leave 0, and freeze rises from 2 to
        // 6, so each purchase adds 2.
        TheCoinAndGem.Instance.GEM_USER = 30;
        Do("click IAP_Freeze", "click IAP_Freeze");
        Assert.Equal((0, 6, 6), (TheCoinAndGem.Instance.GEM_USER, TheCoinAndGem.Instance.SKILL_FREEZE, TheCoinAndGem.Instance.Get_Skill_Freeze()));
        Assert.NotNull(Find("Success"));
        // Buying with 0 gems fails: SKILL_A stays at 2 and the store switches back to the coin
        // page.
        Do("click IAP_Skill_A");
        Assert.Equal(2, TheCoinAndGem.Instance.SKILL_A);
        Assert.True(Find("Coins").activeSelf);
        Assert.Null(Find("Boosts"));

        // Paid packs fail unless UnityPurchasing.Pays is set, logging OnPurchaseFailed once per
        // pack and adding nothing, although a GetCoin rewarded ad also plays during these clicks.
        string output = Do("click IAP_Coin_3", "click IAP_Coin_2");
        Assert.Equal(2, output.Split("OnPurchaseFailed").Length - 1);
        Assert.Contains("rewarded ad GetCoin watched", output);
        Assert.Equal(0, TheCoinAndGem.Instance.GetGemUser());

        // The free coin button plays the same ad and pays 10 gems.
        Assert.Contains("rewarded ad GetCoin watched", Do("click IAP_FreeCoin"));
        Assert.Equal(10, TheCoinAndGem.Instance.GetGemUser());
        Assert.Contains("Text_Gem: \"10\"", Do("show"));
    }

    [Fact]
    public void APaidCoinPackAddsItsGems()
    {
        ToWorlds();
        // With Pays set, the purchase succeeds and SELL_COIN_4 is added to the starting 10 gems.
        UnityPurchasing.Pays = true;
        Do("click Bar_Gem", "click IAP_Coin_4");
        Assert.Equal(10 + ThePriceConfig.SELL_COIN_4, TheCoinAndGem.Instance.GetGemUser());
    }

    [Fact]
    public void SpinTakesGemsAndPaysTheSectorItStopsOn()
    {
        ToWorlds();
        // A spin costs 5 gems, so 10 becomes 5 and the popup shows "- 5".
        Do("click Bar_Spin", "click Spin_Go");
        Assert.Equal(5, TheCoinAndGem.Instance.GetGemUser());
        Assert.Contains("\"- 5\"", Do("show"));
        // A second click while the wheel is turning is ignored and charges nothing.
        Do("click Spin_Go");
        Assert.Equal(5, TheCoinAndGem.Instance.GEM_USER);
        // Sector returns the index of the highlighted track (scaled above 1.2) once the wheel
        // stops, or -1 while no track is highlighted.
        int Sector() => Enumerable.Range(0, 8).FirstOrDefault(k => Find("Track_" + (k + 1)).transform.localScale.x > 1.2f, -1);
        // Gems paid for each sector, in track order.
        int[] prize = { 2, 0, 10, 15, 50, 0, 0, 0 };
        RunUntil(() => Sector() >= 0, 17);
        int sector = Sector();
        Assert.Equal(5, TheCoinAndGem.Instance.GEM_USER);
        // The sector equals the wheel's z angle divided by 45, for eight 45-degree sectors; for
        // example, 100 degrees gives sector 2, which pays 10.
        Assert.Equal(sector, (int)(Find("Wheel").transform.eulerAngles.z / 45));
        // The prize is paid about a second after the wheel stops, not at the moment it stops.
        Do("wait 1.1");
        Assert.Equal(5 + prize[sector], TheCoinAndGem.Instance.GetGemUser());

        // Closed within the second after it stops, the wheel still pays its gem sector.
        for (int spin = 0, won = 0; won == 0 && spin < 20; spin++)
        {
            // Each round starts from 100 gems, so after the 5-gem cost the wallet must be 95 plus
            // the prize, even though the wheel is closed straight away.
            TheCoinAndGem.Instance.GEM_USER = 100;
            Do("click Spin_Go");
            RunUntil(() => Sector() >= 0, 17);
            won = prize[Sector()];
            Do("click Spin_Close", "wait 1.1", "click Bar_Spin");
            Assert.Equal(95 + won, TheCoinAndGem.Instance.GetGemUser());
        }

        // With 4 gems, less than the 5-gem cost, Spin_Go opens the IAP screen on the coin packs
        // and takes nothing.
        TheCoinAndGem.Instance.GEM_USER = 4;
        Do("click Spin_Go");
        Assert.NotNull(Find("Screen_IAP"));
        Assert.NotNull(Find("Coins"));
        Assert.Equal(4, TheCoinAndGem.Instance.GEM_USER);
    }

    [Fact]
    public void ResetDeletesUserDataAndPreferencesAndReloadsTheMenu()
    {
        SaveUserData(1, (1, 3));
        ToWorlds();
        TheCoinAndGem.Instance.SaveGemUser(50);
        Do("click Bar_Setting", "click Setting_About");
        // The about popup shows this platform's contact mail and logo.
        Assert.Contains("Mail: \"support3@example.com\"", Do("show"));
        Assert.Equal("Logo_Game3", Get<Image>("Logo").sprite.name);
        // Reset loads Menu, deletes the wallet preference and rewrites UserData_1.xml without the
        // saved 3; after the menu's 5.1-second wait, the first-launch 10 gems are back.
        Do("click Setting_Reset");
        Assert.Equal("Menu", Runtime.SceneName);
        Assert.Equal(0, PlayerPrefs.GetInt("GemUser"));
        Assert.DoesNotContain("<S>3</S>", File.ReadAllText(Path.Combine(Data, "UserData_1.xml")));
        Do("wait 5.1");
        Assert.Equal(10, TheCoinAndGem.Instance.GEM_USER);
    }

    [Fact]
    public void QuitPopupShowsAndHidesItsPopupOpensTheLinkAndQuits()
    {
        ToWorlds();
        // The rate popup opens over the quit popup and is removed by its own close button.
        Do("click Bar_Quit", "click Quit_Rate");
        Assert.NotNull(Find("Rate"));
        Do("click Rate_Close");
        Assert.Null(Find("Rate"));
        // Like us opens its link through OpenURL, which the test runtime logs.
        Assert.Contains("OpenURL: https://example.com/game3/like", Do("click Quit_LikeUs"));
        Do("click Quit_Close");
        Assert.Null(Find("Screen_Quit"));
        // Quit now is recorded as Runtime.QuitRequested.
        Do("click Bar_Quit", "click Quit_Now");
        Assert.True(Runtime.QuitRequested);
    }

    [Fact]
    public void TopBarOpensPopupsCountsThemAndGoesBackOneScene()
    {
        ToWorlds();
        Do("click World_1", "wait 0.1");
        // Level selection shows the same top bar with the wallet's 10 gems.
        Assert.Contains("Text_Gem: \"10\"", Do("show"));
        // Each popup opened from the bar is added to m_listShowingPopup, 3 here; closing each
        // through its own button removes it, so CheckShowingPopup becomes false.
        foreach (string popup in new[] { "Spin", "Gem", "Setting" }) Do("click Bar_" + popup);
        Assert.NotNull(Find("Screen_Spin"));
        Assert.NotNull(Find("Screen_Setting"));
        Assert.Equal(3, TheBarTop.Instance.m_listShowingPopup.Count);
        Do("click Spin_Close", "click IAP_Back", "click Setting_Close");
        Assert.False(TheBarTop.Instance.CheckShowingPopup());
        // With no popup open, Back goes one scene back: level selection to world selection, then
        // world selection to Menu.
        Do("click Bar_Back");
        Assert.Equal("WorldSelection", Runtime.SceneName);
        Do("wait 0.1", "click Bar_Back");
        Assert.Equal("Menu", Runtime.SceneName);
    }

    [Fact]
    public void WorldSelectionExtrasGoThroughTheChannel()
    {
        ToWorlds();
        // These buttons go through the Android channel tool, which the test runtime logs;
        // Button_Exit sets QuitRequested.
        string output = Do("click Button_MoreGame", "click Button_Hide", "click Button_CustomerService");
        Assert.Contains("AndroidTool: more games", output);
        Assert.Contains("AndroidTool: hide", output);
        Assert.Contains("AndroidTool: customer service", output);
        Do("click Button_Exit");
        Assert.True(Runtime.QuitRequested);
    }

    [Fact]
    public void LoadingCoverFadesAndRemovesItself()
    {
        ToWorlds();
        // The loading cover's alpha drops within half a second, and the object is destroyed by
        // about 1.1 seconds.
        Image cover = Get<Image>("Screen_Loading");
        float before = cover.color.a;
        Do("wait 0.5");
        Assert.True(cover.color.a < before);
        Do("wait 0.6");
        Assert.Null(Find("Screen_Loading"));
    }
}
