// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), written from the game's
// scripts: only the members they call, plus the few that the host needs (marked "host"). A plain
// frame loop runs the scripts; there is no rendering, no physics world, no audio and no networking.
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
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
        }

        public static void Destroy(Object obj)
        {
            Host.doomed.Add(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject from = original as GameObject;
            GameObject clone = new GameObject(from.name + "(Clone)");
            clone.tag = from.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Components are copied field by field, so a list or other reference field is shared
            // by the original and the clone. Unity instead copies serialized fields into the
            // clone. The clone is also always active, where Unity keeps the original's active
            // state.
            foreach (Component c in from.components.Skip(1))
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Component c in clone.components)
            {
                Host.Call(c, "Awake");
            }
            return clone as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool inScene;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene)
            {
                Host.objects.Add(this);
            }
            AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (inScene)
            {
                Host.Call(c, "Awake");
            }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; OnEnable and OnDisable are not called, unlike Unity.
            activeSelf = value;
        }

        public void SendMessage(string methodName, object value)
        {
            // A method name that no component defines is skipped silently, whereas Unity by
            // default logs an error when a message has no receiver.
            foreach (Component c in components.ToList())
            {
                Host.Call(c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeSelf && !o.destroyed);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.Call(this, methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Host.Resume(new Host.Routine { owner = this, steps = routine });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class WaitForSeconds
    {
        internal float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    /// <summary>host: the frame loop, the scenes, prefabs and a quit.</summary>
    public static class Host
    {
        public static Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static bool Quit;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        internal static int sceneToLoad = -1;
        internal static int frames;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public Func<bool> ready;
        }

        /// <summary>An object outside the scene, as a prefab asset is: it does not run, its clones do.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static void Frame()
        {
            frames++;
            List<Component> components = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            List<MonoBehaviour> live = components.OfType<MonoBehaviour>().Where(c => c.enabled).ToList();
            foreach (MonoBehaviour c in live.Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (MonoBehaviour c in live)
            {
                Call(c, "FixedUpdate");
            }
            foreach (Rigidbody2D rb in components.OfType<Rigidbody2D>())
            {
                // Velocity is applied to position, but gravityScale, mass, collisions and rotation
                // from torque are not, unlike Unity's physics. A body keeps its velocity until a
                // script changes it.
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * Time.deltaTime);
            }
            foreach (MonoBehaviour c in live)
            {
                Call(c, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner && r.ready())
                {
                    routines.Remove(r);
                    Resume(r);
                }
            }
            foreach (Object o in doomed)
            {
                o.destroyed = true;
                objects.Remove(o as GameObject);
            }
            doomed.Clear();
            routines.RemoveAll(r => !r.owner);
            Input.lastKeys = new HashSet<KeyCode>(Input.keys);
            Input.lastMouse = Input.mouse;
            if (sceneToLoad >= 0)
            {
                objects.ForEach(o => o.destroyed = true);
                objects.Clear();
                routines.Clear();
                SceneManagement.SceneManager.active = sceneToLoad;
                sceneToLoad = -1;
                Scenes[SceneManagement.SceneManager.active]();
            }
        }

        internal static void Resume(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                return;
            }
            object wait = r.steps.Current;
            if (wait is WaitForSeconds seconds)
            {
                r.ready = () => Time.time >= seconds.until;
            }
            else if (wait is WaitUntil until)
            {
                r.ready = until.predicate;
            }
            else
            {
                int next = frames + 1;
                r.ready = () => frames >= next;
            }
            routines.Add(r);
        }

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's method by name, private too, as the engine does; none, no call.</summary>
        internal static object Call(Component c, string name, params object[] args)
        {
            if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
            {
                m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(c.GetType(), name)] = m;
            }
            return m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // A fixed 1/60 s per frame, whereas Unity measures the real time between frames.
            get { return 1f / 60; }
        }

        public static float time
        {
            get { return Host.frames / 60f; }
        }
    }

    public enum KeyCode { Space, A, D, R, S, UpArrow, DownArrow, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // host: what is held this frame; down and up come from the frame before.
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouse;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static bool lastMouse;

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !lastKeys.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(Enum.Parse<KeyCode>(name, true));
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouse;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetMouseButton(button) && !lastMouse;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouse && lastMouse;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool freezeRotation;
        public float torque;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // Force mode is not divided by mass as in Unity, so the two agree only for a mass of
            // 1.
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.deltaTime);
        }

        public void AddTorque(float value)
        {
            torque += value;
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>host: a contact that the host reports, with what the object touched.</summary>
    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
        public string sortingLayerName = "Default";
    }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>host: a blank clip of that length.</summary>
        public AudioClip(float length)
        {
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        float until;

        public bool isPlaying
        {
            get { return Time.time < until; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            until = Math.Max(until, Time.time + clip.length);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        const float aspect = 16f / 9;

        public static Camera main
        {
            get { return Host.objects.Where(o => o.tag == "MainCamera" && o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c); }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            return transform.position + new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost when the program ends, unlike Unity, which saves
        /// them between runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.GetValueOrDefault(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate;

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer, whatever machine runs it, where Unity reports the actual
            // platform.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            Host.Quit = true;
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;

        public static float dpi
        {
            // A fixed 96, where Unity reports the device's screen density.
            get { return 96; }
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }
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

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity = new Quaternion { w = 1 };
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero = new Vector2(0, 0);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && this == v; }
        public override int GetHashCode() { return (x, y).GetHashCode(); }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        /// <summary>A step of at most maxDelta from current toward target, never past it.</summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDelta)
        {
            float d = Distance(current, target);
            return d <= maxDelta ? target : current + (target - current) * (maxDelta / d);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

        /// <summary>
        /// Eases current toward target as a critically damped spring that reaches it in about
        /// smoothTime seconds; velocity carries over from frame to frame.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            float omega = 2 / Math.Max(0.0001f, smoothTime);
            float x = omega * Time.deltaTime;
            float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
            Vector3 change = current - target;
            Vector3 temp = (velocity + change * omega) * Time.deltaTime;
            velocity = (velocity - temp * omega) * decay;
            // Unity's SmoothDamp also stops exactly at the target when a step would carry past it.
            // This one has no such check, so it can overshoot slightly.
            return target + (change + temp) * decay;
        }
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
        internal static int active;

        /// <summary>At the end of the frame the loaded scene goes and the host's builder for index runs.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.sceneToLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
    }
}
