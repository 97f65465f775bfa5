// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call, and
// the host's loop (Engine): fixed-step frames that run Starts, Updates, Invokes, Destroys and the
// visibility rule, printing one line for each change a player would see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy((GameObject)original, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            Console.WriteLine("placed " + copy.name + " at " + position);
            Engine.Enable(copy, "OnEnable");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>
        /// Accepts only GameObjects, because the cast throws for anything else; Unity's Destroy
        /// also removes components and assets.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.destroys.Add((Time.time + t, (GameObject)obj));
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool inScene = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);
        public Renderer renderer => GetComponent<Renderer>();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            Engine.Enable(this, "OnDisable");
            activeSelf = value;
            Engine.Enable(this, "OnEnable");
            if (!Engine.loading)
                Console.WriteLine((value ? "shown " : "hidden ") + name);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Includes components on inactive children; Unity's GetComponentsInChildren&lt;T&gt;()
        /// leaves inactive objects out unless asked to include them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A method name that no behaviour has is skipped silently here; Unity's SendMessage by
        /// default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, methodName);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A field here, so its parts can be set in place; in Unity position is a property, and
        /// assigning to position.z does not compile. A child's position also does not follow its
        /// parent here, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(i => i.behaviour == this);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        internal bool visible;
        Material ownMaterial;

        public Material material
        {
            get
            {
                if (ownMaterial == null || ownMaterial.owner != this)
                    ownMaterial = new Material { owner = this, mainTexture = ownMaterial?.mainTexture };
                return ownMaterial;
            }
        }
    }

    public class Material
    {
        internal Renderer owner;
        public Texture mainTexture;
    }

    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }

    public class TextMesh : Component
    {
        /// <summary>
        /// This property can only be set here, and setting it prints a line; Unity's TextMesh.text
        /// can also be read.
        /// </summary>
        public string text
        {
            set { Console.WriteLine(name + " text: " + value); }
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/64 second here, so wait 1 runs 64 frames; Unity's deltaTime varies with each
        /// frame's real length.
        /// </summary>
        public const float deltaTime = 1f / 64;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        /// <summary>
        /// Rewrites a text file on every call; Unity keeps values in memory until Save or quit and
        /// stores them in a way that depends on the platform.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour behaviour;
            public string method;
            public float due, rate;
        }

        internal static bool loading;
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<(float due, GameObject target)> destroys = new List<(float, GameObject)>();

        static List<GameObject> Roots() => GameObject.all.Where(g => g.transform.parent == null).ToList();

        public static void Load(Action build)
        {
            Roots().ForEach(g => Enable(g, "OnDisable"));
            GameObject.all.Clear();
            invokes.Clear();
            destroys.Clear();
            Time.time = 0;
            loading = true;
            build();
            loading = false;
            Roots().ForEach(g => Enable(g, "OnEnable"));
        }

        internal static void Enable(GameObject target, string message)
        {
            if (loading || !target.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, message);
            foreach (Transform child in target.transform.children.ToList())
                Enable(child.gameObject, message);
        }

        internal static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static List<MonoBehaviour> Live() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
                Frame();
        }

        public static void Frame(KeyCode? key = null, GameObject tapped = null)
        {
            Input.down = key;
            foreach (MonoBehaviour behaviour in Live())
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            tapped?.SendMessage("OnMouseDown");
            tapped?.SendMessage("OnMouseUp");
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");
            Input.down = null;
            foreach (Invocation invocation in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invocation.due += invocation.rate;
                if (invokes.Contains(invocation))
                    Send(invocation.behaviour, invocation.method);
            }
            foreach ((float due, GameObject target) destroy in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                Enable(destroy.target, "OnDisable");
                destroy.target.transform.parent = null;
                destroy.target.inScene = false;
                foreach (Transform t in destroy.target.GetComponentsInChildren<Transform>())
                    GameObject.all.Remove(t.gameObject);
                Console.WriteLine("destroyed " + destroy.target.name);
            }
            float cameraZ = GameObject.FindGameObjectWithTag("MainCamera").transform.position.z;
            foreach (GameObject shown in GameObject.all.Where(g => g.activeInHierarchy && g.renderer != null).ToList())
            {
                // Here an object counts as in view when its z is not behind the camera's z; Unity
                // judges visibility by each camera's view of the renderer's bounds.
                bool inView = shown.transform.position.z >= cameraZ;
                if (shown.renderer.visible && !inView)
                    shown.SendMessage("OnBecameInvisible");
                shown.renderer.visible = inView;
            }
            Time.time += Time.deltaTime;
        }
    }
}
