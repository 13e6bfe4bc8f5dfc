// Stand-in for the Unity engine: the frame loop that the host drives, its clock, keys, scenes and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What Unity's player does between frames, driven by the host: build settings, held keys, frames.</summary>
    public static class Engine
    {
        /// <summary>The build settings: the builder of each scene, by build index.</summary>
        public static readonly List<Action> scenes = new List<Action>();
        /// <summary>The keys held down, as a keyboard would report them.</summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int sceneIndex, sceneToLoad = -1;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> waiting = new List<(MonoBehaviour, IEnumerator, double)>();
        static double now;

        /// <summary>Takes an object out of the scene, as a prefab asset stands outside it.</summary>
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            return original;
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeSelf);

        /// <summary>Runs frames of Time.deltaTime: Start for new behaviours, FixedUpdate, Update, then due coroutines; a scene load ends the frame.</summary>
        public static void Run(int frames)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                foreach (var behaviour in Behaviours().Where(b => !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                foreach (var message in new[] { "FixedUpdate", "Update" })
                    foreach (var behaviour in Behaviours().Where(b => b.started && Live(b)))
                        Send(behaviour, message);
                var due = waiting.Where(w => w.due <= now + 1e-6).ToList();
                waiting.RemoveAll(due.Contains);
                foreach (var (owner, routine, _) in due.Where(w => Live(w.owner)))
                    Resume(owner, routine);
                now += Time.deltaTime;
                if (sceneToLoad >= 0)
                    Load();
            }
        }

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        static bool Live(MonoBehaviour behaviour) => behaviour.gameObject.activeSelf && objects.Contains(behaviour.gameObject);

        static void Load()
        {
            objects.Clear();
            waiting.Clear();
            sceneIndex = sceneToLoad;
            sceneToLoad = -1;
            scenes[sceneIndex]();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Stop(IEnumerator routine) => waiting.RemoveAll(w => w.routine == routine);

        internal static void Send(MonoBehaviour behaviour, string methodName, params object[] args) =>
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { A, D, S, W }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.sceneIndex };
    }
}
