/*
 * Checks start-up: the splash scene hands over to Menu, Menu writes the six user data files and
 * then asks for WorldSelection, and TheLevel reads a level's waves and roads. Each test starts
 * from the splash scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashShowsThePlatformLogoThenLoadsTheMenu()
    {
        // The splash shows this platform's logo, loads Menu after about 2 seconds, and the
        // PlatformManager object carries over into it.
        Assert.Equal(PlatformManager.PLATFORM_MANAGER.ANDROID_ToyWar, PlatformManager.MAIN_PLATFORM.ePlatform);
        Assert.Contains("Logo: [Logo_Game3]", Do("show"));
        Assert.Equal("Splash", Runtime.SceneName);
        Do("wait 2.1");
        Assert.Equal("Menu", Runtime.SceneName);
        Assert.NotNull(Find("PlatformManager"));
    }

    [Fact]
    public void MenuWritesMissingUserDataKeepsExistingAndAsksForWorldSelection()
    {
        // A bundled data file with one star changed is written as world 3 first; Menu must create
        // files 1 to 6 and leave this one unchanged.
        string kept = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/Data/UserData/UserData_1.xml")).Replace("<Star>0</Star>", "<Star>2</Star>");
        File.WriteAllText(Path.Combine(Data, "UserData_3.xml"), kept);
        Do("wait 2.1");
        for (int i = 1; i <= 6; i++) Assert.True(File.Exists(Path.Combine(Data, "UserData_" + i + ".xml")));
        Assert.Equal(kept, File.ReadAllText(Path.Combine(Data, "UserData_3.xml")));
        // WorldSelection is requested between 4.8 and 5.1 seconds after Menu loads.
        Assert.DoesNotContain("\"WorldSelection\"", Do("wait 4.8"));
        Assert.Contains("\"WorldSelection\"", Do("wait 0.3"));
    }

    [Fact]
    public void LoadLevelReadsWavesAndRoadsOfTheWorld()
    {
        TheIndexLevelManager.INDEX_WORKD = 0;
        TheIndexLevelManager.INDEX_LEVEL = 1;
        TheLevel level = new GameObject("Level").AddComponent<TheLevel>();
        level.LoadLevel();
        // Calling LoadLevel twice must not duplicate waves: world 0, level 1 still has 3.
        level.LoadLevel();
        Assert.Equal(3, level.M_iNumOfWaveOnThisLevel);
        Assert.Equal(3, level.m_listTheWave.Count);
        // Roads are numbered from 1: the first road of wave 1 sends 3 Soldiers, and wave 2 has two
        // roads, the second with id 2.
        TheRoad first = level.m_listTheWave[0].m_theRoad[0];
        Assert.Equal(("Soldier", 1, 3), (first.m_NameEnemy, first.m_iIdOfRoad, first.m_iNumberEnemy));
        Assert.Equal(2, level.m_listTheWave[1].m_iTotalRoad);
        Assert.Equal(2, level.m_listTheWave[1].m_theRoad[1].m_iIdOfRoad);
    }
}
