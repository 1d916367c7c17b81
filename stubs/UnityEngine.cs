// Stand-in for the Unity engine, which can't run here: only what src/ and example/ use. It renders
// nothing, has no gravity or collision detection, and moves a rigidbody only by its velocity. The host
// builds the scene, runs each frame with Engine.Frame and hands on input and hits.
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
        internal static List<GameObject> scene = new List<GameObject>();

        public static T FindObjectOfType<T>() where T : Object
        {
            // Also returns components of inactive objects, unlike Unity, whose FindObjectOfType
            // skips them.
            return scene.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeInHierarchy = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake", null);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            // Without a receiving method nothing happens; Unity's SendMessage reports an error by
            // default.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return a + b * -1;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    /// <summary>
    /// Mass 1; a force acts over one physics step of 0.02 s.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity = velocity + force * 0.02f;
            }
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, whereas Unity clears it once the clip has finished.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize;
        public int pixelWidth, pixelHeight;

        public static Camera main
        {
            get { return Object.scene.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var offset = position - new Vector3(pixelWidth / 2f, pixelHeight / 2f, position.z);
            return new Ray(transform.position + offset * (2 * orthographicSize / pixelHeight), new Vector3(0, 0, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public static class Input
    {
        private static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return up.Contains(buttonName);
        }

        /// <summary>
        /// The host: the player pressed or released a button at a screen point.
        /// </summary>
        public static void SetButton(string buttonName, bool pressed, Vector3 position)
        {
            mousePosition = position;
            (pressed ? down : up).Add(buttonName);
        }

        internal static void Clear()
        {
            down.Clear();
            up.Clear();
        }
    }

    public class Collision
    {
    }

    public class Collider : Component
    {
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// A fixed 1/60 s of game time per frame, scaled by timeScale; Unity measures the real time
        /// each frame took.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60; } }
    }

    /// <summary>
    /// Kept in a text file in the user's application data folder, so the next launch reads them back.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BallGame", "PlayerPrefs.txt");
        private static Dictionary<string, string> values = File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return (int)Get(key);
        }

        public static float GetFloat(string key)
        {
            return (float)Get(key);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static double Get(string key)
        {
            values.TryGetValue(key, out var text);
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
            return value;
        }

        private static void Set(string key, IFormattable value)
        {
            values[key] = value.ToString(null, CultureInfo.InvariantCulture);
            // Each Set writes the whole file at once, whereas Unity writes PlayerPrefs on quit or
            // on PlayerPrefs.Save.
            Save();
        }

        private static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The engine's loop: one call runs one frame on the active objects.
    /// </summary>
    public static class Engine
    {
        public static void Frame()
        {
            var active = Object.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            var behaviours = active.OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start", null);
            }
            behaviours.ForEach(b => b.Call("Update", null));
            behaviours.ForEach(b => b.Call("LateUpdate", null));
            // Bodies move once per frame after LateUpdate, and FixedUpdate is never called; Unity
            // steps physics in fixed steps ahead of Update.
            foreach (var body in active.OfType<Rigidbody>().Where(r => !r.isKinematic))
            {
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            Input.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        /// <summary>
        /// A plain field: setting it neither clamps it to a range nor fires onValueChanged as
        /// Unity's Slider does.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static Scene active;

        /// <summary>
        /// The host: the builder that makes the scene of that name.
        /// </summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static void LoadScene(string sceneName)
        {
            // The swap happens inside the call, while Unity finishes a LoadScene in the next
            // frame.
            Object.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnDestroy", null));
            Object.scene.Clear();
            active.name = sceneName;
            builders[sceneName]();
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
