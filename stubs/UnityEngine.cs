// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement and
// Unity.Collections): only the members that the scripts in src/ call, and a plain scene that runs their frames, input
// and 2D triggers for the console host in example/. Not Unity's code, and no renderer: written from the scripts' calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    /// <summary>
    /// Only three keys exist, unlike Unity's full KeyCode, so press and release accept no other key
    /// name.
    /// </summary>
    public enum KeyCode { Escape, F, LeftShift }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public override string ToString() => ((Vector3)this).ToString();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    // Keeps the Euler angles it was made from: nothing here rotates.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public class Object
    {
        public virtual string name { get; set; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Scene.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake as soon as a script is added to an active object; here Awake waits
            // for the next Scene.Frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Scene.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // Position only: no rotation or scale passes to children.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position => transform.position;
    }

    // A box: the only shape here.
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;
        internal Vector2 center => (Vector2)transform.position + offset;
        internal bool Overlaps(Collider2D other) =>
            Math.Abs(center.x - other.center.x) * 2 < size.x + other.size.x && Math.Abs(center.y - other.center.y) * 2 < size.y + other.size.y;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        // The nearest box that the ray enters within distance, with the point where it enters.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            var unit = direction / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            foreach (var box in Scene.Active<Collider2D>())
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                Slab(origin.x, unit.x, box.center.x, box.size.x, ref near, ref far);
                Slab(origin.y, unit.y, box.center.y, box.size.y, ref near, ref far);
                // A box the ray starts inside gives near below zero and is skipped. Unity, with
                // its default queriesStartInColliders, reports such a box at the origin.
                if (near >= 0 && near <= far && near <= distance)
                {
                    distance = near;
                    hit = new RaycastHit2D { collider = box, point = origin + unit * near };
                }
            }
            return hit;
        }

        static void Slab(float origin, float direction, float center, float size, ref float near, ref float far)
        {
            float t1 = (center - size / 2 - origin) / direction, t2 = (center + size / 2 - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored, unlike Unity, which warns and sets nothing for a parameter its
        /// controller lacks.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 s, however long the frame took, unlike Unity's measured deltaTime.
        /// </summary>
        public static float deltaTime => Scene.FrameSeconds;
        public static float fixedDeltaTime => Scene.FrameSeconds;
    }

    public static class Application
    {
        public static bool isQuitting { get; internal set; }
        public static void Quit() => isQuitting = true;
    }

    // The host presses and releases keys and sets axes; a press or release is seen by the next frame only.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Release(KeyCode key) => released.Add(key);
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Returns the set value at once, with none of the easing Unity's axis settings can apply.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

        internal static void NextFrame()
        {
            (down, pressed) = (pressed, new HashSet<KeyCode>());
            (up, released) = (released, new HashSet<KeyCode>());
        }

        internal static void Clear()
        {
            axes.Clear();
            pressed.Clear();
            released.Clear();
            down.Clear();
            up.Clear();
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        event Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Component
    {
        /// <summary>
        /// Not clamped, unlike Unity's Slider, which keeps value within minValue and maxValue (0 to
        /// 1 by default). So the 1.5 set at start stays 1.5.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene the host builds, and the frame it runs: Awake, then Start, once each; FixedUpdate; the physics step;
    // Update. Code after an await comes back on the frame's thread, at the start of the next frame, as on Unity's.
    public static class Scene
    {
        public const float FrameSeconds = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static FrameContext context = new FrameContext();

        public static void Clear()
        {
            objects.Clear();
            touching.Clear();
            context = new FrameContext();
            Input.Clear();
            Application.isQuitting = false;
        }

        public static void Frame()
        {
            var clock = Stopwatch.StartNew();
            var outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            context.Drain();
            Input.NextFrame();
            foreach (var script in Active<MonoBehaviour>().Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            foreach (var script in Active<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            // FixedUpdate runs exactly once a frame, where Unity runs it zero or more times to
            // keep steps of fixedDeltaTime.
            foreach (var script in Active<MonoBehaviour>().Where(s => s.started))
            {
                Send(script, "FixedUpdate");
            }
            Step();
            foreach (var script in Active<MonoBehaviour>().Where(s => s.started))
            {
                Send(script, "Update");
            }
            SynchronizationContext.SetSynchronizationContext(outer);
            Thread.Sleep(Math.Max(0, (int)(FrameSeconds * 1000 - clock.ElapsedMilliseconds)));
        }

        // Each component of that type whose object is active in the hierarchy when it is reached.
        internal static IEnumerable<T> Active<T>() =>
            objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToList());

        // Moves the bodies, then tells both objects of each trigger pair that starts or stops overlapping.
        static void Step()
        {
            foreach (var body in Active<Rigidbody2D>())
            {
                body.transform.position += (Vector3)(body.velocity * FrameSeconds);
            }
            var boxes = Active<Collider2D>().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>(
                from a in boxes
                from b in boxes
                where a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b)
                    && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                select (a, b));
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                SendAll(a.gameObject, "OnTriggerEnter2D", b);
            }
            foreach (var (a, b) in touching.Except(now).ToList())
            {
                SendAll(a.gameObject, "OnTriggerExit2D", b);
            }
            touching = now;
        }

        static void SendAll(GameObject target, string message, params object[] args)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, args);
            }
        }

        // Messages are found by name, whatever their access, as Unity finds them.
        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

        sealed class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback callback, object state) => queue.Enqueue((callback, state));
            public void Drain()
            {
                for (int left = queue.Count; left > 0 && queue.TryDequeue(out var work); left--)
                {
                    work.Item1(work.Item2);
                }
            }
        }
    }
}

namespace Unity.Collections
{
    // The scripts only name this namespace in a using line.
    internal class Placeholder { }
}
