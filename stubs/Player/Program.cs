// Stands in for the Unity player: reads the settings, runs the frames and takes typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("PREFS_FILE") ?? "player.prefs");
        Host.Network = Environment.GetEnvironmentVariable("NETWORK") != "off";
        string adsOff = Environment.GetEnvironmentVariable("ADS_OFF");
        if (!string.IsNullOrEmpty(adsOff))
        {
            Host.AdsDisabled.UnionWith(adsOff.Split(','));
        }
        Host.AdsSkip = Environment.GetEnvironmentVariable("ADS_SKIP") == "1";
        int errors = 0;
        Host.OnLog = line =>
        {
            Console.WriteLine((Host.Errors.Count > errors ? "!! " : "") + line);
            errors = Host.Errors.Count;
        };
        Host.SceneBuilder = scene => SceneBuilder.Build();
        SceneBuilder.Build();
        Host.Frame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            string[] args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0)
            {
                continue;
            }
            if (args[0] == "quit")
            {
                break;
            }
            Console.WriteLine(Run(args));
        }
        Host.Quit();
    }

    static string Run(string[] args)
    {
        string arg = args.Length > 1 ? args[1] : null;
        switch (args[0])
        {
            case "tap":
            case "down":
            case "up":
                GameObject go = arg == null ? null : Host.Find("Canvas/" + arg);
                if (go == null)
                {
                    return "missing: " + arg;
                }
                if (!go.activeInHierarchy)
                {
                    return "inactive: " + arg;
                }
                string result = "ok";
                if (args[0] == "tap")
                {
                    result = Host.Tap(go) ? "tapped" : "off: nothing to tap";
                }
                else if (args[0] == "down")
                {
                    Host.PointerDown(go);
                }
                else
                {
                    Host.PointerUp(go);
                }
                Host.Frame();
                return result;
            case "wait":
                Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return "ok";
            case "back":
                Host.PressKey(KeyCode.Escape);
                Host.Frame();
                return "ok";
            case "pause":
            case "resume":
                Host.Pause(args[0] == "pause");
                Host.Frame();
                return "ok";
            case "show":
                int depth = 3;
                string path = "Canvas";
                foreach (string a in args[1..])
                {
                    if (!int.TryParse(a, out depth))
                    {
                        path = "Canvas/" + a;
                        depth = 3;
                    }
                }
                GameObject root = Host.Find(path);
                return root == null ? "missing: " + path : Show(root.transform, depth, "");
            case "gold":
                Manager m = Manager.instace;
                return "gold " + m.Gold + "  gem " + m.Gem + "  boss hp " + m.boss.Hp;
        }
        return "commands: tap down up <path>, wait <s>, back, pause, resume, show [path] [depth], gold, quit";
    }

    // One line an object: name, (off), "text", [sprite], <button off>; deeper children counted.
    static string Show(Transform t, int depth, string indent)
    {
        string s = indent + t.name;
        if (!t.gameObject.activeSelf)
        {
            s += " (off)";
        }
        Text text = Own<Text>(t);
        if (text != null)
        {
            s += " \"" + text.text?.Replace("\n", "\\n") + "\"";
        }
        Image image = Own<Image>(t);
        if (image != null && image.sprite != null)
        {
            s += " [" + image.sprite.name + "]";
        }
        Button button = Own<Button>(t);
        if (button != null && !button.interactable)
        {
            s += " <button off>";
        }
        if (depth == 0)
        {
            return t.childCount > 0 ? s + " +" + t.childCount : s;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            s += "\n" + Show(t.GetChild(i), depth - 1, indent + "  ");
        }
        return s;
    }

    // GetComponent would add a missing component; this only looks.
    static T Own<T>(Transform t) where T : Component
    {
        T c = t.gameObject.GetComponentInChildren<T>();
        return c != null && c.gameObject == t.gameObject ? c : null;
    }
}
