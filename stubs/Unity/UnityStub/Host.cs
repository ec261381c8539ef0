// The host's side of the stand-in: runs frames, taps and presses, and holds the settings and the log.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityStub
{
    public static class Host
    {
        public static List<string> Errors { get; } = new List<string>();
        public static List<string> Log { get; } = new List<string>();
        public static Action<string> OnLog;
        public static Action<string> SceneBuilder;
        public static string ResourcesPath = AppContext.BaseDirectory + "Resources";
        public static bool Network = true;
        public static HashSet<string> AdsDisabled = new HashSet<string>();
        public static bool AdsSkip;
        public static float AdSeconds = 15;

        public static GameObject[] Roots => Engine.roots.ToArray();

        public static void Seed(int seed) => UnityEngine.Random.rng = new System.Random(seed);

        // Drops every object (DontDestroyOnLoad ones too) without callbacks; PlayerPrefs and settings stay.
        public static void Reset()
        {
            Engine.Reset();
            Log.Clear();
            Errors.Clear();
        }

        public static void Frame() => Engine.Frame();

        public static void Wait(float seconds)
        {
            double end = Engine.time + seconds;
            while (Engine.time + 1e-6 < end)
                Frame();
        }

        // Sent, as in Unity, to the scripts of active objects.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (mb.awoken && mb.gameObject.activeInHierarchy)
                    Engine.Message(mb, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (mb.awoken && mb.gameObject.activeInHierarchy)
                    Engine.Message(mb, "OnApplicationPause", paused);
            }
        }

        // Held for the next frame.
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static bool Tap(GameObject go)
        {
            Button button = (Button)go.components.Find(c => c is Button);
            if (!go.activeInHierarchy || button == null || !button.interactable)
                return false;
            button.onClick.Invoke();
            return true;
        }

        public static void PointerDown(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is IPointerDownHandler h)
                    Engine.Guard(() => h.OnPointerDown(new PointerEventData()));
            }
        }

        public static void PointerUp(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is IPointerUpHandler h)
                    Engine.Guard(() => h.OnPointerUp(new PointerEventData()));
            }
        }

        // Path from a root: the first part names a root, "#n" is child n. Makes nothing; null when missing.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            Transform t = Engine.roots.Find(go => go.name == parts[0])?.transform;
            for (int i = 1; t != null && i < parts.Length; i++)
            {
                if (parts[i].StartsWith("#"))
                {
                    int n = int.Parse(parts[i].Substring(1));
                    t = n < t.childCount ? t.GetChild(n) : null;
                }
                else
                    t = t.children.Find(c => c.name == parts[i]);
            }
            return t?.gameObject;
        }

        internal static void Write(string line, bool error)
        {
            Log.Add(line);
            if (error)
                Errors.Add(line);
            OnLog?.Invoke(line);
        }
    }
}
