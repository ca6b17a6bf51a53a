using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers that the scene builders share to create the objects the scripts look up.
/// </summary>
public static class Build
{
    /// <summary>A new object under parent (or a root), with an optional tag and active state.</summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(0, 0, 0);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>A new object holding a Text with the given content.</summary>
    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = Obj(name, parent, null, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A new object holding an Image showing a blank placeholder sprite.</summary>
    public static Image Image(string name, GameObject parent, string sprite = null, bool active = true)
    {
        Image i = Obj(name, parent, null, active).AddComponent<Image>();
        i.sprite = Sprite(sprite ?? name);
        return i;
    }

    /// <summary>A blank placeholder sprite: the art is not part of the scripts.</summary>
    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }
}
