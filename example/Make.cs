using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Small helpers to make the objects of the host's scenes and prefabs.</summary>
public static class Make
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, string sprite = null)
    {
        Image i = Obj(name, parent).AddComponent<Image>();
        if (sprite != null) i.sprite = Sprite(sprite);
        return i;
    }

    /// <summary>A button with an Image, optionally a Text child and a listener the scene wires.</summary>
    public static Button Btn(string name, Transform parent, Action click = null, string label = null)
    {
        Button b = Img(name, parent, name).gameObject.AddComponent<Button>();
        if (label != null) Label("Text", b.transform, label);
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    /// <summary>A button and its label.</summary>
    public static (Button, Text) Labeled(string name, Transform parent, string label)
    {
        Button b = Btn(name, parent, null, label);
        return (b, LabelOf(b));
    }

    /// <summary>The Text child that Btn made.</summary>
    public static Text LabelOf(Button b) => b.transform.Find("Text").GetComponent<Text>();

    public static SpriteRenderer Spr(string name, Transform parent, string sprite, float x = 0, float y = 0, string tag = null)
    {
        SpriteRenderer s = Obj(name, parent, x, y, tag).AddComponent<SpriteRenderer>();
        s.sprite = Sprite(sprite);
        return s;
    }

    /// <summary>Hides (or destroys) the object the given seconds after each activation.</summary>
    public static TheTimeLife TimeLife(GameObject go, float seconds, TheTimeLife.TYPE type = TheTimeLife.TYPE.Actice)
    {
        TheTimeLife life = Add<TheTimeLife>(go);
        life.m_fTimeLife = seconds;
        life.m_eType = type;
        return life;
    }

    public static Sprite Sprite(string name) => new Sprite(name);

    public static AudioClip Clip(string name) => new AudioClip(name);
}
