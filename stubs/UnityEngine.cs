// Stand-in for the Unity engine: only the members the scripts, the example and the tests call.
// The engine itself is not rebuilt; Application.RunFrame plays its frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute { }

    public class Object
    {
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.live.SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        // Awake runs once the object is active: at once on an active object, else on activation,
        // so an inactive object's fields can be set first, as a scene's are.
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                foreach (Component component in components.Where(c => !c.awake).ToList())
                    component.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) component.Wake();
            return component;
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in gameObject.components.ToList())
                received |= component.Call(methodName);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void Wake()
        {
            awake = true;
            Call("Awake");
        }

        // Like the engine, logs what a script throws and goes on.
        internal bool Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            try { method?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return method != null;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public int childCount { get { return children.Count; } }

        // Only ever called on a new object, which has no parent yet.
        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }

        public Transform FindChild(string childName)
        {
            return children.FirstOrDefault(child => child.gameObject.name == childName);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 one = new Vector3 { x = 1, y = 1, z = 1 };

        public static Vector3 operator *(Vector3 v, float f)
        {
            return new Vector3 { x = v.x * f, y = v.y * f, z = v.z * f };
        }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static void SetInt(string key, int value) { prefs[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value) { prefs[key] = value; }

        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Application
    {
        private static int levelToLoad = -1;
        public static int loadedLevel { get; private set; }

        public static void LoadLevel(int index) { levelToLoad = index; }

        // Beyond the engine's own members: runs one frame of the given length: Start once, then
        // Update, on the components of active objects. A level asked for during the frame loads
        // at its end: every live object is destroyed, and whoever runs the frames builds the new
        // level's objects.
        public static void RunFrame(float frameLength)
        {
            Time.deltaTime = frameLength;
            foreach (Component component in LiveComponents().Where(c => c.gameObject.activeSelf && !c.started))
            {
                component.started = true;
                component.Call("Start");
            }
            foreach (Component component in LiveComponents().Where(c => c.gameObject.activeSelf))
                component.Call("Update");
            if (levelToLoad < 0) return;
            foreach (Component component in LiveComponents().Where(c => c.awake))
                component.Call("OnDestroy");
            GameObject.live.Clear();
            loadedLevel = levelToLoad;
            levelToLoad = -1;
        }

        private static List<Component> LiveComponents()
        {
            return GameObject.live.SelectMany(g => g.components).ToList();
        }
    }
}
