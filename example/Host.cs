/*
 * Turns text commands into game actions and text replies: Execute splits a line, Run dispatches on
 * its first word, and any exception comes back as a "host: ..." string. State-changing commands
 * end with one Engine.Step, while show, get and prefs only read. Scene objects are named by path
 * through Object. Members are named by "Component.member.path" strings that Component, Call and
 * Get resolve by reflection, and Format and Show render the results as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static void RegisterScenes()
    {
        Engine.RegisterScene("MainMenu", MainMenuScene.Build);
        Engine.RegisterScene("World1", World1Scene.Build);
        Engine.RegisterScene("Prototype", PrototypeScene.Build);
    }

    public static string Execute(string line)
    {
        // The split makes at most three pieces, so the last keeps its spaces: "call Canvas
        // Menu.Open 2" gives "call", "Canvas", "Menu.Open 2".
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # produce no output.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return "";
        }
        try
        {
            return Run(words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
        }
        catch (Exception e)
        {
            // Exceptions from a reflected call arrive wrapped in TargetInvocationException, so the
            // inner one supplies the message.
            return "host: " + (e is TargetInvocationException ? e.InnerException : e).Message;
        }
    }

    static string Run(string command, string first, string rest)
    {
        switch (command)
        {
            case "load":
                Engine.LoadScene(first);
                Engine.Step();
                return "";
            // For "level 1 3", world 1 and level 3 are stored on LevelManager before it is asked
            // to start play.
            case "level":
                LevelManager.worldId = int.Parse(first);
                LevelManager.levelId = int.Parse(rest);
                LevelManager.Instance.NextPlayGame();
                Engine.Step();
                return "";
            case "call":
                Call(first, rest);
                Engine.Step();
                return "";
            case "press":
                Input.Press(first);
                Engine.Step();
                return "";
            case "release":
                Input.Release(first);
                Engine.Step();
                return "";
            case "axis":
                // Invariant culture parses "0.5" the same under any machine locale.
                Input.SetAxis(first, float.Parse(rest, CultureInfo.InvariantCulture));
                Engine.Step();
                return "";
            case "touch":
                Touch(first, rest);
                Engine.Step();
                return "";
            case "untouch":
                // The pointer-up event is empty and carries no position.
                foreach (IPointerUpHandler handler in Object(first).GetComponentsInChildren<IPointerUpHandler>())
                {
                    handler.OnPointerUp(new PointerEventData());
                }
                Engine.Step();
                return "";
            case "wait":
                Engine.Run(float.Parse(first, CultureInfo.InvariantCulture));
                return "";
            case "show":
                return Show();
            case "get":
                return Format(Get(first, rest));
            case "prefs":
                // Returns "{}" when no prefs file exists yet.
                return File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath) : "{}";
            default:
                return "host: unknown command " + command;
        }
    }

    /// <summary>
    /// Throws instead of returning null, so a bad path reaches Execute as "host: no object ...".
    /// </summary>
    public static GameObject Object(string path)
    {
        GameObject go = Engine.Find(path);
        if (go == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return go;
    }

    /// <summary>
    /// The part before the first dot names a component type, or the "GameObject." prefix targets
    /// the object itself, and name receives the rest: "Player.gunData.Length" yields Player and
    /// "gunData.Length". The member text must contain a dot.
    /// </summary>
    static object Component(string path, string member, out string name)
    {
        int dot = member.IndexOf('.');
        GameObject go = Object(path);
        object component = member.StartsWith("GameObject.") ? go : go.GetComponent(member.Substring(0, dot));
        if (component == null)
        {
            throw new ArgumentException("no component " + member.Substring(0, dot) + " on " + path);
        }
        name = member.Substring(dot + 1);
        return component;
    }

    /// <summary>
    /// rest is "Type.Method" plus at most one argument, which may hold spaces. The first method of
    /// that name, public or not, is taken if every parameter past the supplied count is a delegate.
    /// Those parameters stay null, so a method that takes only callbacks can be called with no
    /// argument.
    /// </summary>
    static void Call(string path, string rest)
    {
        string[] parts = rest.Split(new[] { ' ' }, 2);
        string name;
        object component = Component(path, parts[0], out name);
        int count = parts.Length > 1 ? 1 : 0;
        MethodInfo method = Array.Find(component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
            m => m.Name == name && m.GetParameters().Length >= count && Array.TrueForAll(m.GetParameters(), p => p.Position < count || typeof(Delegate).IsAssignableFrom(p.ParameterType)));
        if (method == null)
        {
            throw new ArgumentException("no method " + parts[0]);
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        if (count > 0)
        {
            args[0] = Argument(parts[1], parameters[0].ParameterType);
        }
        method.Invoke(component, args);
    }

    /// <summary>
    /// Paths become GameObjects or components, looked up by simple type name. Enum names become
    /// members, and other text goes through invariant conversion, so "1.5" becomes a float.
    /// </summary>
    static object Argument(string text, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Object(text);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Object(text).GetComponent(type.Name);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, text);
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// rest is "x y". Pointer-down handlers on the object and its children run before drag
    /// handlers, and all of them share one event.
    /// </summary>
    static void Touch(string path, string rest)
    {
        string[] xy = rest.Split(' ');
        PointerEventData data = new PointerEventData();
        data.position = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
        GameObject go = Object(path);
        foreach (IPointerDownHandler handler in go.GetComponentsInChildren<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (IDragHandler handler in go.GetComponentsInChildren<IDragHandler>())
        {
            handler.OnDrag(data);
        }
    }

    /// <summary>
    /// Each dotted step tries a field, static or instance of any visibility, before a property:
    /// "GameObject.transform.position" reads transform, then position. A missing member or a null
    /// partway through throws.
    /// </summary>
    public static object Get(string path, string member)
    {
        string name;
        object component = Component(path, member, out name);
        object value = component;
        foreach (string part in name.Split('.'))
        {
            Type type = value.GetType();
            FieldInfo field = type.GetField(part, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            value = field != null ? field.GetValue(value)
                : type.GetProperty(part, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(value);
        }
        return value;
    }

    static string Format(object value)
    {
        // This check comes first because a destroyed Unity object still passes the type tests
        // below but compares false, so it prints as null.
        if (value is UnityEngine.Object && !(UnityEngine.Object)value)
        {
            return "null";
        }
        if (value is GameObject)
        {
            return Engine.Path((GameObject)value);
        }
        if (value is Component)
        {
            return Engine.Path(((Component)value).gameObject) + " (" + value.GetType().Name + ")";
        }
        // Strings are excluded so they are not listed char by char; other collections format each
        // item, e.g. "[a, b]".
        if (value is IEnumerable && !(value is string))
        {
            List<string> items = new List<string>();
            foreach (object item in (IEnumerable)value)
            {
                items.Add(Format(item));
            }
            return "[" + string.Join(", ", items) + "]";
        }
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// For each object active in the hierarchy, lists enabled Text as "path: text" and enabled
    /// Image or SpriteRenderer sprites as "path [sprite]". Sprites also show their x,y position,
    /// and a MenuUI adds its active panels and screens.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            if (text != null && text.enabled)
            {
                screen.AppendLine(Engine.Path(go) + ": " + text.text);
            }
            if (image != null && image.enabled && image.sprite != null)
            {
                screen.AppendLine(Engine.Path(go) + " [" + image.sprite.name + "]");
            }
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled && sprite.sprite != null)
            {
                screen.AppendLine(Engine.Path(go) + " [" + sprite.sprite.name + "] at " + Format((Vector2)go.transform.position));
            }
            MenuUI menu = go.GetComponent<MenuUI>();
            if (menu != null)
            {
                screen.AppendLine("panels: " + Active(menu.panels));
                screen.AppendLine("screens: " + Active(menu.screens));
            }
        }
        return screen.ToString().TrimEnd();
    }

    /// <summary>
    /// Uses activeSelf, so an entry counts even under an inactive parent. Entries read
    /// "index:name", e.g. "0:Home" for the first main-menu screen.
    /// </summary>
    static string Active(GameObject[] list)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].activeSelf)
            {
                names.Add(i + ":" + list[i].name);
            }
        }
        return string.Join(", ", names);
    }
}
