/*
 * Plays level scenes to check building, shooting, enemy drops, skills and pooled effects. Build
 * places a unit on the spot at (-5, 1.8) after the tutorial, UnitAt finds the active unit at a
 * point, and Coins reads the level's coin counter. Level 1 starts with 120 coins and the wallet
 * with 10 gems, and the worked sums below rely on this.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnitTests : GameTest
{
    /// <summary>
    /// Matches within 0.01 units and ignores inactive objects, so a sold or pooled unit is never
    /// returned; returns null if there is no match.
    /// </summary>
    static ThePlayer UnitAt(float x, float y) =>
        Runtime.Objects.Select(go => go.GetComponent<ThePlayer>()).FirstOrDefault(p => p != null && p.gameObject.activeSelf && Vector2.Distance(p.transform.position, new Vector2(x, y)) < 0.01f);

    static int Coins => Main_Gameplay.Instance.m_iCurrentCoin;

    /// <summary>At level 1 with the tutorial closed, a unit of the given type built on the spot at (-5, 1.8).</summary>
    ThePlayer Build(string type)
    {
        ToLevel(1);
        // The last wait gives the new unit time to appear before UnitAt looks for it.
        Do("click Tutorial_Skip", "tap -5 1.8", "click Choose_" + type, "wait 0.1");
        return UnitAt(-5, 1.8f);
    }

    [Fact]
    public void UnitsAreBoughtWithCoinsOrInTheShopWithGems()
    {
        ToLevel(1);
        // After one spot is tapped and then another, the build menu and the selection circle
        // follow the last spot tapped.
        Do("click Tutorial_Skip", "tap -0.5 3.5", "wait 4", "tap -5 1.8", "wait 1.5");
        Assert.True(Main_Gameplay.Instance.m_objGroupPlayer.activeSelf);
        Assert.True(Main_Gameplay.Instance.m_objCircle.activeSelf);
        Assert.Equal(new Vector3(-5, 1.8f, 0), Main_Gameplay.Instance.m_objCircle.transform.position);
        Assert.Equal("20 $", Find("Choose_Soldier_1").GetComponentInChildren<Text>().text);
        // Soldier 1 costs 20, so 120 coins become 100; the spot is used up and the build menu
        // closes.
        Do("click Choose_Soldier_1");
        Assert.Equal(ThePlayer.PLAYER_TYPE.Soldier_1, UnitAt(-5, 1.8f).m_ePlayerType);
        Assert.Equal(100, Coins);
        Assert.Null(Find("Spot_2"));
        Assert.False(Main_Gameplay.Instance.m_objGroupPlayer.activeSelf);

        // With 10 coins the canon goes to the shop at 5 gems; buying takes gems from 10 to 5 and
        // leaves the coins at 10.
        Main_Gameplay.Instance.m_iCurrentCoin = 10;
        Do("tap -0.5 3.5", "click Choose_Canon");
        Assert.Equal("5", Find("Shop_Buy").GetComponentInChildren<Text>().text);
        Do("click Shop_Buy");
        Assert.Equal((5, 10), (TheCoinAndGem.Instance.GetGemUser(), Coins));
        Assert.Equal(ThePlayer.PLAYER_TYPE.Canon, UnitAt(-0.5f, 3.5f).m_ePlayerType);
        Assert.Null(Find("Screen_Shop"));

        // While paused, tapping a spot opens nothing; after resuming, the rocket's shop purchase
        // leads to the IAP screen, so no unit is built and the 5 gems remain.
        Do("click Button_Pause", "tap 0 0.5");
        Assert.False(Main_Gameplay.Instance.m_objGroupPlayer.activeSelf);
        Do("click Pause_Resume", "tap 0 0.5", "click Choose_Rocket", "click Shop_Buy");
        Assert.NotNull(Find("Screen_IAP"));
        Assert.Null(UnitAt(0, 0.5f));
        Assert.Equal(5, TheCoinAndGem.Instance.GetGemUser());
    }

    [Fact]
    public void AUnitShootsEnemiesInRangeAndKillsPay()
    {
        // Soldier 1 hits for 40, so a 140-heart enemy drops to 100, its bar scales to 100 / 140 ≈
        // 0.714, and the shooter is recorded.
        ThePlayer unit = Build("Soldier_1");
        Do("click Button_Start");
        RunUntil(() => Enemies().Any(e => e.m_iHeart < 140), 40);
        TheEnemy hit = Enemies().First(e => e.m_iHeart < 140);
        Assert.Equal(100, hit.m_iHeart);
        Assert.Equal(100f / 140, hit.m_tranBarHeart.GetChild(0).localScale.x, 3);
        Assert.Same(unit, hit.pthePlayerShotMe);
        RunUntil(() => Main_Gameplay.Instance.m_iKilled > 0, 20);
        Do("wait 0.1");
        // Each kill adds 3 to the 100 left after building; the dead enemy is hidden and removed
        // from the unit's target list.
        Assert.Equal(100 + 3 * Main_Gameplay.Instance.m_iKilled, Coins);
        Assert.False(hit.gameObject.activeSelf);
        Assert.DoesNotContain(hit.gameObject, unit.m_arrObjEnemy);
    }

    [Fact]
    public void TheRocketFliesToItsTargetAndHitsOnArrivalWithItsUnitsDamage()
    {
        ThePlayer unit = Build("Rocket");
        // At level 7 the rocket deals 500, so its 140-heart target ends at -360 and dies on
        // arrival, and a pooled rocket fire effect plays.
        unit.m_eLevel = ThePlayer.LEVEL.Level_7;
        unit.SetLevelForPlayer();
        Do("click Button_Start");
        TheRocket rocket = unit.m_objRocket.GetComponent<TheRocket>();
        RunUntil(() => rocket.gameObject.activeSelf, 40);
        TheEnemy target = rocket.m_tranTarget.GetComponent<TheEnemy>();
        Assert.True(target.gameObject.activeSelf);
        RunUntil(() => !rocket.gameObject.activeSelf, 5);
        Assert.False(target.gameObject.activeSelf);
        Assert.Equal(140 - 500, target.m_iHeart);
        Assert.Equal(1, Main_Gameplay.Instance.m_iKilled);
        Assert.Contains(ObjectPolling.Instance.m_arrFireBullet_Rocket, f => f.activeSelf);

        RunUntil(() => rocket.gameObject.activeSelf, 10);
        target = rocket.m_tranTarget.GetComponent<TheEnemy>();
        // A target killed by something else while the rocket is in flight counts once: kills reach
        // 2, and the rocket's arrival adds no coins.
        target.HitButllet(10000);
        int coins = Coins;
        RunUntil(() => !rocket.gameObject.activeSelf, 5);
        Assert.Equal((2, coins), (Main_Gameplay.Instance.m_iKilled, Coins));
        Assert.Equal(Main_Gameplay.Instance.m_iKilled, Enemies().Count(e => !e.gameObject.activeSelf));
    }

    [Fact]
    public void ACarrierDropsItsSoldiersOnItsRoad()
    {
        ToLevel(9);
        Do("click Tutorial_Skip", "click Button_Start");
        // Level 9 has carriers; Walking picks one on the stretch between x -8.5 and -4.
        bool Walking(TheEnemy e) => e.m_eExtra == TheEnemy.EXTRA.BringSoldier && e.transform.position.x > -8.5f && e.transform.position.x < -4;
        RunUntil(() => Enemies().Any(Walking), 60);
        TheEnemy car = Enemies().First(Walking);
        int alive = Main_Gameplay.Instance.m_iTotalEnemyOnWave;
        Vector3 at = car.transform.position;
        // Killing the carrier drops 4 soldiers at its position, and the wave count grows by 3 (4
        // arrive and the carrier leaves).
        car.HitButllet(10000);
        TheEnemy[] dropped = Enemies().Where(e => e.transform.position == at && e.m_eEnemyType == TheEnemy.ENEMY_TYPE.Soldier).ToArray();
        Assert.Equal(4, dropped.Length);
        Assert.Equal(alive + 3, Main_Gameplay.Instance.m_iTotalEnemyOnWave);
        Assert.Equal(TheEnemyConfig.PRICE_ENEMY_OF_CAR_1, Coins - 60 - 3 * 20);
        Do("wait 2");
        // Within 2 seconds all dropped soldiers have left the drop point, each following a road
        // list as long as the carrier's.
        Assert.All(dropped, e => Assert.NotEqual(at, e.transform.position));
        Assert.All(dropped, e => Assert.Equal(car.m_listRoad.Count, e.m_listRoad.Count));
    }

    [Fact]
    public void TheUnitPopupLevelsUpWithCoinsOrAGemGreysAtTheTopAndSellsForHalf()
    {
        ThePlayer unit = Build("Soldier_1");
        // The popup for a new Soldier 1 shows a 5 $ level-up and a 10 $ sale, a damage bar of
        // 0.08, and a range circle scaled 1.6 at the unit.
        Do("tap -5 1.8");
        string popup = Do("show");
        Assert.Contains("Text: \"5 $\"", popup);
        Assert.Contains("Text: \"10 $\"", popup);
        Assert.Contains("Text_UnitName: \"SOLDIER 1\"", popup);
        Assert.Equal(0.08f, Get<Image>("Bar_Damage").fillAmount, 3);
        Assert.Equal(unit.transform.position, ObjectPolling.Instance.m_preProperties.transform.position);
        Assert.Equal(1.6f, ObjectPolling.Instance.m_preProperties.transform.GetChild(0).localScale.x, 3);

        // Levelling up costs 5: coins go from 100 to 95, damage becomes 45, and the badge becomes
        // 2.
        Do("click Button_LevelUp");
        Assert.Equal((ThePlayer.LEVEL.Level_2, 45, 95, "Badge_2"), (unit.m_eLevel, unit.m_iDamBullet, Coins, unit.m_sLevel.sprite.name));
        // With 4 coins, the level-up falls back to the shop at 1 gem: gems go from 10 to 9 and the
        // coins stay at 4.
        Main_Gameplay.Instance.m_iCurrentCoin = 4;
        Do("click Button_LevelUp");
        Assert.Equal("1", Find("Shop_Buy").GetComponentInChildren<Text>().text);
        Do("click Shop_Buy");
        Assert.Equal((ThePlayer.LEVEL.Level_3, 9, 4), (unit.m_eLevel, TheCoinAndGem.Instance.GetGemUser(), Coins));

        Main_Gameplay.Instance.m_iCurrentCoin = 100;
        // Four more level-ups cost 5 each (100 to 80) and reach level 7 with 70 damage; at level 7
        // the button greys and further clicks take nothing.
        Do("click Button_LevelUp", "click Button_LevelUp", "click Button_LevelUp", "click Button_LevelUp");
        Assert.Equal((ThePlayer.LEVEL.Level_7, 70, 80), (unit.m_eLevel, unit.m_iDamBullet, Coins));
        Assert.Equal(Color.gray, Get<Image>("Button_LevelUp").color);
        Do("click Button_LevelUp");
        Assert.Equal((ThePlayer.LEVEL.Level_7, 80), (unit.m_eLevel, Coins));

        // Selling pays 10 (80 to 90), hides the unit, closes the popup and restores an empty
        // soldier spot that can be built on again.
        Do("click Button_Sell", "wait 0.1");
        Assert.Equal(90, Coins);
        Assert.False(unit.gameObject.activeSelf);
        Assert.Null(Find("Popup_Unit"));
        GameObject spot = Find("Spot");
        Assert.Equal(("isSoliderPos", new Vector3(-5, 1.8f, 0)), (spot.tag, spot.transform.position));
        Do("tap -5 1.8");
        Assert.True(Main_Gameplay.Instance.m_objGroupPlayer.activeSelf);
    }

    [Fact]
    public void FreezeSlowsEnemiesAndTheCoinBoostMultipliesKillCoins()
    {
        ToLevel(1);
        // Clicked straight after Start, freeze is not spent (it stays at 2); 16 seconds later, the
        // click spends one charge, sets the slow factor to 0.3 and shows the ice.
        Do("click Tutorial_Skip", "click Button_Start", "click Skill_Freeze");
        Assert.Equal(2, TheCoinAndGem.Instance.SKILL_FREEZE);
        Do("wait 16");
        TheSkillManager skills = TheSkillManager.Instance;
        Do("click Skill_Freeze");
        Assert.Equal((0.3f, 1), (skills.m_fHeSo_Freeze, TheCoinAndGem.Instance.Get_Skill_Freeze()));
        Assert.NotNull(Find("Ice"));
        Assert.Equal("1", Find("Skill_Freeze").GetComponentInChildren<Text>().text);
        TheEnemy walker = Enemies().First(e => e.transform.position.x < 5 && e.transform.position.x > -8);
        Vector3 at = walker.transform.position;
        Do("wait 1");
        // A frozen enemy moves 0.15 to 0.25 units in a second; about 10 seconds after use, the
        // factor is back at 1 and the ice is gone.
        Assert.InRange(Vector2.Distance(at, walker.transform.position), 0.15f, 0.25f);
        Do("wait 9.1");
        Assert.Equal(1f, skills.m_fHeSo_Freeze);
        Assert.Null(Find("Ice"));

        // The coin boost multiplies kill pay by 5, so a 3-coin kill pays 15; after 20 seconds it
        // returns to x1.
        Do("click Skill_Coin");
        Assert.Equal((5, "Coin_x5"), (skills.m_iHesoCoin, Get<Image>("Coin_Icon").sprite.name));
        int coins = Coins;
        Enemies().First(e => e.gameObject.activeSelf).HitButllet(10000);
        Assert.Equal(coins + 15, Coins);
        Do("wait 20.1");
        Assert.Equal((1, "Coin_x1"), (skills.m_iHesoCoin, Get<Image>("Coin_Icon").sprite.name));
    }

    [Fact]
    public void HomeDefenceKillsEnemiesLevelUpRaisesUnitsAndNoChargeOpensTheBoosts()
    {
        ThePlayer unit = Build("Canon");
        // The level-up skill raises the canon from level 1 to 2 and spends one SKILL_A (2 to 1);
        // used again at level 7, it spends the last charge and leaves the unit at level 7.
        Do("click Button_Start", "wait 16", "click Skill_LevelUp", "wait 0.1");
        Assert.Equal(ThePlayer.LEVEL.Level_2, unit.m_eLevel);
        Assert.Equal(1, TheCoinAndGem.Instance.SKILL_A);
        unit.m_eLevel = ThePlayer.LEVEL.Level_7;
        Do("wait 10", "click Skill_LevelUp", "wait 0.1");
        Assert.Equal((ThePlayer.LEVEL.Level_7, 0), (unit.m_eLevel, TheCoinAndGem.Instance.SKILL_A));

        // Waits until an enemy comes within 2.6 of the base at (7, 0), where home defence is
        // placed; enemies within 2.7 die inside 1.1 seconds without costing hearts.
        RunUntil(() => Enemies().Any(e => e.gameObject.activeSelf && Vector2.Distance(e.transform.position, new Vector2(7, 0)) < 2.6f), 60);
        int hearts = Main_Gameplay.Instance.m_iCurrentHeart;
        Do("click Skill_HomeDefense");
        GameObject defence = TheSkillManager.Instance.m_objSkillHomeDefense;
        Assert.True(defence.activeSelf);
        Assert.Equal(new Vector3(7, 0, 0), defence.transform.position);
        TheEnemy[] near = Enemies().Where(e => e.gameObject.activeSelf && Vector2.Distance(e.transform.position, new Vector2(7, 0)) < 2.7f).ToArray();
        Do("wait 1.1");
        Assert.NotEmpty(near);
        Assert.All(near, e => Assert.False(e.gameObject.activeSelf));
        Assert.Equal(hearts, Main_Gameplay.Instance.m_iCurrentHeart);
        Assert.Contains(ObjectPolling.Instance.m_arrShadowExplosion, s => s.activeSelf);
        Do("wait 1.5");
        Assert.False(defence.activeSelf);
        // After the cooldown, the second use spends the last charge and shows its own explosions,
        // then hides 1.5 seconds later.
        Do("wait 7.5", "click Skill_HomeDefense", "wait 1.1");
        Assert.Equal(0, TheCoinAndGem.Instance.SKILL_DEFENSE);
        Assert.Contains(defence.GetComponent<Skill_HomeDefense>().m_arrExplosion, b => b.activeSelf);
        Do("wait 1.5");
        Assert.False(defence.activeSelf);

        // With no explosion charges, the coin skill opens the boosts store and the game waits for
        // the user.
        TheCoinAndGem.Instance.SKILL_EXPLOSION = 0;
        Do("click Skill_Coin");
        Assert.NotNull(Find("Boosts"));
        Assert.Equal(TheGameStatus.GAME_STATUS.WaittingUser, Status);
    }

    [Fact]
    public void ThePanelLevelsUpItsUnitBelowLevel6WithCoinsOrAGemSellsItAndHides()
    {
        ToLevel(1);
        Do("click Tutorial_Skip", "wait 0.1");
        ThePlayer guard = Get<ThePlayer>("Unit_Guard");
        // From 120 coins, the guard's first level-up costs 20; with 19 coins the shop opens in
        // upgrade mode, and 1 gem (10 to 9) raises the guard to level 3.
        Do("click Panel_LevelUp");
        Assert.Equal((ThePlayer.LEVEL.Level_2, 100), (guard.m_eLevel, Coins));
        Main_Gameplay.Instance.m_iCurrentCoin = 19;
        Do("click Panel_LevelUp");
        Assert.True(Get<Screen_Shop>("Screen_Shop").m_bUpgrade);
        Assert.Equal(ThePlayer.LEVEL.Level_2, guard.m_eLevel);
        Do("click Shop_Buy");
        Assert.Equal((ThePlayer.LEVEL.Level_3, 9, 19), (guard.m_eLevel, TheCoinAndGem.Instance.GetGemUser(), Coins));
        // At level 6 the panel no longer levels up; selling pays 10 and leaves a spot at (5, 4.5).
        guard.m_eLevel = ThePlayer.LEVEL.Level_6;
        Main_Gameplay.Instance.m_iCurrentCoin = 100;
        Do("click Panel_LevelUp");
        Assert.Equal((ThePlayer.LEVEL.Level_6, 100), (guard.m_eLevel, Coins));
        Do("click Panel_Sell", "wait 0.1");
        Assert.Equal(110, Coins);
        Assert.False(guard.gameObject.activeSelf);
        Assert.Null(Find("Panel_Unit"));
        Assert.Equal(new Vector3(5, 4.5f, 0), Find("Spot").transform.position);
    }

    [Fact]
    public void EffectsFadeSpinHideOrDestroyAndPooledOnesComeBack()
    {
        ToLevel(1);
        Assert.NotNull(Find("Light"));
        Do("click Tutorial_Skip", "wait 1");
        // The tutorial light is removed within a second of skipping.
        Assert.Null(Find("Light"));
        Do("tap -5 1.8", "click Choose_Soldier_1", "wait 0.1");
        SpriteRenderer circle = ObjectPolling.Instance.m_arrCircleDistance.First(c => c.activeSelf && c.transform.position == new Vector3(-5, 1.8f, 0)).GetComponent<SpriteRenderer>();
        Do("wait 0.5");
        // The range circle is at 0.6 to 0.75 alpha after half a second and returns to the pool by
        // about 1.6 seconds.
        Assert.InRange(circle.color.a, 0.6f, 0.75f);
        Do("wait 1.1");
        Assert.False(circle.gameObject.activeSelf);

        Do("tap -5 1.8", "click Button_LevelUp");
        GameObject spark = ObjectPolling.Instance.m_arrEffLevelUp[0];
        float angle = spark.transform.eulerAngles.z;
        Do("wait 0.2");
        // The level-up spark rotates while shown and hides within 1.2 seconds.
        Assert.NotEqual(angle, spark.transform.eulerAngles.z);
        Do("wait 1");
        Assert.False(spark.activeSelf);

        Do("click Button_Start", "wait 1");
        TheEnemy[] enemies = Enemies();
        enemies[0].HitButllet(10000);
        GameObject shadow = ObjectPolling.Instance.m_arrShadowExplosion[0];
        // The pooled explosion shadow appears at the dead enemy, is about half faded at 1.5
        // seconds and hidden by 3.1 seconds; the next kill reuses the same pooled object at the
        // new position.
        Assert.Equal(enemies[0].transform.position, shadow.transform.position);
        Do("wait 1.5");
        Assert.InRange(shadow.GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
        Do("wait 1.6");
        Assert.False(shadow.activeSelf);
        enemies[1].HitButllet(10000);
        Assert.True(shadow.activeSelf);
        Assert.Equal(enemies[1].transform.position, shadow.transform.position);
    }
}
