// Stand-in for the host program (the Unity player loop): not Unity. The example and the tests call it
// to run frames at a fixed deltaTime, press a key for the next frame, and clear the scene, clock and prefs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;

namespace UnityEngine
{
    public static class Host
    {
        internal const float Epsilon = 0.0001f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float due)> destroying = new List<(Object, float)>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> next = new HashSet<KeyCode>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // The key is down (and held) during the next frame only.
        public static void Press(KeyCode key) => next.Add(key);

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        // One frame: Awake, OnEnable and Start of new behaviours, FixedUpdate, trigger messages, Update,
        // due invokes and coroutines, then due destroys.
        public static void Frame()
        {
            pressed.Clear();
            pressed.UnionWith(next);
            next.Clear();
            var starting = Behaviours().Where(b => !b.awake && b.gameObject.activeSelf).ToList();
            foreach (var behaviour in starting)
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
                Send(behaviour, "OnEnable");
            }
            starting.Where(b => b.live).ToList().ForEach(b => Send(b, "Start"));
            Broadcast("FixedUpdate");
            Triggers();
            Broadcast("Update");
            Behaviours().ForEach(b => b.Tick());
            foreach (var due in destroying.Where(d => d.due <= Time.time + Epsilon).ToList())
            {
                destroying.Remove(due);
                Remove(due.target);
            }
            frame++;
        }

        // The scene's objects of that name, as the editor's hierarchy lists them.
        public static GameObject[] Named(string name) => objects.Where(o => o.name == name).ToArray();

        public static void Reset()
        {
            objects.ToList().ForEach(Remove);
            destroying.Clear();
            next.Clear();
            pressed.Clear();
            touching.Clear();
            PlayerPrefs.saved.Clear();
            PhotonNetwork.Reset();
            frame = 0;
        }

        static void Remove(Object target)
        {
            target.destroyed = true;
            if (target is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static List<T> Live<T>() where T : MonoBehaviour => Behaviours().OfType<T>().Where(b => b.live).ToList();

        internal static List<Collider> Colliders() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).ToList();

        static void Broadcast(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>().Where(b => b.live))
            {
                Send(behaviour, message);
            }
        }

        // Enter, then Stay each frame, then Exit (sent before the frame's Enters), to every behaviour on
        // both objects; a pair with a destroyed side is dropped without a message.
        static void Triggers()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null))
            {
                Touch(pair, "OnTriggerExit");
            }
            foreach (var pair in now)
            {
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            touching = now;
        }

        static void Touch((Collider a, Collider b) pair, string message)
        {
            pair.a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.live).ToList().ForEach(m => Send(m, message, pair.b));
            pair.b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.live).ToList().ForEach(m => Send(m, message, pair.a));
        }

        // Calls a message by name, private ones too; an exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                method = messages[key] = Find(key.Item1, m => m.Name == message);
            }
            if (method != null)
            {
                Guard(() => method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args));
            }
        }

        internal static MethodInfo Find(Type type, Func<MethodInfo, bool> match)
        {
            for (; type != null; type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault(match);
                if (method != null)
                {
                    return method;
                }
            }
            return null;
        }

        internal static bool Guard(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Debug.Log(e.InnerException ?? e);
                return false;
            }
        }
    }
}
