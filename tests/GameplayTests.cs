/*
 * Plays whole levels through the host's text commands and checks the rules of play against live
 * objects and the printed screen. Each test starts from the fresh boot GameTest gives it and
 * reaches the world selection or a level with ToWorlds or ToLevel. It then advances time with
 * "wait" and polls with RunUntil, so uneven wave timing cannot break a check. Lose and PlayToLoss
 * share the path to the Losing state that the lose-screen tests start from. Enemies() also returns
 * deactivated enemies, so enemies that leaked can still be counted and summed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void LevelStartsWithHeartsCoinsWavesRoadsSpotsAndTheTutorialOnTheFirstLevel()
    {
        ToLevel(1);
        string screen = Do("show");
        Assert.Contains("Text_Heart: \"30\"", screen);
        Assert.Contains("Text_Coin: \"120\"", screen);
        Assert.Contains("Text_Wave: \"1 / 3\"", screen);
        Assert.NotNull(Find("Screen_Tutorial"));
        Assert.Equal(4, Main_Gameplay.Instance.m_listRoad_1.Count);
        Assert.Equal(new Vector3(7, 0, 0), Main_Gameplay.Instance.m_listRoad_AirPlane.Last().position);
        Assert.Equal(7, Runtime.Objects.Count(go => go.activeInHierarchy && go.tag == "isSoliderPos"));
        Assert.Equal("BuildSpot", Get<SpriteRenderer>("Spot_1").sprite.name);
        Assert.Equal(new[] { "Soldier" }, Main_Gameplay.Instance.m_thePrefabLevel.m_listEnemyOnThisLevel.Select(e => e.name));
        Assert.NotNull(Find("Light"));

        // Booting again on the same data folder restarts from the splash, and ToLevel(6)
        // overwrites world 1's user data with five one-star levels so level 6 can be opened.
        Host.Boot(Data);
        ToLevel(6);
        Assert.Null(Find("Screen_Tutorial"));
        ThePrefabLevel level = Main_Gameplay.Instance.m_thePrefabLevel;
        Assert.Equal(new[] { 1, 2, 2 }, level.m_arrNumOfRoadOnWave);
        Assert.Equal(new[] { "Airplane_2" }, level.m_listEnemyOnThisLevel.Select(e => e.name));
    }

    [Fact]
    public void StartButtonStartsHoldsAndResumesWavesThatFollowOneAnother()
    {
        ToLevel(1);
        // The tutorial that level 1 opens is skipped first, and 0.6 seconds is long enough for the
        // first wave's enemies to exist.
        Do("click Tutorial_Skip", "click Button_Start", "wait 0.6");
        TheEnemy[] wave = Enemies();
        Assert.InRange(wave.Length, 6, 10);
        Assert.All(wave, e => Assert.Equal(140, e.m_iHeart));
        Assert.Equal(wave.Length, Main_Gameplay.Instance.m_iTotalEnemyOnWave);
        // Spawn delays are staggered, so the third enemy sets off more than a second after the
        // second.
        Assert.True(wave[2].m_fDelayMove > wave[1].m_fDelayMove + 1f);

        // A second click on Button_Start during play holds the wave in WaittingUser with the
        // enemies frozen, and the third click below lets them move again.
        Do("wait 3", "click Button_Start");
        Assert.Equal(TheGameStatus.GAME_STATUS.WaittingUser, Status);
        Vector3 at = wave[0].transform.position;
        Do("wait 1");
        Assert.Equal(at, wave[0].transform.position);
        Do("click Button_Start", "wait 1");
        Assert.NotEqual(at, wave[0].transform.position);

        Do("click Button_Speed");
        Assert.Equal(2, Time.timeScale);
        Do("click Button_Speed");
        Assert.Equal(1, Time.timeScale);

        // m_iCurrentWave counts from zero, so 1 is the second wave, shown as "2 / 3" once the
        // extra 0.1 second lets the text update.
        RunUntil(() => Main_Gameplay.Instance.m_iCurrentWave == 1, 90);
        Do("wait 0.1");
        Assert.Contains("Text_Wave: \"2 / 3\"", Do("show"));
        // Enemies of the second wave have 238 hearts, against 140 in the first.
        Assert.All(Enemies().Except(wave), e => Assert.Equal(238, e.m_iHeart));
    }

    [Fact]
    public void LeaksCostHeartsAndTheLastHeartLosesTheLevel()
    {
        // With no soldiers placed, every enemy of level 2 reaches the end of its road.
        ToLevel(2);
        Do("click Button_Start");
        RunUntil(() => Status == TheGameStatus.GAME_STATUS.Losing, 200);
        Assert.Equal(0, Main_Gameplay.Instance.m_iCurrentHeart);
        Assert.NotNull(Find("Screen_Lose"));
        Assert.Contains("Text_Heart: \"0\"", Do("show"));
        // The damage of the leaked enemies adds up to at least the 30 starting hearts, and can
        // exceed it when the last leak overshoots.
        Assert.True(Enemies().Where(e => !e.gameObject.activeSelf).Sum(e => (int)e.m_iDam) >= 30);
    }

    [Fact]
    public void AnAirplaneCostsHeartsAsItLeavesTheHome()
    {
        // Level 5 sends airplanes, which use the air road that ends at (7, 0).
        ToLevel(5);
        Do("click Button_Start");
        RunUntil(() => Enemies().Any(e => e.tag == "isEnemy_Airplane" && !e.gameObject.activeSelf), 200);
        TheEnemy[] gone = Enemies().Where(e => !e.gameObject.activeSelf).ToArray();
        // Every gone enemy stopped within 0.2 of (7, 0), so the hearts are taken at that exit
        // point.
        Assert.All(gone, e => Assert.True(Vector2.Distance(e.transform.position, new Vector2(7, 0)) < 0.2f));
        Assert.Equal(30 - gone.Sum(e => (int)e.m_iDam), Main_Gameplay.Instance.m_iCurrentHeart);
        // At least one leaked enemy deals 3 damage.
        Assert.Contains(3, gone.Select(e => (int)e.m_iDam));
    }

    [Fact]
    public void AWinSavesStarsAndDifficultyShowsThemAndPaysGems()
    {
        ToWorlds();
        // Hard is chosen before the world opens, and the tap at (-4, 2) opens level 1, whose
        // sprite is checked at the end. No user data is saved first here.
        Do("click Button_Hard", "click World_1", "wait 0.1", "tap -4 2", "wait 0.1", "click Button_Start", "wait 0.6");
        // On hard, first-wave enemies have 250 hearts instead of 140.
        Assert.All(Enemies(), e => Assert.Equal(250, e.m_iHeart));
        RunUntil(() => Status == TheGameStatus.GAME_STATUS.Winning, 300);
        int stars = Main_Gameplay.Instance.GetStar();
        var saved = new List<int>();
        TheLoadXmlManager.LoadStarWorldfromXml(saved, 0);
        Assert.Equal(stars, saved[0]);
        TheLoadXmlManager.LoadLabelDiffcuftfromXml(saved, 0);
        // The saved difficulty label for hard is 3.
        Assert.Equal(3, saved[0]);
        Do("wait 3");
        Assert.Equal(stars, Enumerable.Range(1, 3).Count(i => Find("Star_" + i) != null));
        string screen = Do("show");
        Assert.Contains("Killed: \"KILLED: 0\"", screen);
        Assert.Contains("Place: \"PLACE: Desert\"", screen);
        // The expected 16 gems are 10 plus 120 / 20, where 120 equals the starting coin count.
        Assert.Equal(10 + 120 / 20, TheCoinAndGem.Instance.GetGemUser());
        Do("click Win_LevelSelection", "wait 0.1");
        // One star maps to "Level_1Star", and two or three stars to "Level_2Stars" or
        // "Level_3Stars".
        Assert.Equal("Level_" + (stars == 1 ? "1Star" : stars + "Stars"), Get<SpriteRenderer>("Level_1").sprite.name);
        Assert.Equal("Mark_Hard", Find("Level_1").transform.Find("Dif").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Level_Open", Get<SpriteRenderer>("Level_2").sprite.name);
    }

    /// <summary>
    /// Loses level 2 without placing soldiers.
    /// </summary>
    void Lose()
    {
        ToLevel(2);
        PlayToLoss();
    }

    void PlayToLoss()
    {
        Do("click Button_Start");
        RunUntil(() => Status == TheGameStatus.GAME_STATUS.Losing, 200);
        // The extra 0.1 second lets the lose screen appear.
        Do("wait 0.1");
    }

    [Fact]
    public void HeartsBoughtWithGemsResumePlayAndTooFewGemsOpenTheStore()
    {
        Lose();
        Do("click Lose_Note");
        Assert.Equal(("You'll get 50 hearts !", "10"), (Find("Note").GetComponentInChildren<Text>().text, Find("Lose_BuyLife").GetComponentInChildren<Text>().text));
        // Nine gems is one short of the price of 10, so buying opens the store instead.
        TheCoinAndGem.Instance.GEM_USER = 9;
        Do("click Lose_BuyLife");
        Assert.NotNull(Find("Screen_IAP"));
        Do("click IAP_Back", "wait 2.1");
        Assert.Equal((TheGameStatus.GAME_STATUS.Losing, 0), (Status, Main_Gameplay.Instance.m_iCurrentHeart));

        TheCoinAndGem.Instance.GEM_USER = 10;
        // After 1.8 seconds the gems are spent but the lose screen is still up. It is gone after
        // 0.3 seconds more.
        Do("click Lose_BuyLife", "wait 1.8");
        Assert.Equal(0, TheCoinAndGem.Instance.GetGemUser());
        Assert.NotNull(Find("Screen_Lose"));
        Do("wait 0.3");
        Assert.Null(Find("Screen_Lose"));
        Assert.Equal(TheGameStatus.GAME_STATUS.Playing, Status);
        // Leaks can continue once play resumes, so hearts may already be a little under the 50
        // bought.
        Assert.InRange(Main_Gameplay.Instance.m_iCurrentHeart, 45, 50);
    }

    [Fact]
    public void TheVideoGivesHeartsAndPlayGoesOn()
    {
        Lose();
        // The rewarded ad's callback runs as soon as it is called, so the hearts arrive within the
        // wait.
        Assert.Contains("rewarded ad WatchVideo watched", Do("click Lose_Video", "wait 2.1"));
        Assert.Null(Find("Screen_Lose"));
        Assert.Equal(TheGameStatus.GAME_STATUS.Playing, Status);
        Assert.Equal(TheGameConfig.NUM_LIFE_WHEN_WATCH_VIDEO_REWARD, Main_Gameplay.Instance.m_iCurrentHeart);
    }

    [Fact]
    public void LoseScreenRestartsOrLeavesTheLevel()
    {
        Lose();
        Do("click Lose_Restart", "wait 0.1");
        // Restart reloads the level in Loading with the full 30 hearts.
        Assert.Equal((TheGameStatus.GAME_STATUS.Loading, 30), (Status, Main_Gameplay.Instance.m_iCurrentHeart));
        PlayToLoss();
        Do("click Lose_LevelSelection");
        Assert.Equal("LevelSelection", Runtime.SceneName);
    }

    [Fact]
    public void PauseStopsTimeAndOffersItsButtons()
    {
        ToLevel(1);
        // Pausing sets timeScale to 0, so waiting does not move enemies.
        Do("click Tutorial_Skip", "click Button_Start", "wait 5", "click Button_Pause");
        Assert.Equal(0, Time.timeScale);
        Vector3 at = Enemies()[0].transform.position;
        Do("wait 1");
        Assert.Equal(at, Enemies()[0].transform.position);
        Do("click Pause_Music");
        Assert.True(TheAudio.Instance_Mu.isMute());
        Assert.Equal(("关闭", Color.gray), (Find("Pause_Music").GetComponentInChildren<Text>().text, Get<Image>("Pause_Music").color));
        // Two clicks return the sound button to its starting label.
        Do("click Pause_Sound", "click Pause_Sound");
        Assert.Equal("开启", Find("Pause_Sound").GetComponentInChildren<Text>().text);
        Do("click Pause_Tutorial");
        Assert.NotNull(Find("Screen_Tutorial"));
        Do("click Tutorial_Skip", "click Pause_Resume", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("Screen_Pause"));
        Assert.NotEqual(at, Enemies()[0].transform.position);
        Do("click Button_Pause", "click Pause_Menu");
        // Going to the menu from the pause screen sets timeScale back to 1.
        Assert.Equal(("WorldSelection", 1f), (Runtime.SceneName, Time.timeScale));
    }

    [Fact]
    public void TutorialPagesWrapAroundWithCaptionsAndSkips()
    {
        ToLevel(1);
        // Back from the first page wraps to the third, which shows there are three pages.
        Do("click Tutorial_Back");
        Assert.Equal("Tutorial_3", Get<Image>("Tutorial_Page").sprite.name);
        Do("click Tutorial_Next");
        Assert.Equal(("Tutorial_1", "HOW TO GET OUR SOLDIERS !"), (Get<Image>("Tutorial_Page").sprite.name, Get<Text>("Caption").text));
        Do("click Tutorial_Next");
        Assert.Equal(("Tutorial_2", "HOW TO UPGRADE SOLDIERS !"), (Get<Image>("Tutorial_Page").sprite.name, Get<Text>("Caption").text));
        // Two Nexts from page 2 pass page 3 and wrap to page 1.
        Do("click Tutorial_Next", "click Tutorial_Next");
        Assert.Equal("Tutorial_1", Get<Image>("Tutorial_Page").sprite.name);
        Do("click Tutorial_Skip");
        Assert.Null(Find("Screen_Tutorial"));
    }

    [Fact]
    public void TheLockGoesForGoodAfterItsAd()
    {
        ToLevel(1);
        Assert.NotNull(Find("Lock"));
        Assert.Contains("rewarded ad LockGoOn watched", Do("click Lock_GoOn"));
        Assert.Null(Find("Lock"));
        // After a restart from the pause screen the lock stays gone, and the level reloads with
        // TheGameStatus present.
        Do("click Button_Pause", "click Pause_Restart", "wait 0.1");
        Assert.Null(Find("Lock"));
        Assert.NotNull(Find("TheGameStatus"));
    }
}
