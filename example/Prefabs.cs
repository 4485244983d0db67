using UnityEngine;
using static Make;

/// <summary>The prefabs and assets the Unity project imports, registered for Resources.Load.</summary>
public static partial class Prefabs
{
    public static void Register()
    {
    }
}
