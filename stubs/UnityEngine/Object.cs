// Stand-in for the Unity engine's objects: Object, GameObject, Component, Transform, Behaviour.
// A plain scene graph that lets the game's scripts run; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName;
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject.objectName : objectName;
            set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
        }

        // As in Unity, a destroyed object equals null and is false.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here: passing a component fails the cast, while
            // Unity clones the component's object and returns the matching component.
            GameObject clone = Cloner.Clone((GameObject)(Object)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy)
                EngineHost.Activate(clone, true);
            return (T)(Object)clone;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            EngineHost.components.OfType<T>().FirstOrDefault(c => c && !((Component)(Object)c).gameObject.isAsset && ((Component)(Object)c).gameObject.activeInHierarchy);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            Attach(new Transform());
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                EngineHost.Activate(this, activeInHierarchy);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            EngineHost.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Attach(new T());
            if (activeInHierarchy && c is MonoBehaviour mb)
                EngineHost.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object and its descendants, depth first.</summary>
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => go.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found && found != null)
                    return found;
            return default;
        }
    }

    /// <summary>Positions and scales are composed through the parents; rotation is kept as set.</summary>
    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Keeps the world position and scale, as Unity does.
                Vector3 p = position, s = lossyScale;
                bool was = gameObject.activeInHierarchy;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                localScale = value == null ? s : Divide(s, value.lossyScale);
                position = p;
                if (was != gameObject.activeInHierarchy)
                    EngineHost.Activate(gameObject, !was);
            }
        }

        public Vector3 lossyScale => parent == null ? localScale : Multiply(parent.lossyScale, localScale);

        public Vector3 position
        {
            // Parents' rotations are not applied, so a child under a turned parent sits where it
            // would under an unturned one, unlike Unity.
            get => parent == null ? localPosition : parent.position + Multiply(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale);
        }

        /// <summary>
        /// Parents' rotations are not composed here, so the world rotation equals the local one,
        /// unlike Unity.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        static Vector3 Multiply(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && !gameObject.isAsset)
                    EngineHost.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            EngineHost.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines.Where(c => c.owner == (object)this))
                co.done = true;
        }

        public void Invoke(string methodName, float time) =>
            EngineHost.invokes.Add((this, methodName, Time.time + time));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float resumeAt;

        internal void Advance()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
            }
            frame = EngineHost.frameCount;
            // Only WaitForSeconds delays the routine here. Any other yielded value, a Coroutine
            // included, resumes it on the next frame, while Unity waits for a yielded coroutine to
            // finish.
            resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
