// Stand-in for the Unity engine, which can't be had here; it is not rebuilt. It holds only the
// types and members that the game's scripts call, run the way Unity runs them (lifecycle, frames,
// coroutines, scene loads), plus what the example host needs to build scenes and drive them.
// It renders nothing: GUI.DrawTexture only records what was drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
    /// <summary>
    /// Base of scene objects. A destroyed one converts to false.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps the object (or the component's object) through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Component component = target as Component;
            GameObject go = component != null ? component.gameObject : (GameObject)target;
            go.kept = true;
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public override string ToString()
        {
            return GetType().Name;
        }
    }

    public class GameObject : Object
    {
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get;
            private set;
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// A component added while a scene is being built is awakened after the builder returns;
        /// at other times at once, if its object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (Engine.building == null)
            {
                if (active)
                {
                    Engine.Awaken(component);
                }
            }
            else
            {
                Engine.building.Add(component);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                T found = component as T;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Activating an object calls OnEnable, after Awake the first time.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value && Engine.building == null)
            {
                foreach (Component component in components.ToArray())
                {
                    if (component.awoken)
                    {
                        Engine.Send(component, "OnEnable", null);
                    }
                    else
                    {
                        Engine.Awaken(component);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the named method on every component, private ones included. Inactive objects get
        /// nothing; a message that no component takes logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!active)
            {
                return;
            }
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= Engine.Send(component, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T)
                {
                    found.Add((T)component);
                }
            }
            return found.ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.active && go.tag == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject
        {
            get;
            internal set;
        }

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

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine up to its first yield now; the engine resumes it in later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine(this, routine));
        }

        public void StartCoroutine(string methodName)
        {
            object routine;
            Engine.Send(this, methodName, null, out routine);
            StartCoroutine((IEnumerator)routine);
        }
    }

    /// <summary>
    /// The player loop that Unity runs and the host drives: scene loads, frames and coroutines.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// A coroutine and when it may go on: not before frame and not before time.
        /// </summary>
        internal class Routine
        {
            internal readonly MonoBehaviour owner;
            internal readonly IEnumerator body;
            internal int frame;
            internal double time;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
            }
        }

        /// <summary>
        /// A frame's length; physics steps of fixedSeconds run as scaled time builds up, so a
        /// frame may hold none or several.
        /// </summary>
        public static float frameSeconds = 0.02f;
        public const float fixedSeconds = 0.02f;
        internal static bool stepping;
        private static float fixedTime;

        /// <summary>
        /// Builds the scene of that name; the host registers it.
        /// </summary>
        public static Action<string> sceneBuilder;

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static List<Component> building;
        internal static string pendingLevel;
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;
        private static double time;

        /// <summary>
        /// Destroys every object not kept and restarts the physics clock, then builds the scene; its
        /// objects are awakened after the builder returns, so the fields that it set are there.
        /// </summary>
        public static void LoadScene(string name)
        {
            pendingLevel = null;
            fixedTime = 0;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.kept)
                {
                    go.destroyed = true;
                    foreach (Component component in go.components)
                    {
                        component.destroyed = true;
                    }
                    objects.Remove(go);
                }
            }
            Application.loadedLevelName = name;
            building = new List<Component>();
            List<Component> built = building;
            try
            {
                sceneBuilder(name);
            }
            finally
            {
                building = null;
            }
            foreach (Component component in built)
            {
                if (component.gameObject.activeSelf && !component.awoken)
                {
                    Awaken(component);
                }
            }
        }

        /// <summary>
        /// One frame: Start, the physics steps due (FixedUpdate and Rigidbody motion), Update,
        /// coroutines, OnGUI, then a pending level load.
        /// </summary>
        public static void RunFrame()
        {
            frame++;
            time += Time.deltaTime;
            foreach (Component component in Live())
            {
                if (!component.started && component.gameObject.activeSelf)
                {
                    component.started = true;
                    object routine;
                    Send(component, "Start", null, out routine);
                    if (routine is IEnumerator)
                    {
                        ((MonoBehaviour)component).StartCoroutine((IEnumerator)routine);
                    }
                }
            }
            fixedTime += Time.deltaTime;
            stepping = true;
            for (; fixedTime >= fixedSeconds - 1e-6f; fixedTime -= fixedSeconds)
            {
                Broadcast("FixedUpdate");
                foreach (Component component in Live())
                {
                    Rigidbody body = component as Rigidbody;
                    if (body != null)
                    {
                        body.transform.position += body.velocity * fixedSeconds;
                    }
                }
            }
            stepping = false;
            Broadcast("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.activeSelf)
                {
                    routines.Remove(routine);
                }
                else if (frame >= routine.frame && time >= routine.time - 1e-6)
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            GUI.drawn.Clear();
            Broadcast("OnGUI");
            Input.pressed.Clear();
            if (pendingLevel != null)
            {
                LoadScene(pendingLevel);
            }
        }

        internal static void Awaken(Component component)
        {
            component.awoken = true;
            Send(component, "Awake", null);
            Send(component, "OnEnable", null);
        }

        /// <summary>
        /// Steps a coroutine to its next yield and schedules it: a frame for anything but
        /// WaitForSeconds, which waits that much scaled time.
        /// </summary>
        internal static void Resume(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frame + 1;
            routine.time = wait != null ? time + wait.seconds : 0;
            routines.Add(routine);
        }

        internal static bool Send(Component component, string method, object value)
        {
            object result;
            return Send(component, method, value, out result);
        }

        /// <summary>
        /// Calls a script's method by name, private ones included, with the value when it takes
        /// one. False when it has none. An exception is logged and the frame goes on.
        /// </summary>
        internal static bool Send(Component component, string method, object value, out object result)
        {
            result = null;
            MethodInfo found = null;
            foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name == method && m.GetParameters().Length <= 1 && !m.IsGenericMethod
                    && (found == null || m.GetParameters().Length == (value == null ? 0 : 1)))
                {
                    found = m;
                }
            }
            if (found == null)
            {
                return false;
            }
            try
            {
                result = found.Invoke(component, found.GetParameters().Length == 1 ? new object[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        private static void Broadcast(string method)
        {
            foreach (Component component in Live())
            {
                if (component.gameObject.activeSelf && !component.destroyed)
                {
                    Send(component, method, null);
                }
            }
        }

        private static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeSelf)
                {
                    foreach (Component component in go.components)
                    {
                        if (component.awoken)
                        {
                            live.Add(component);
                        }
                    }
                }
            }
            return live;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// With no parents, the local rotation is the rotation.
        /// </summary>
        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformDirection(float x, float y, float z)
        {
            return rotation * new Vector3(x, y, z);
        }

        /// <summary>
        /// Moves in the object's own space.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        /// <summary>
        /// Turns about a local axis; the angle is in radians.
        /// </summary>
        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle * 180f / (float)Math.PI, axis);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(Dot(this, this)); }
        }

        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length > 1e-5f ? this * (1 / length) : new Vector3();
            }
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        /// <summary>
        /// The angle is in degrees; a positive turn about up takes forward towards +x.
        /// </summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            Vector3 u = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(u.x, u.y, u.z, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear
        {
            get { return new Color(0, 0, 0, 0); }
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Max(0, Math.Min(1, t));
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    /// <summary>
    /// The engine moves its object by velocity each physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation = true;

        public override string ToString()
        {
            return "Rigidbody velocity " + velocity + (freezeRotation ? "" : ", rotation free");
        }
    }

    /// <summary>
    /// A sphere of radius 0.5 at its object's position, for Physics.Raycast.
    /// </summary>
    public class Collider : Component
    {
    }

    public class CharacterController : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider of an active object that the ray enters within maxDistance; one
        /// that holds the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            const float radius = 0.5f;
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (GameObject go in Engine.objects)
            {
                Collider collider = go.GetComponent<Collider>();
                Vector3 toCentre = go.transform.position - origin;
                float along = Vector3.Dot(toCentre, d);
                float aside = Vector3.Dot(toCentre, toCentre) - along * along;
                if (collider == null || !go.activeSelf || aside > radius * radius)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(radius * radius - aside);
                if (distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1;
        internal AnimationClip clip;
    }

    /// <summary>
    /// Plays one clip at a time: the last one cross-faded to.
    /// </summary>
    public class Animation : Component
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string playing;

        public AnimationState this[string name]
        {
            get { return states[name]; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState state = new AnimationState();
            state.clip = clip;
            states[newName] = state;
        }

        public void CrossFade(string animation)
        {
            playing = animation;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }

        public AnimationClip GetClip(string name)
        {
            return states[name].clip;
        }

        public override string ToString()
        {
            return playing == null ? "Animation idle" : "Animation " + playing + " at speed " + states[playing].speed;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays its clip as music, and one-shot sounds; it keeps and prints what plays.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + clip.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("sound: " + clip.name + " stops");
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
            Console.WriteLine("sound: " + clip.name + " once");
        }

        public override string ToString()
        {
            return "AudioSource " + clip.name + (isPlaying ? " playing" : " stopped") + ", " + oneShots.Count + " one-shots";
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width
        {
            get;
            private set;
        }

        public int height
        {
            get;
            private set;
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        public override string ToString()
        {
            return "Renderer " + material.color;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The camera of the active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
                return tagged.Length > 0 ? tagged[0].GetComponent<Camera>() : null;
            }
        }

        /// <summary>
        /// Perspective projection with a 60° vertical field of view; y runs up, z is the depth.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
            return new Vector3(Screen.width / 2f + local.x / local.z * focal, Screen.height / 2f + local.y / local.z * focal, local.z);
        }
    }

    public static class GUI
    {
        /// <summary>
        /// What was drawn in the current frame.
        /// </summary>
        public static readonly List<KeyValuePair<Rect, Texture2D>> drawn = new List<KeyValuePair<Rect, Texture2D>>();

        public static void DrawTexture(Rect position, Texture2D image)
        {
            drawn.Add(new KeyValuePair<Rect, Texture2D>(position, image));
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime
        {
            get { return (Engine.stepping ? Engine.fixedSeconds : Engine.frameSeconds) * timeScale; }
        }
    }

    public enum KeyCode
    {
        UpArrow,
        Escape,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6
    }

    /// <summary>
    /// Axes and keys are set by the host; a key it presses is held, and down, for the next frame.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<KeyCode> pressed = new List<KeyCode>();

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetKey(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum RuntimePlatform
    {
        Android,
        LinuxEditor
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>
        /// The player settings' version; the host sets it.
        /// </summary>
        public static string version = "";

        /// <summary>
        /// Set by Quit, for the host.
        /// </summary>
        public static bool quitRequested;

        public static string loadedLevelName
        {
            get;
            internal set;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Console.WriteLine("load scene " + name);
            Engine.pendingLevel = name;
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }

    /// <summary>
    /// Integer preferences, kept in PlayerPrefs.txt in the working folder by Save and read back
    /// at the first use after a start.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string path = "PlayerPrefs.txt";
        private static Dictionary<string, int> ints;

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Ints().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Ints()[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Ints())
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        public static void DeleteAll()
        {
            Ints().Clear();
            File.Delete(path);
        }

        /// <summary>
        /// Reads the saved preferences, dropping what was not saved, as a restart does.
        /// </summary>
        public static void Load()
        {
            ints = new Dictionary<string, int>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=');
                    ints[pair[0]] = int.Parse(pair[1]);
                }
            }
        }

        private static Dictionary<string, int> Ints()
        {
            if (ints == null)
            {
                Load();
            }
            return ints;
        }
    }

    /// <summary>
    /// A Java object: the activity, a java.util.HashMap or a java.lang.String. Only the activity
    /// answers Call.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private static readonly List<object> handles = new List<object>();
        private readonly string className;
        private readonly object[] args;
        internal readonly Dictionary<string, string> map = new Dictionary<string, string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public virtual void Call(string methodName, params object[] args)
        {
        }

        public virtual T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public IntPtr GetRawObject()
        {
            return Handle(this);
        }

        public IntPtr GetRawClass()
        {
            return Handle(className);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// A map prints as Java prints it, a string as its text.
        /// </summary>
        public override string ToString()
        {
            if (className == "java.lang.String")
            {
                return (string)args[0];
            }
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> pair in map)
            {
                pairs.Add(pair.Key + "=" + pair.Value);
            }
            return "{" + string.Join(", ", pairs.ToArray()) + "}";
        }

        internal static IntPtr Handle(object target)
        {
            int index = handles.IndexOf(target);
            if (index < 0)
            {
                handles.Add(target);
                index = handles.Count - 1;
            }
            return new IntPtr(index + 1);
        }

        internal static object Target(IntPtr handle)
        {
            return handles[handle.ToInt32() - 1];
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string name;

        public AndroidJavaClass(string className) : base(className)
        {
            name = className;
        }

        /// <summary>
        /// UnityPlayer.currentActivity is the activity stand-in.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (name == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)Activity.current;
            }
            return default(T);
        }
    }

    /// <summary>
    /// Stand-in for the game's Android activity, the Java side of the LorroFen ad and billing SDK,
    /// which is not rebuilt. It prints and records each call with its arguments. A query answers
    /// default(T): switches off, no ad loaded, unpaid; only a test's own call sets an answer.
    /// </summary>
    public class Activity : AndroidJavaObject
    {
        public static readonly Activity current = new Activity();
        public static readonly List<string> calls = new List<string>();
        public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        private Activity() : base("com.unity3d.player.UnityPlayerActivity")
        {
        }

        public override void Call(string methodName, params object[] args)
        {
            Record(methodName, args);
        }

        public override T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            object answer;
            return answers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
        }

        private static void Record(string methodName, object[] args)
        {
            List<string> texts = new List<string>();
            foreach (object arg in args)
            {
                texts.Add(Convert.ToString(arg, CultureInfo.InvariantCulture));
            }
            string call = methodName + "(" + string.Join(", ", texts.ToArray()) + ")";
            calls.Add(call);
            Console.WriteLine("activity: " + call);
        }
    }

    public struct jvalue
    {
        public IntPtr l;
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
        {
            return AndroidJavaObject.Handle(methodName);
        }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            jvalue[] values = new jvalue[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                values[i].l = ((AndroidJavaObject)args[i]).GetRawObject();
            }
            return values;
        }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// Runs a map's put(key, value), the one method looked up here.
        /// </summary>
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            AndroidJavaObject target = (AndroidJavaObject)AndroidJavaObject.Target(obj);
            if ((string)AndroidJavaObject.Target(methodID) == "put")
            {
                target.map[AndroidJavaObject.Target(args[0].l).ToString()] = AndroidJavaObject.Target(args[1].l).ToString();
            }
            return IntPtr.Zero;
        }
    }
}
