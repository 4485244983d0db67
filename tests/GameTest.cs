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

    public void Dispose()
    {
        Runtime.Output = Console.Out;
        Directory.Delete(Data, true);
    }
}
