// Stand-in for the Unity engine's player loop: the host side that Unity itself would run.
// The example and the tests call Step to run one frame, RegisterPrefab for Resources.Load, and
// Clear to start from an empty scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<Component> components = new List<Component>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static int frameCount { get; private set; }

        /// <summary>Makes the object an asset that Resources.Load hands out; assets get no messages.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (GameObject g in prefab.Tree())
                g.isAsset = true;
            prefabs[path] = prefab;
        }

        /// <summary>Destroys every object, so the next scene starts from nothing.</summary>
        public static void Clear()
        {
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour mb && mb.awoken && !c.go.isAsset)
                    Send(mb, "OnDestroy");
                c.destroyed = c.go.destroyed = true;
            }
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            prefabs.Clear();
            contacts.Clear();
            Time.time = 0;
            frameCount = 0;
        }

        /// <summary>Runs one frame: Start, Update, coroutines, invokes, then trigger contacts.</summary>
        public static void Step(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var live = components.OfType<MonoBehaviour>().Where(Runs).ToList();
            foreach (MonoBehaviour mb in live.Where(m => !m.started))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in live.Where(Runs))
                Send(mb, "Update");
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.frame < frameCount && co.resumeAt <= Time.time + 1e-4f)
                    co.Advance();
            coroutines.RemoveAll(co => co.done || co.owner.destroyed);
            foreach (var inv in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(inv);
                MethodInfo m = Find(inv.owner.GetType(), inv.method, 0);
                if (m == null)
                    Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called.");
                else if (!inv.owner.destroyed)
                    Call(inv.owner, m);
            }
            Contacts();
        }

        static bool Runs(MonoBehaviour mb) => mb.enabled && !mb.destroyed && !mb.go.isAsset && mb.go.activeInHierarchy;

        /// <summary>Awake once and OnEnable for the behaviours under an object that turned on; OnDisable
        /// and an end to their coroutines for one that turned off.</summary>
        internal static void Activate(GameObject root, bool on)
        {
            if (root.isAsset)
                return;
            foreach (GameObject g in Turned(root).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (on)
                        Wake(mb);
                    else
                    {
                        if (mb.awoken && mb.enabled)
                            Send(mb, "OnDisable");
                        mb.StopAllCoroutines();
                    }
                }
        }

        /// <summary>The object and the descendants whose own active flags are on: the ones that turn.</summary>
        static IEnumerable<GameObject> Turned(GameObject g) =>
            new[] { g }.Concat(g.transform.children.Where(t => t.gameObject.activeSelf).SelectMany(t => Turned(t.gameObject)));

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.go.isAsset || !mb.go.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled)
                Send(mb, "OnEnable");
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message, args.Length);
            if (m != null)
                Call(mb, m, args);
        }

        /// <summary>Messages are found by name on private methods too, the nearest class first.</summary>
        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                messages[(type, name)] = found;
            }
            return found;
        }

        // An exception from a message is printed and the frame goes on, as in Unity.
        static void Call(MonoBehaviour mb, MethodInfo m, params object[] args)
        {
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Tests the enabled 2D colliders pairwise; where one of a pair is a trigger, both
        /// objects get OnTriggerEnter2D, OnTriggerStay2D and OnTriggerExit2D.</summary>
        static void Contacts()
        {
            var cols = components.OfType<Collider2D>().Where(c => c.enabled && !c.destroyed && !c.go.isAsset && c.go.activeInHierarchy).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if ((cols[i].isTrigger || cols[j].isTrigger) && cols[i].go != cols[j].go && cols[i].Overlaps(cols[j]))
                        now.Add((cols[i], cols[j]));
            foreach (var pair in now)
                Touch(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                Touch(pair, "OnTriggerExit2D");
            contacts = now;
        }

        static void Touch((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                if (!self.destroyed && self.go.activeInHierarchy)
                    foreach (MonoBehaviour mb in self.go.components.OfType<MonoBehaviour>().ToList())
                        Send(mb, message, other);
        }
    }
}
