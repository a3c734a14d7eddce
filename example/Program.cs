/*
 * Drives the game from a line-based script. It loads saved prefs, builds the scenes, lets 1.5
 * seconds of frames pass and prints the visible UI text. It then runs each input line as a
 * command, printing the command's output or an error, and advances one frame after each. At end of
 * input it quits the host and saves the prefs back to the same file. Commands reach objects
 * through Scenes.Find paths, and click calls a script method by reflection, the way a button's
 * handler would.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The start: does the host's part (scenes, frames, clicks and taps), reading one command a line from standard input.
public static class Program
{
    const string PrefsFile = "playerprefs.txt";

    public static int Main()
    {
        Host.LoadPrefs(PrefsFile);
        Scenes.Start();
        // Each second of wait is 60 frames, so this runs 90 frames before the first Show.
        Run("wait 1.5");
        Console.Write(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            try
            {
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                // Click reaches scripts through MethodInfo.Invoke, which wraps whatever the script
                // throws in TargetInvocationException; unwrapping it prints the script's own
                // message.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            // Runs after every command, failed or not, so the release that a tap sets last is
            // handled in this frame.
            Host.Frame();
        }
        Host.Quit();
        Host.SavePrefs(PrefsFile);
        return 0;
    }

    // Runs one command; returns what it prints.
    public static string Run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a[0])
        {
            case "wait":
                // Seconds times 60, truncated: "wait 0.5" runs 30 frames and "wait 0.01" runs
                // none.
                for (int i = (int)(float.Parse(a[1], CultureInfo.InvariantCulture) * 60); i > 0; i--) Host.Frame();
                return "";
            case "tap":
                // The press is held for exactly one frame.
                float x = float.Parse(a[1], CultureInfo.InvariantCulture), y = float.Parse(a[2], CultureInfo.InvariantCulture);
                Host.SetMouse(x, y, true);
                Host.Frame();
                Host.SetMouse(x, y, false);
                return "";
            case "click":
                Click(a[1], a[2], a.Length > 3 ? a[3] : null);
                return "";
            case "select":
                Path(a[1]).GetComponent<Dropdown>().value = int.Parse(a[2]);
                return "";
            case "show":
                return Show();
        }
        throw new Exception("unknown command " + a[0]);
    }

    static GameObject Path(string path) => Scenes.Find(path) ?? throw new Exception("no object " + path);

    // As a Button's On Click: METHOD on the first component, at PATH or up its parents, that has it, with an int or a component for ARG.
    public static void Click(string path, string method, string arg = null)
    {
        GameObject target = Path(path);
        if (!target.activeInHierarchy) throw new Exception(path + " is not shown");
        if (target.GetComponent<Button>()?.enabled == false) throw new Exception(path + " is disabled");
        for (Transform node = target.transform; node != null; node = node.parent)
        {
            foreach (Component c in node.gameObject.GetComponents<Component>())
            {
                // Matches by name and parameter count only; among overloads with the same count,
                // the first one GetMethods returns wins.
                MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                if (m == null) continue;
                object[] args = null;
                if (arg != null)
                {
                    Type t = m.GetParameters()[0].ParameterType;
                    args = new[] { t == typeof(int) ? int.Parse(arg) : (object)Path(arg).GetComponent(t) };
                }
                m.Invoke(c, args);
                return;
            }
        }
        throw new Exception("no method " + method + " at " + path);
    }

    // Each active Text under UIRoot as `path: text`.
    public static string Show()
    {
        var sb = new StringBuilder();
        GameObject root = GameObject.Find("UIRoot");
        if (root == null) return "";
        foreach (Text t in root.GetComponentsInChildren<Text>())
        {
            string path = t.gameObject.name;
            // The path runs up to the scene root, so every line starts with "UIRoot/" and can be
            // passed back to click or select.
            for (Transform p = t.transform.parent; p != null; p = p.parent) path = p.gameObject.name + "/" + path;
            sb.Append(path).Append(": ").Append(t.text).Append('\n');
        }
        return sb.ToString();
    }
}
