using System.Reflection;
using UnityEngine;
using static Make;

/// <summary>The prefabs and assets the Unity project imports, registered for Resources.Load.</summary>
public static partial class Prefabs
{
    public static GameObject Music, Sound;

    public static void Register()
    {
        Runtime.Mode = Runtime.BuildMode.Prefab;
        Music = Audio("Music", "isMusic");
        Sound = Audio("Sound", "isSound");
        foreach (string extra in new[] { "SoundExtral_Car", "SoundExtral_Tank", "SoundExtral_Airplane" })
            Add<AudioSource>(Obj(extra, Sound.transform)).clip = Clip(extra);
        RegisterGameplay();
        Runtime.Mode = Runtime.BuildMode.Live;
    }

    /// <summary>A player of music or sound, every clip a placeholder named by its field.</summary>
    static GameObject Audio(string name, string tag)
    {
        GameObject go = Obj(name, null, 0, 0, tag);
        Add<AudioSource>(go);
        TheAudio audio = Add<TheAudio>(go);
        foreach (FieldInfo f in typeof(TheAudio).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(audio, Clip(f.Name));
            else if (f.FieldType == typeof(AudioClip[])) f.SetValue(audio, new[] { Clip(f.Name + "_1"), Clip(f.Name + "_2") });
        return go;
    }
}
