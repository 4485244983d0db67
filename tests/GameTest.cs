using System;
using System.IO;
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

    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

    /// <summary>No script threw on the way.</summary>
    public void Dispose()
    {
        Runtime.Output = Console.Out;
        Directory.Delete(Data, true);
        Assert.Empty(Runtime.Errors);
    }
}
