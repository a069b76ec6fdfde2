// Stand-in for the Unity engine, not the engine: a plain replacement with only the members that the
// project's scripts and the host in example/ call, and the life cycle they rely on (Awake, Start,
// Update, Invoke and coroutines in scaled time, Destroy at the end of the frame, scene loads).
// No rendering, physics, input or sound. Host.Frame is the host's one entry: it runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        public static void Destroy(Object obj) => Host.destroying.Add(obj);

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject go in GameObject.scene.Where(go => go.activeInHierarchy))
                foreach (T found in go.components.OfType<T>())
                    if (found is not Behaviour behaviour || behaviour.enabled) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            // Only Awake runs here, once per script, when the object becomes active in the
            // hierarchy. Unity would also call OnEnable on each activation and OnDisable on
            // deactivation.
            if (activeInHierarchy) Host.Awake(this);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { owner = this };
            components.Add(component);
            return component;
        }

        // Calls the method on every script of an active object, private ones included, as the
        // physics engine does with OnTriggerEnter/Stay/Exit and OnCollisionEnter.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            // A method that no script defines is skipped silently here. Unity's SendMessage, with
            // its default RequireReceiver option, logs an error when nothing receives the message.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Host.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => destroyed ? throw new MissingReferenceException("The " + GetType().Name + " has been destroyed.") : owner;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        public bool IsInvoking(string methodName) => Host.invokes.Exists(i => i.script == this && i.method == methodName);

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Step((this, routine, 0));

        public void StopAllCoroutines() => Host.coroutines.RemoveAll(c => c.script == this);

        public static void print(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    // A plain value that holds the rotation as Euler angles.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>
        /// position is a plain field here: moving a parent does not move its children. In Unity,
        /// position is in world space and children follow their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;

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

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
    }

    public class Camera : Behaviour { }
    public class Sprite : Object { }
    public class AnimationClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying;
        public bool Play() => isPlaying = clip;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 force;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            // The contact position is ignored and the force is only summed into a field. Unity
            // would apply it in the physics step and also add turning from the offset.
            if (!isKinematic) this.force = new Vector3(this.force.x + force.x, this.force.y + force.y, this.force.z + force.z);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
        public static void Quit() => Console.WriteLine("Application.Quit");
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process, whereas Unity saves PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    // What the Unity player does between the scripts: builds scenes and runs frames.
    public static class Host
    {
        // The host's scene code: builds the named scene as its scene file would hold it.
        public static Action<string> BuildScene;
        internal static string sceneToLoad, activeScene;
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour script, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        static IEnumerable<MonoBehaviour> Scripts() =>
            GameObject.scene.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());

        internal static void Call(MonoBehaviour script, string methodName, object value = null)
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
            method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Awake for the object and its active children, once each.
        internal static void Awake(GameObject go)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (script.awoken || !go.activeInHierarchy) continue;
                script.awoken = true;
                Call(script, "Awake");
            }
            for (int i = 0; i < go.transform.childCount; i++)
                if (go.transform.GetChild(i).gameObject.activeSelf) Awake(go.transform.GetChild(i).gameObject);
        }

        internal static void Step((MonoBehaviour script, IEnumerator routine, float due) coroutine)
        {
            coroutines.Remove(coroutine);
            if (coroutine.routine.MoveNext())
                coroutines.Add((coroutine.script, coroutine.routine, Time.time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void AwakeActive()
        {
            foreach (GameObject go in GameObject.scene.Where(go => go.activeInHierarchy).ToList()) Awake(go);
        }

        static bool Runs(MonoBehaviour script) => script.enabled && script.owner.activeInHierarchy;

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            AwakeActive();
            foreach (MonoBehaviour script in Scripts().Where(s => s.awoken && !s.started).ToList())
            {
                if (!Runs(script)) continue;
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts().Where(s => s.started).ToList())
                if (Runs(script)) Call(script, "Update");
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invoke);
                Call(invoke.script, invoke.method);
            }
            foreach (var coroutine in coroutines.Where(c => c.due <= Time.time).ToList())
                if (coroutines.Contains(coroutine)) Step(coroutine);
            foreach (Object obj in destroying.ToList()) Remove(obj);
            destroying.Clear();
            if (sceneToLoad == null) return;
            foreach (GameObject go in GameObject.scene.ToList()) Remove(go);
            activeScene = sceneToLoad;
            sceneToLoad = null;
            BuildScene(activeScene);
            AwakeActive();
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.destroyed) return;
                go.destroyed = true;
                go.transform.parent = null;
                GameObject.scene.Remove(go);
                foreach (Component component in go.components.ToList()) Remove(component);
                while (go.transform.childCount > 0) Remove(go.transform.GetChild(0).gameObject);
            }
            else if (obj is Component component && !component.destroyed)
            {
                component.destroyed = true;
                if (component is MonoBehaviour script)
                {
                    invokes.RemoveAll(i => i.script == script);
                    coroutines.RemoveAll(c => c.script == script);
                    if (script.awoken) Call(script, "OnDestroy");
                }
                if (component is not Transform) component.owner.components.Remove(component);
            }
        }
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
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Image image => GetComponent<Image>();
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;
        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0, maxValue);
        }
    }
}
