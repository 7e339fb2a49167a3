// Stand-in for the part of the Unity player that runs a game: the scenes and assets that the host
// registers in place of the editor's, and the player loop, one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Every frame moves time on by this step, in seconds.
        public const double FrameTime = 0.05;

        public static string PrefsPath { get; private set; }
        public static string SceneName { get; private set; }
        // True while a scene that was asked for is not built yet.
        public static bool Loading => pendingScene != null;
        public static IEnumerable<GameObject> SceneObjects => scene ?? Enumerable.Empty<GameObject>();

        internal static string pendingScene;
        // The loaded scene's objects; null before the first load, so that what the host makes
        // before it (prefabs) stays an asset.
        internal static List<GameObject> scene;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static long frame;
        static double time;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public long frame;
            public double time;
        }

        // Starts the player afresh, its PlayerPrefs file at prefsPath, else at the PLAYERPREFS_FILE
        // setting, else PlayerPrefs.txt in the working folder.
        public static void Reset(string prefsPath = null)
        {
            UnloadScene();
            scene = null;
            pendingScene = null;
            SceneName = null;
            builders.Clear();
            Resources.assets.Clear();
            Object.all.Clear();
            PrefsPath = prefsPath ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
            PlayerPrefs.Reload();
        }

        public static void AddScene(string sceneName, Action build) => builders[sceneName] = build;

        public static void AddAsset(string path, Object asset) => Resources.assets[path] = asset;

        // Objects of the loaded scene whose name, or path from their root, is nameOrPath or ends
        // with "/" and nameOrPath.
        public static IEnumerable<GameObject> Named(string nameOrPath) =>
            SceneObjects.Where(go => ("/" + PathOf(go)).EndsWith("/" + nameOrPath, StringComparison.Ordinal));

        public static string PathOf(GameObject go) =>
            go.transform.parent ? PathOf(go.transform.parent.gameObject) + "/" + go.name : go.name;

        // One frame: a scene that was asked for is built, then new scripts get Awake, then Start,
        // enabled ones Update, and coroutines that are due run on.
        public static void Frame()
        {
            frame++;
            time += FrameTime;
            if (pendingScene != null)
            {
                UnloadScene();
                scene = new List<GameObject>();
                SceneName = pendingScene;
                pendingScene = null;
                builders[SceneName]();
            }
            var behaviours = scene.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => b && !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in behaviours.Where(b => b && b.awoken && !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b && b.started && b.isActiveAndEnabled)) Send(b, "Update");
            foreach (var routine in routines.Where(r => r.frame <= frame && r.time <= time + 1e-6).ToList()) Step(routine);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps) => Step(new Routine { owner = owner, steps = steps });

        // Coroutines of destroyed objects stop.
        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.owner || !routine.steps.MoveNext()) return;
            routine.frame = frame + 1;
            routine.time = routine.steps.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        static void UnloadScene()
        {
            foreach (var go in SceneObjects.ToList()) if (go) Object.DestroyImmediate(go);
            routines.Clear();
        }

        static void Send(MonoBehaviour behaviour, string message) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
