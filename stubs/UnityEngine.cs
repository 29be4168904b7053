// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.EventSystems): only the
// members that the game's scripts, the host and the tests call. There is no renderer, audio clock or
// particle simulation; what acts for a device prints what it does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null gives false here; in Unity a destroyed object also tests as false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => this.gameObject.transform;

        public T GetComponent<T>() => this.gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public Transform transform => (Transform)this.components[0];

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            this.Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                this.Add(type);
            }
        }

        private Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            component.name = this.name;
            this.components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)this.Add(typeof(T));

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool enabling = value && !this.activeSelf;
            this.activeSelf = value;
            if (enabling)
            {
                // Only this object gets OnEnable, not its children, and SetActive(false) sends no
                // OnDisable; Unity does both.
                this.SendMessage("OnEnable");
            }
        }

        // Calls the method on each behaviour that has it, as the engine does for its messages.
        public void SendMessage(string methodName, object value = null)
        {
            // A method no behaviour has is skipped silently, while Unity's SendMessage logs an
            // error by default when nothing receives it.
            foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public int childCount => this.children.Count;

        // The local up axis, turned by localEulerAngles in the engine's order (z, then x, then y).
        public Vector3 up
        {
            get
            {
                float toRadians = MathF.PI / 180f;
                System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitY, System.Numerics.Quaternion.CreateFromYawPitchRoll(
                    this.localEulerAngles.y * toRadians, this.localEulerAngles.x * toRadians, this.localEulerAngles.z * toRadians));
                return new Vector3(v.X, v.Y, v.Z);
            }
        }

        public void SetParent(Transform newParent)
        {
            this.parent?.children.Remove(this);
            this.parent = newParent;
            // A null parent throws here, where Unity moves the transform to the root.
            newParent.children.Add(this);
        }

        public Transform GetChild(int index) => this.children[index];

        /// <summary>
        /// Matches a direct child's name only; Unity's Find also takes a path such as "a/b".
        /// </summary>
        public Transform Find(string childName) => this.children.Find(c => c.name == childName);

        public IEnumerator GetEnumerator() => this.children.ToList().GetEnumerator();

        // Adds the angle about each of the axis' components: exact for a turn about one principal axis.
        public void Rotate(Vector3 axis, float angle)
        {
            this.localEulerAngles = this.localEulerAngles + axis * angle;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        /// <summary>
        /// The width here is sizeDelta.x alone; in Unity that holds only when the anchors coincide,
        /// otherwise the parent's size adds in.
        /// </summary>
        public Rect rect => new Rect(this.sizeDelta.x);
    }

    public record struct Rect(float width);

    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Set by the host's clock.
    public static class Time
    {
        public static float deltaTime;
        public static float realtimeSinceStartup;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
    }

    public class Texture : Object
    {
    }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public bool isPlaying;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound {clip.name} pitch {this.pitch}");
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        public int particleCount;

        public bool IsAlive() => this.particleCount > 0;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T>(T arg);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => this.listeners.Add(call);

        public void RemoveAllListeners() => this.listeners.Clear();

        public void Invoke() => this.listeners.ToList().ForEach(call => call());
    }

    public class UnityEvent<T>
    {
        private readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();

        public void AddListener(UnityAction<T> call) => this.listeners.Add(call);

        public void RemoveAllListeners() => this.listeners.Clear();

        public void Invoke(T arg) => this.listeners.ToList().ForEach(call => call(arg));
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected) => this.currentSelectedGameObject = selected;
    }
}
