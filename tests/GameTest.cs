using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test boots the host on a fresh data folder and a fresh engine, and reads what it prints.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("game").FullName;
    protected readonly StringWriter Out = new StringWriter();

    protected GameTest()
    {
        UnityEngine.Random.InitState(7);
        Runtime.Output = Out;
        Host.Boot(Data);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int start = Out.ToString().Length;
        foreach (string c in commands) Host.Run(c);
        return Out.ToString().Substring(start);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>From the splash through the menu to the world selection.</summary>
    protected void ToWorlds()
    {
        Do("wait 7.1");
        Assert.Equal("WorldSelection", Runtime.SceneName);
    }

    /// <summary>The user data of a world (1 to 6) with the given difficulty labels and stars for its first levels.</summary>
    protected void SaveUserData(int world, params (int dif, int star)[] levels)
    {
        var xml = new System.Text.StringBuilder("<UserData>");
        for (int i = 0; i < 30; i++)
            xml.Append(i < levels.Length ? $"<Level><D>{levels[i].dif}</D><S>{levels[i].star}</S></Level>" : "<Level><D>0</D><S>0</S></Level>");
        File.WriteAllText(Path.Combine(Data, "UserData_" + world + ".xml"), xml.Append("</UserData>").ToString());
    }

    /// <summary>From the splash to the gameplay of a level of world 1, the levels before it saved with a star.</summary>
    protected void ToLevel(int level = 1)
    {
        SaveUserData(1, Enumerable.Repeat((1, 1), level - 1).ToArray());
        ToWorlds();
        Do("click World_1", "wait 0.1");
        Vector3 at = Find("Level_" + level).transform.position;
        Do(FormattableString.Invariant($"tap {at.x} {at.y}"), "wait 0.1");
        Assert.Equal("Gameplay", Runtime.SceneName);
    }

    /// <summary>Lets the game run until the condition holds, at most the given seconds.</summary>
    protected void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.25f) Do("wait 0.25");
        Assert.True(done());
    }

    /// <summary>Every enemy spawned so far, live or gone.</summary>
    protected static TheEnemy[] Enemies() =>
        Runtime.Objects.Select(go => go.GetComponent<TheEnemy>()).Where(e => e != null).ToArray();

    protected static TheGameStatus.GAME_STATUS Status => TheGameStatus.Instance.m_eGamestatus;

    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

    /// <summary>No script threw on the way.</summary>
    public void Dispose()
    {
        Runtime.Output = Console.Out;
        Directory.Delete(Data, true);
        Assert.True(Runtime.Errors.Count == 0, string.Join("\n", Runtime.Errors));
    }
}
