// Stand-in for the Unity engine (objects, components, behaviours): not Unity, a plain replacement with
// the members the game's scripts call. Messages, invokes, coroutines, triggers and destroys are run by Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // Done at the end of the frame, or once t seconds of game time have passed.
        public static void Destroy(Object obj, float t = 0) => Host.destroying.Add((obj, Time.time + t));

        // Nothing to do: the stand-in loads no other scene, so every object lives until destroyed.
        public static void DontDestroyOnLoad(Object target) { }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y) => x is null || x.destroyed ? y is null || y.destroyed : ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        readonly Transform ownTransform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        // As in Unity, a destroyed object's transform and components can't be read: compare it with null first.
        public Transform transform => Alive().ownTransform;

        GameObject Alive() => destroyed ? throw new MissingReferenceException("The GameObject " + name + " has been destroyed") : this;

        /// <summary>
        /// Only sets the flag: unlike Unity, which sends OnDisable and OnEnable, this stub sends
        /// neither.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        // A behaviour added here gets Awake, OnEnable and Start at the next frame, once its fields are set.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => Alive().components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// A plain field: unlike Unity, a child here does not move or turn with its parent.
        /// </summary>
        public Transform parent;

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    // A sphere round its object's position; two that overlap send trigger messages.
    public class Collider : Component
    {
        /// <summary>
        /// Unlike Unity, where Collider is abstract and radius belongs to SphereCollider, every
        /// Collider here is a sphere and sends trigger messages without a Rigidbody.
        /// </summary>
        public float radius = 0.5f;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Host.Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
    }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        /// <summary>
        /// Kept apart from color, so SetColor("_Color", …) leaves color unchanged here, unlike
        /// Unity.
        /// </summary>
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        Material instance;

        // One material per renderer, made on first use.
        public Material material => instance ??= new Material();
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Component
    {
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => triggers.Contains(name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal float resumeAt;
        internal bool done;

        internal Coroutine(IEnumerator routine, string method)
        {
            this.routine = routine;
            this.method = method;
        }

        // Runs to the next yield once its wait is over.
        internal void Step()
        {
            bool more = false;
            if (done || Time.time + Host.Epsilon < resumeAt)
            {
                return;
            }
            if (!Host.Guard(() => more = routine.MoveNext()) || !more)
            {
                done = true;
                return;
            }
            resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<(string method, float due, float rate)> invokes = new List<(string, float, float)>();

        public bool enabled = true;

        internal bool live => awake && enabled && !destroyed && gameObject.activeSelf;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var method = Host.Find(GetType(), m => m.Name == methodName);
            return Run((IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            var coroutine = new Coroutine(routine, methodName);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => routine.done = true;

        // Stops only the coroutines started by that method name.
        public void StopCoroutine(string methodName) => coroutines.Where(c => c.method == methodName).ToList().ForEach(c => c.done = true);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        // Due invokes, then coroutines whose wait is over; a behaviour that is gone or disabled keeps none.
        internal void Tick()
        {
            for (int i = 0; i < invokes.Count && live; i++)
            {
                var (method, due, rate) = invokes[i];
                if (due <= Time.time + Host.Epsilon)
                {
                    invokes[i] = (method, due + rate, rate);
                    Host.Send(this, method);
                }
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (live)
                {
                    coroutine.Step();
                }
            }
            // Unlike Unity, where disabling a behaviour leaves its coroutines running, enabled =
            // false here stops them.
            coroutines.RemoveAll(c => c.done || !live);
            if (!live)
            {
                invokes.Clear();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize;
    }
}
