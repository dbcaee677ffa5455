// A plain stand-in for the Unity engine, which is not rebuilt here: just the UnityEngine members that
// the scripts in src/ call, plus the frame step, input and scene loading that the engine does for them.
// It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Object
    {
        internal bool destroyed;

        // False for null or destroyed objects, as `if (obj)` is in the engine.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            SceneManager.objects.Add(copy);
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            SceneManager.objects.Remove(obj);
        }
    }

    // A game object; one made by the start belongs to no scene (a prefab) until a scene builder returns it.
    public class GameObject : Object
    {
        public string name;
        public Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => SceneManager.objects.Find(o => o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public enum KeyCode { Space, RightArrow, LeftArrow }

    // Input as the start sets it: the keys held, and a left click that is down in one frame only.
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool click;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;

        public static float GetAxis(string axis) =>
            axis == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static int targetFrameRate = 60;
    }

    public static class Time
    {
        public static float deltaTime => 1.0f / Application.targetFrameRate;
    }

    // The engine's frame step: Start once before a behaviour's first Update, then Update, for each live
    // behaviour of the active scene; then the click is released and a requested scene is loaded.
    public static class Engine
    {
        public static void Frame()
        {
            foreach (var obj in SceneManager.objects.ToList())
            {
                foreach (var behaviour in obj.components.OfType<MonoBehaviour>())
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                    behaviour.Call("Update");
                }
            }
            Input.click = false;
            SceneManager.LoadRequested();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The start's builders: each makes a scene and returns its objects.
        public static readonly Dictionary<string, Func<GameObject[]>> builders = new Dictionary<string, Func<GameObject[]>>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string activeScene;
        static string requested;

        public static void LoadScene(string name) => requested = name;

        internal static void LoadRequested()
        {
            if (requested == null) return;
            objects.Clear();
            objects.AddRange(builders[requested]());
            activeScene = requested;
            requested = null;
        }
    }
}
