// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only the members that
// the game's scripts, the example host and the tests call. It renders nothing and plays no sound;
// objects, components, Resources, PlayerPrefs and scene loading work as the scripts rely on them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Every object alive, assets included, for Resources.FindObjectsOfTypeAll.
        internal static readonly List<Object> all = new List<Object>();
        internal bool destroyed;

        public string name { get; set; }

        public Object()
        {
            all.Add(this);
        }

        // As in Unity, a destroyed object tests false.
        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static T Instantiate<T>(T original) where T : Object => (T)original.CloneObject();

        public static void DestroyImmediate(Object obj) => obj.Destroy();

        internal virtual Object CloneObject()
        {
            // MemberwiseClone copies every field, private and non-serialized ones included,
            // whereas Unity's Instantiate copies only serialized data.
            var copy = (Object)MemberwiseClone();
            all.Add(copy);
            return copy;
        }

        internal virtual void Destroy()
        {
            destroyed = true;
            all.Remove(this);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform. A new GameObject in Unity gets a plain
            // Transform, and a RectTransform only replaces it for UI.
            transform = AddComponent<RectTransform>();
            Engine.scene?.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag. Unity also calls OnEnable or OnDisable on the object's scripts,
        /// and no such calls happen here.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Components of active objects only, this one first, then its children depth first.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy) Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeSelf) return;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(found);
        }

        // An active object of the loaded scene by name or path.
        public static GameObject Find(string name) => Engine.Named(name).FirstOrDefault(go => go.activeInHierarchy);

        internal override Object CloneObject()
        {
            var clones = new Dictionary<Object, Object>();
            var copy = CloneTree(null, clones);
            copy.name = name + "(Clone)";
            foreach (var component in clones.Values.OfType<Component>().Where(c => c is not Transform)) Remap(component, clones);
            return copy;
        }

        GameObject CloneTree(Transform parent, Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            var rect = (RectTransform)copy.transform;
            rect.anchoredPosition = ((RectTransform)transform).anchoredPosition;
            rect.sizeDelta = ((RectTransform)transform).sizeDelta;
            clones[this] = copy;
            clones[transform] = copy.transform;
            foreach (var component in components.Where(c => c is not Transform))
            {
                var clone = (Component)component.CloneObject();
                clone.gameObject = copy;
                copy.components.Add(clone);
                clones[component] = clone;
            }
            foreach (var child in transform.children) child.gameObject.CloneTree(copy.transform, clones);
            return copy;
        }

        // Points references into the original hierarchy at their clones, as Unity does; lists and
        // arrays are copied, and events start with no listeners.
        static void Remap(Component component, Dictionary<Object, Object> clones)
        {
            object Map(object value) => value is Object obj && clones.TryGetValue(obj, out var clone) ? clone : value;
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    if (value is Events.UnityEventBase)
                    {
                        value = Activator.CreateInstance(value.GetType());
                    }
                    else if (value is System.Collections.IList list)
                    {
                        var copy = list is Array array ? (System.Collections.IList)array.Clone() : (System.Collections.IList)Activator.CreateInstance(list.GetType(), list);
                        for (int i = 0; i < copy.Count; i++) copy[i] = Map(copy[i]);
                        value = copy;
                    }
                    field.SetValue(component, Map(value));
                }
            }
        }

        internal override void Destroy()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.Destroy();
            foreach (var component in components.ToList()) component.Destroy();
            transform.parent = null;
            Engine.scene?.Remove(this);
            base.Destroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Destroy()
        {
            gameObject.components.Remove(this);
            base.Destroy();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // A child by a path of names; inactive children are found too.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (var part in path.Split('/')) found = found?.children.Find(child => child.gameObject.name == part);
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public sealed class Canvas : Behaviour
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Runs the named method, with its one argument if it takes one, as a coroutine: its first
        // step at once, the rest in the frames to come.
        public void StartCoroutine(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            // Unity refuses to start a coroutine on an inactive object and logs an error, and its
            // StartCoroutine returns a Coroutine. This one checks nothing and returns nothing.
            Engine.StartRoutine(this, (System.Collections.IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null));
        }

        internal override Object CloneObject()
        {
            var copy = (MonoBehaviour)base.CloneObject();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // null for a path that the host did not register, as Unity gives for a missing asset.
        public static Object Load(string path) => assets.GetValueOrDefault(path);

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.all.OfType<T>().ToArray();
    }

    // Kept as key=value lines in the file at Engine.PrefsPath, so that a later run continues the save.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(Engine.PrefsPath)
            ? File.ReadAllLines(Engine.PrefsPath).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Only Save writes the file. Unity also writes PlayerPrefs by itself when the application
        /// quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(Engine.PrefsPath, Values.Select(pair => pair.Key + "=" + pair.Value));

        internal static void Reload() => values = null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class Application
    {
        // The app's package name, from the host's player settings.
        public static string identifier { get; set; }

        /// <summary>
        /// Prints the link instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    // The named scene is built at the start of the next frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        /// <summary>
        /// Unity's LoadSceneAsync returns an AsyncOperation for tracking progress. This one returns
        /// nothing and behaves exactly like LoadScene.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;
    }
}
