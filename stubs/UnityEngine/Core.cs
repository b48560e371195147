// Stand-in for the Unity engine, which cannot run here: objects, components, the scene and the frame
// loop, with only the members that the scripts in src/ call. Host plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Host.destroys.Add(obj);
        }

        /// <summary>The components of that type on active objects, in an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Host.Components().Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;
    }

    /// <summary>What a GameObject and its components share: the component look-ups and shortcuts.</summary>
    public abstract class SceneObject : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.self;
        public string tag { get => owner.tagName; set => owner.tagName = value; }
        public T GetComponent<T>() where T : Component => owner.components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => owner.components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponentInChildren<T>() where T : Component => owner.InChildren().OfType<T>().FirstOrDefault();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public GUITexture guiTexture => GetComponent<GUITexture>();
    }

    public sealed class GameObject : SceneObject
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform self;
        internal string tagName = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            owner = this;
            self = Add(new Transform());
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Deactivating stops the coroutines of the behaviours below.</summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, neither this nor Behaviour.enabled sends OnEnable or OnDisable.
            activeSelf = value;
            foreach (Host.Routine routine in Host.routines)
                routine.done |= !routine.owner.gameObject.activeInHierarchy;
        }

        /// <summary>Returns null for a second Rigidbody, as the engine does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, which sends Awake and OnEnable as soon as a behaviour is added, this
            // stub sends neither; Start is the first message, on the next Step.
            if (typeof(T) == typeof(Rigidbody) && GetComponent<Rigidbody>() != null) return null;
            return Add(new T());
        }

        internal T Add<T>(T component) where T : Component
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        /// <summary>This object's components, then its active children's, depth first.</summary>
        internal IEnumerable<Component> InChildren() =>
            components.Concat(self.children.Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.gameObject.InChildren()));

        /// <summary>
        /// Unlike Unity, a name containing a slash is compared as a plain name, not followed as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    public class Component : SceneObject
    {
        public override string name { get => owner.name; set => owner.name = value; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
        public Coroutine StartCoroutine(string methodName) => Host.Run(this, (IEnumerator)Host.Send(this, methodName));

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { }
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>
        /// Unlike Unity's SetParent, which also keeps the world scale, localScale is left
        /// unchanged, so the lossy scale follows the new parent.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
        }

        public Transform GetChild(int index) => children[index];
    }

    /// <summary>
    /// The host's side of the stand-in: the scene, and one call that runs a frame as the engine does.
    /// </summary>
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wakeAt;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>The clips that sounds started, in order.</summary>
        public static readonly List<AudioClip> sounds = new List<AudioClip>();
        /// <summary>The labels and textures that the last OnGUI pass drew.</summary>
        public static readonly List<string> drawn = new List<string>();

        /// <summary>
        /// Runs one frame: Start of new behaviours, Update, due Invokes and coroutines, physics,
        /// LateUpdate, OnGUI, then the frame's destroys.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    // Unlike Unity, a Start that returns IEnumerator is only called, not run as a
                    // coroutine, so its body never executes.
                    Send(behaviour, "Start");
                }
            Each("Update");
            foreach (var call in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed) Send(call.owner, call.method);
            }
            foreach (Routine routine in routines.ToList())
                if (!routine.done && frame > routine.frame && Time.time >= routine.wakeAt) Advance(routine);
            routines.RemoveAll(r => r.done || r.owner.destroyed);
            // Unlike Unity, which steps physics before Update, physics here runs after Update,
            // Invokes and coroutines.
            Physics.Step();
            Each("LateUpdate");
            drawn.Clear();
            // Unlike Unity, which may call OnGUI several times a frame, this calls it once.
            Each("OnGUI");
            foreach (Object obj in destroys.ToList())
            {
                // Unlike Unity, no OnDestroy is sent, and the children of a destroyed GameObject
                // are not destroyed with it; they stay listed but count as inactive.
                obj.destroyed = true;
                if (obj is Component component) component.gameObject.components.Remove(component);
                else objects.Remove((GameObject)obj);
            }
            destroys.Clear();
            Input.EndFrame();
        }

        /// <summary>Runs frames of the given length until the given seconds of real time have passed.</summary>
        public static void Run(float seconds, float frameSeconds = 1 / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frameSeconds) Step(frameSeconds);
        }

        /// <summary>Empties the scene and resets time, input, screen, application and PlayerPrefs.</summary>
        public static void Clear()
        {
            Unload();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.values.Clear();
            Screen.width = 800;
            Screen.height = 480;
            Application.platform = RuntimePlatform.WindowsEditor;
            Application.loadedLevel = 0;
            Application.quit = false;
            Application.loads.Clear();
            sounds.Clear();
            drawn.Clear();
        }

        internal static void Unload()
        {
            foreach (GameObject obj in objects) obj.destroyed = true;
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            invokes.Clear();
            Physics.touching.Clear();
            Time.timeSinceLevelLoad = 0;
        }

        internal static List<Component> Components() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.destroyed).ToList();

        static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.ToList()).OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && Runs(behaviour)) Send(behaviour, message);
        }

        /// <summary>Sends a message to every live behaviour of an active object, enabled or not.</summary>
        internal static void SendAll(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                if (!behaviour.destroyed && target.activeInHierarchy) Send(behaviour, message, argument);
        }

        internal static object Send(MonoBehaviour target, string message, params object[] arguments)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            Advance(routine);
            if (!routine.done) routines.Add(routine);
            return new Coroutine();
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routine.done = true;
                return;
            }
            routine.frame = frame;
            // Unlike Unity, yielding a nested StartCoroutine does not wait for that routine to
            // finish; it resumes on the next frame.
            routine.wakeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}
