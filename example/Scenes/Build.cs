/*
 * Builds scene objects from slash-separated paths with get-or-create semantics. Find reuses the
 * object at a path or creates it along with any missing ancestors, and Add reuses an existing
 * component, so scene builders may name the same path many times.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Sets the active state on every call, even for an existing object, so a later call with the
    /// default re-activates it.
    /// </summary>
    public static GameObject Obj(string path, bool active = true)
    {
        GameObject go = Find(path);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// For "Canvas/Shop/Guns" with nothing built yet, the recursion creates Canvas, then Shop under
    /// it, then Guns; a path without a slash makes a root object.
    /// </summary>
    static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null)
        {
            int slash = path.LastIndexOf('/');
            go = new GameObject(path.Substring(slash + 1));
            if (slash > 0)
            {
                go.transform.SetParent(Find(path.Substring(0, slash)).transform, false);
            }
        }
        return go;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Obj(string path, string tag, Vector3 position)
    {
        GameObject go = Obj(path);
        go.tag = tag;
        go.transform.position = position;
        return go;
    }

    public static T Add<T>(string path) where T : Component
    {
        GameObject go = Find(path);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static Text Text(string path, string text = "")
    {
        Text t = Add<Text>(path);
        t.text = text;
        return t;
    }

    public static Image Image(string path, string sprite = null)
    {
        Image image = Add<Image>(path);
        image.sprite = Sprite(sprite);
        return image;
    }

    /// <summary>
    /// A null name gives no sprite, and Show skips images without one.
    /// </summary>
    public static Sprite Sprite(string name)
    {
        return name == null ? null : new Sprite { name = name };
    }

    public static AudioClip Clip(string name, float length = 1f)
    {
        return new AudioClip { name = name, length = length };
    }

    public static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        Engine.MakePrefab(go);
        return go;
    }
}
