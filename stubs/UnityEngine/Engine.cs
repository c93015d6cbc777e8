// Stand-in for the Unity engine: the frame loop, input and level loading, with no scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static float time;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        // One frame of 0.02 s: Start where not yet run, FixedUpdate, Update, due coroutines, LateUpdate.
        public static void Frame()
        {
            time += 0.02f;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Invoke("Start", null);
            }
            // FixedUpdate runs exactly once per frame in this stub, unlike Unity, where it may run
            // zero or several times per frame.
            Call("FixedUpdate");
            Call("Update");
            foreach (var entry in waiting.Where(w => w.due <= time + 0.0001f).ToList())
            {
                waiting.Remove(entry);
                if (entry.owner) Resume(entry.owner, entry.routine);
            }
            Call("LateUpdate");
            Input.keysDown.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return GameObject.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().Where(b => b && b.enabled);
        }

        static void Call(string methodName)
        {
            foreach (var behaviour in Behaviours())
            {
                behaviour.Invoke(methodName, null);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        // An empty scene and no input, requests or drawings, for a fresh start.
        public static void Reset()
        {
            Application.Unload();
            waiting.Clear();
            Input.keysDown.Clear();
            Input.axes["Horizontal"] = Input.axes["Vertical"] = 0;
            Application.requests.Clear();
            Application.loadedLevel = 0;
            Gizmos.drawn.Clear();
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode { Escape, R, Space, F }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float> { ["Horizontal"] = 0, ["Vertical"] = 0 };

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out var value))
            {
                throw new ArgumentException("No input axis named " + axisName);
            }
            return value;
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static readonly List<string> requests = new List<string>();

        public static void LoadLevel(int index)
        {
            // This stub records the request and destroys every object without loading any scene,
            // unlike Unity, which loads the level's scene.
            requests.Add("LoadLevel " + index);
            loadedLevel = index;
            Unload();
        }

        public static void LoadLevel(string name)
        {
            requests.Add("LoadLevel " + name);
            Unload();
        }

        public static void LoadLevelAdditive(int index) => requests.Add("LoadLevelAdditive " + index);

        /// <summary>
        /// This stub only records the call; unlike Unity, nothing quits.
        /// </summary>
        public static void Quit() => requests.Add("Quit");

        internal static void Unload()
        {
            foreach (var gameObject in GameObject.scene.ToList())
            {
                gameObject.Remove();
            }
        }
    }
}
