using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine host: loads the stored PlayerPrefs, builds the scenes, runs the engine loop and turns
/// typed commands (one a line) into what a user does to the game.
/// </summary>
public static class Host
{
    const string Usage = "commands: click OBJECT METHOD [ARG] | type OBJECT TEXT | wait SECONDS | touch X Y | release"
        + " | mouse X Y | mouseup | key NAME | offline | online | pause | resume | adclick banner|interstitial|video"
        + " | show [OBJECT] | prefs | quit   (OBJECT: a name, or parent/name)";
    // What only a completed purchase calls: no button, so no click, may grant it.
    static readonly string[] PurchaseOnly = { "IAPModel.GiveReward", "IAPModel.RemoveAd", "IAPModel.OpenSkin",
        "IAPModel.OpenGlaxy", "IAPModel2.GiveReward", "IAPModel2.RemoveAd", "IAPModel2.OpenSkin", "IAPModel2.OpenGlaxy",
        "MainMenu.RemoveAds" };
    static string prefsPath;
    static bool running;

    /// <summary>Args: [prefs file]. Prints what each command did; end of input quits.</summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            // The engine echoes its own output lines; only the command's own text is printed here.
            string own = Run(line);
            if (own.Length > 0)
            {
                Console.WriteLine(own);
            }
        }
        Quit();
    }

    /// <summary>A fresh engine with the prefs file loaded, the boot scene run and the menu started.</summary>
    public static void Start(string prefs)
    {
        prefsPath = prefs;
        EngineHost.Reset();
        EngineHost.RegisterScene(0, BootScene.Build);
        EngineHost.RegisterScene(1, MenuScene.Build);
        EngineHost.RegisterScene(2, RoundScene.Build);
        EngineHost.LoadPrefs(prefs);
        running = true;
        SceneManager.LoadScene(0);
        for (int i = 0; i < 10 && !UnityEngine.Object.FindObjectOfType<MainMenu>(); i++)
        {
            EngineHost.Step();
        }
        // One more frame, so that the menu's Start has run.
        EngineHost.Step();
    }

    /// <summary>Runs one command line; returns what it printed.</summary>
    public static string Execute(string line)
    {
        int start = EngineHost.Output.Count;
        string own = Run(line);
        return string.Join("\n", EngineHost.Output.Skip(start).Concat(own.Length > 0 ? new[] { own } : new string[0]));
    }

    /// <summary>Sends OnApplicationQuit (unless Application.Quit already did) and saves the prefs.</summary>
    public static void Quit()
    {
        if (!running)
        {
            return;
        }
        running = false;
        if (!EngineHost.Quitting)
        {
            EngineHost.SendToAll("OnApplicationQuit");
        }
        EngineHost.SavePrefs(prefsPath);
    }

    /// <summary>Does one command, then steps a frame if it acted; returns the command's own text.</summary>
    static string Run(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return "";
        }
        string own = "";
        bool step = true;
        try
        {
            switch (w[0])
            {
                case "click": own = Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                case "type": own = Write(w[1], string.Join(" ", w.Skip(2))); break;
                case "wait": EngineHost.Run(Num(w[1])); step = false; break;
                case "touch": EngineHost.SetTouch(Num(w[1]), Num(w[2])); break;
                case "release": EngineHost.ReleaseTouch(); break;
                case "mouse": EngineHost.SetMouse(Num(w[1]), Num(w[2])); break;
                case "mouseup": EngineHost.ReleaseMouse(); break;
                case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
                case "offline": case "online": EngineHost.Online = w[0] == "online"; step = false; break;
                case "pause": case "resume":
                    EngineHost.SendToAll("OnApplicationPause", w[0] == "pause");
                    if (w[0] == "pause")
                    {
                        EngineHost.SavePrefs(prefsPath);
                    }
                    break;
                case "adclick": own = MobileAds.UserClick(w[1]) ? "" : "no " + w[1] + " ad to click"; break;
                case "show": own = Show(w.Length > 1 ? w[1] : null); step = false; break;
                case "prefs": own = string.Join("\n", EngineHost.PrefsLines()); step = false; break;
                case "quit": Quit(); step = false; break;
                default: own = Usage; step = false; break;
            }
        }
        catch (IndexOutOfRangeException)
        {
            own = "missing argument; " + Usage;
        }
        catch (Exception e)
        {
            Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            own = "error: " + cause.GetType().Name + ": " + cause.Message;
        }
        if (step && running)
        {
            // A scene loaded at the end of the frame starts its scripts in the next one.
            Camera cam = Camera.main;
            EngineHost.Step();
            if (Camera.main != cam)
            {
                EngineHost.Step();
            }
        }
        if (EngineHost.Quitting)
        {
            Quit();
        }
        return own;
    }

    /// <summary>Calls a public script method on the active object, as a button does.</summary>
    static string Click(string name, string method, string arg)
    {
        GameObject target = Find(name, true);
        if (target == null)
        {
            return "no active object named " + name;
        }
        int count = arg == null ? 0 : 1;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m != null)
            {
                string member = script.GetType().Name + "." + method;
                if (PurchaseOnly.Contains(member))
                {
                    return member + " is granted by a completed purchase only";
                }
                m.Invoke(script, count == 0 ? null : new[] { Arg(arg, m.GetParameters()[0].ParameterType, target) });
                return "";
            }
        }
        return "no public method " + method + (count == 0 ? "()" : "(ARG)") + " on a script of " + name;
    }

    /// <summary>A number, a text, or (for a GameObject parameter) the object of that name.</summary>
    static object Arg(string arg, Type type, GameObject target)
    {
        if (type == typeof(GameObject))
        {
            return Find(arg, false, target) ?? throw new ArgumentException("no object named " + arg);
        }
        return type.IsEnum ? Enum.Parse(type, arg, true) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Sets the Text of the named object, as typing into an input field does.</summary>
    static string Write(string name, string text)
    {
        Text field = Find(name, false)?.GetComponent<Text>();
        if (field == null)
        {
            return "no Text on an object named " + name;
        }
        field.text = text;
        return "";
    }

    /// <summary>
    /// The object at path (a name, or names joined by '/'): within scope first, then everywhere;
    /// active objects before inactive ones (which count only when activeOnly is false).
    /// </summary>
    static GameObject Find(string path, bool activeOnly, GameObject scope = null)
    {
        string[] parts = path.Split('/');
        IEnumerable<GameObject> all = EngineHost.Roots.SelectMany(Tree);
        return (scope != null ? Tree(scope).Concat(all) : all)
            .Where(g => Matches(g.transform, parts) && (g.activeInHierarchy || !activeOnly))
            .OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    static bool Matches(Transform t, string[] parts)
    {
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
        {
            if (t == null || t.gameObject.name != parts[i])
            {
                return false;
            }
        }
        return true;
    }

    static IEnumerable<GameObject> Tree(GameObject g)
    {
        yield return g;
        for (int i = 0; i < g.transform.childCount; i++)
        {
            foreach (GameObject c in Tree(g.transform.GetChild(i).gameObject))
            {
                yield return c;
            }
        }
    }

    /// <summary>One line per object: name, #tag, (off), "text", muted, image on/off (sprite), scale, world position, turn.</summary>
    static string Show(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path == null)
        {
            foreach (GameObject root in EngineHost.Roots)
            {
                Describe(root, 0, true, sb);
            }
        }
        else
        {
            GameObject go = Find(path, false);
            if (go == null)
            {
                return "no object named " + path;
            }
            Describe(go, 0, false, sb);
        }
        return sb.ToString().TrimEnd('\n');
    }

    static void Describe(GameObject g, int depth, bool activeOnly, StringBuilder sb)
    {
        if (activeOnly && !g.activeSelf)
        {
            return;
        }
        sb.Append(' ', depth * 2).Append(g.name);
        sb.Append(g.tag != "Untagged" ? " #" + g.tag : "").Append(g.activeSelf ? "" : " (off)");
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        sb.Append(text != null ? " \"" + text.text + (text.enabled ? "\"" : "\" (hidden)") : "");
        AudioSource audio = g.GetComponent<AudioSource>();
        sb.Append(audio != null && audio.mute ? " muted" : "");
        sb.Append(image != null ? (image.enabled ? " image:on" : " image:off") + (image.sprite ? "(" + image.sprite.name + ")" : "") : "");
        string scale = Vec(g.transform.localScale), pos = Vec(g.transform.position);
        float turn = g.transform.localRotation.eulerAngles.z;
        sb.Append(scale != "(1,1,1)" ? " scale" + scale : "").Append(pos != "(0,0,0)" ? " pos" + pos : "");
        sb.Append(turn != 0 ? string.Format(CultureInfo.InvariantCulture, " rot{0:0.#}", turn) : "").Append('\n');
        for (int i = 0; i < g.transform.childCount; i++)
        {
            Describe(g.transform.GetChild(i).gameObject, depth + 1, activeOnly, sb);
        }
    }

    static string Vec(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##},{1:0.##},{2:0.##})", v.x, v.y, v.z);
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
