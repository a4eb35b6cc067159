// The host example: it plays Unity's part for the game. It builds the scene's objects, starts the
// server stand-in on a free loopback port and points GameConfig.WebServerUrl at it, runs one frame,
// then reads commands from standard input, one per line (see README and usage below).
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Main exits with 0 on quit or end of input, 2 on a bad argument and 1 when the battle scene has
/// no BattleLauncher component.
/// </summary>
static class Program
{
    const string Usage = "usage: Host [game|battle] [--data DIR] [--no-ads]";

    static int Main(string[] args)
    {
        // AutoFlush makes every write reach standard output at once, so a process reading the host
        // sees each line as soon as it is written.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        // The invariant culture makes float.Parse and ToString("0.##") use a dot whatever the
        // machine's locale, so "touch 1.5 2" reads x as 1.5.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string scene = "game", data = "host-data";
        bool ads = true;
        // A later scene word overrides an earlier one; "--data" given as the last argument has no
        // value and falls through to the usage line.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--no-ads") ads = false;
            else if (args[i] == "game" || args[i] == "battle") scene = args[i];
            else { Console.WriteLine(Usage); return 2; }
        }
        // CreateDirectory also returns an existing directory, and FullName makes the data path
        // absolute.
        Application.persistentDataPath = Directory.CreateDirectory(data).FullName;
        using GameServer server = new GameServer { ShowInterAd = ads };
        // The URL is set before any scene object exists, so game code that reads it already sees
        // the local server.
        GameConfig.WebServerUrl = server.Url;
        Console.WriteLine("host: scene " + scene + ", server " + server.Url + ", data " + Application.persistentDataPath);

        if (scene == "game")
        {
            // Launcher's Start looks up GameObject.Find("Canvas"), so the canvas below must keep
            // exactly that name and stay active.
            new GameObject("Launcher").AddComponent<Launcher>();
            GameObject canvas = new GameObject("Canvas");
            canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            canvas.AddComponent<Canvas>();
            // Anchors 0 to 1 with a zero sizeDelta make each layer stretch over the whole canvas.
            foreach (string layer in new[] { "BottomLayer", "TopLayer" })
            {
                RectTransform rect = new GameObject(layer).AddComponent<RectTransform>();
                rect.SetParent(canvas.transform, false);
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.one;
                rect.sizeDelta = Vector2.zero;
            }
        }
        else
        {
            Type battle = gameType("BattleLauncher");
            if (battle == null)
            {
                Console.WriteLine("host: error: the game has no component BattleLauncher");
                return 1;
            }
            new GameObject("Battle").AddComponent(battle);
        }
        // One frame runs before the first command, so the scene has already updated once when
        // input is read.
        SceneRunner.runFrame();

        string line;
        // ReadLine returns null at the end of input, which ends the loop like quit.
        while ((line = Console.ReadLine()) != null)
        {
            // With a count of 2 the command word is split off and the rest keeps its inner spaces,
            // e.g. "type Name hello world" gives "type" and "Name hello world".
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            string rest = words.Length > 1 ? words[1] : "";
            try
            {
                switch (words[0])
                {
                    case "quit":
                        return 0;
                    case "show":
                        show();
                        // continue skips the frame at the end of the loop, so show leaves the game
                        // untouched and "frames N" runs exactly N frames.
                        continue;
                    case "frames":
                        // A non-number throws FormatException and prints just its message; zero or
                        // a negative count runs no frame.
                        frames(int.Parse(rest));
                        continue;
                    case "wait":
                        // Until no web request is pending (10 s at most), then one more frame so the
                        // game handles the answers.
                        DateTime until = DateTime.Now.AddSeconds(10);
                        // The do-while runs at least one frame and stops after 10 s even if
                        // requests stay pending; the break then reaches the extra frame at the end
                        // of the loop.
                        do frames(1); while (WWW.pending > 0 && DateTime.Now < until);
                        break;
                    case "add":
                        Type type = gameType(rest);
                        if (type == null) throw new ArgumentException("the game has no component " + rest);
                        new GameObject(rest).AddComponent(type);
                        break;
                    case "click":
                        // Every click handler on the object gets its own call with a fresh
                        // PointerEventData; an object without a handler is found but nothing
                        // happens.
                        foreach (IPointerClickHandler h in find(rest).GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
                        break;
                    case "type":
                        // Only the first space separates the name from the text, so "type Name"
                        // alone sets an empty text.
                        string[] nameText = rest.Split(' ', 2);
                        InputField field = find(nameText[0]).GetComponent<InputField>();
                        if (field == null) throw new ArgumentException(nameText[0] + " has no InputField");
                        field.text = nameText.Length > 1 ? nameText[1] : "";
                        break;
                    case "touch":
                        string[] xy = rest.Split(' ');
                        Input.addTouch(new Vector2(float.Parse(xy[0]), float.Parse(xy[1])));
                        break;
                    case "gui":
                        GUI.queueClick(rest);
                        break;
                    case "scroll":
                        string[] nameDelta = rest.Split(' ');
                        ScrollRect scrollRect = find(nameDelta[0]).GetComponent<ScrollRect>();
                        if (scrollRect == null) throw new ArgumentException(nameDelta[0] + " has no ScrollRect");
                        // The delta moves the content's local y, e.g. "scroll List 50" adds 50 to
                        // it.
                        scrollRect.content.localPosition += new Vector3(0, float.Parse(nameDelta[1]), 0);
                        break;
                    case "net":
                        if (rest != "on" && rest != "off") throw new ArgumentException("net on|off");
                        Application.internetReachability = rest == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                        break;
                    default:
                        throw new ArgumentException("unknown command " + words[0] + " (frames N, wait, add, click, type, touch, gui, scroll, net, show, quit)");
                }
            }
            catch (Exception e)
            {
                // A command's own mistake in one line; a fault in the game with its stack.
                Console.WriteLine("host: error: " + (e is ArgumentException || e is FormatException ? e.Message : e.ToString()));
            }
            // Each command that reaches this line, even one that failed, ends with one frame so
            // the game reacts to it.
            frames(1);
        }
        return 0;
    }

    /// <summary>
    /// Frames run 1 ms apart, so web requests in the background make progress.
    /// </summary>
    static void frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            SceneRunner.runFrame();
            // The 1 ms sleep gives background web requests time between frames.
            Thread.Sleep(1);
        }
    }

    static Type gameType(string name)
    {
        // Only the assembly that holds GameApp is searched; the first Component type whose short
        // or full name matches is returned.
        foreach (Type t in typeof(GameApp).Assembly.GetTypes())
        {
            if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
            {
                return t;
            }
        }
        return null;
    }

    static GameObject find(string name)
    {
        // GameObject.Find only finds active objects, and the name may be a path such as
        // "Canvas/TopLayer".
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object " + name);
        return go;
    }

    /// <summary>
    /// The active objects as a tree (two spaces a level): the name, the world position (x, y) of an
    /// object without a RectTransform, the text of each Text or InputField in quotes; then what
    /// OnGUI drew in the last frame.
    /// </summary>
    static void show()
    {
        Console.WriteLine("--- screen ---");
        // FindObjectsOfType returns active objects only; each root, having no parent, starts one
        // printed tree.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                showTree(t, "");
            }
        }
        foreach (string drawn in GUI.lastFrame)
        {
            Console.WriteLine("gui: " + drawn);
        }
        Console.WriteLine("--- end ---");
    }

    static void showTree(Transform t, string indent)
    {
        string line = indent + t.name;
        // UI objects have a RectTransform and are listed without a position.
        if (!(t is RectTransform))
        {
            // "0.##" keeps at most two decimals: 1.234 prints as "1.23" and 2 as "2".
            line += " (" + t.position.x.ToString("0.##") + ", " + t.position.y.ToString("0.##") + ")";
        }
        // A disabled Text adds nothing, while an InputField's text is always shown.
        foreach (Text text in t.GetComponents<Text>()) line += text.enabled ? " \"" + text.text + "\"" : "";
        foreach (InputField field in t.GetComponents<InputField>()) line += " \"" + field.text + "\"";
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            // activeSelf checks the child's own flag, so an inactive child is left out together
            // with its whole subtree.
            if (child.gameObject.activeSelf)
            {
                showTree(child, indent + "  ");
            }
        }
    }
}
