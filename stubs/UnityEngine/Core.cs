// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform,
// RectTransform, ScriptableObject and the inspector attributes): only what the game's scripts use.
// Unity's null is kept: a destroyed object, and a component that belongs to no GameObject (one made
// with `new`), compare equal to null. The lifecycle itself is run by StandIn (World.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int counter;
        internal readonly int id = ++counter;
        internal bool destroyed;
        string _name = string.Empty;

        public virtual string name { get { return _name; } set { _name = value; } }

        internal virtual bool alive { get { return !destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj, float t = 0f) { StandIn.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { StandIn.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj) { StandIn.Keep(obj); }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in StandIn.live)
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is T t && c.alive) return t;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return StandIn.Clone(original, null, null, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return StandIn.Clone(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return StandIn.Clone(original, position, rotation, parent);
        }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool asset;
        internal bool kept;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Attach(rect ? new RectTransform() : new Transform());
            StandIn.Created(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self; } }
        public bool active { get { return activeInHierarchy; } }
        internal bool activeInHierarchy
        {
            get { return self && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == self) return;
            bool was = activeInHierarchy;
            self = value;
            // Only a change to active reaches the host; deactivating calls nothing, whereas Unity
            // sends OnDisable to the object's scripts.
            if (!was && activeInHierarchy) StandIn.Activated(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(IRectComponent).IsAssignableFrom(typeof(T)) && !(transform is RectTransform))
                transform.BecomeRect();
            T c = new T();
            Attach(c);
            StandIn.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        /// <summary>
        /// Unlike Unity, which throws for a tag that is not defined, any string is accepted here
        /// and an unmatched tag gives null; the first active live object with the tag is returned.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in StandIn.live)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    /// <summary>Components that make their GameObject's Transform a RectTransform, as UI ones do.</summary>
    internal interface IRectComponent { }

    public class Component : Object
    {
        internal GameObject go;

        internal override bool alive { get { return !destroyed && go is not null && !go.destroyed; } }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal readonly List<StandIn.Routine> routines = new List<StandIn.Routine>();
        internal readonly List<StandIn.Timer> timers = new List<StandIn.Timer>();

        public void StartCoroutine(System.Collections.IEnumerator routine) { StandIn.StartRoutine(this, routine); }

        public void StopCoroutine(System.Collections.IEnumerator routine)
        {
            routines.RemoveAll(r => r.body == routine);
        }

        public void Invoke(string methodName, float time) { StandIn.AddTimer(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StandIn.AddTimer(this, methodName, time, repeatRate);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public enum Space { World }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 local;
        internal Quaternion rot = Quaternion.identity;
        internal Vector3 scale = Vector3.one;

        public Vector3 position
        {
            // World position here is the parent's position plus the local offset, with the
            // parent's rotation and scale left out, unlike Unity, which applies both; under a
            // parent at (2,0,0) rotated 90° about y, local (1,0,0) gives (3,0,0) here.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Vector3 localPosition { get { return local; } set { local = value; } }
        /// <summary>
        /// This reads and writes the local rotation, the same value localEulerAngles uses, while
        /// Unity's rotation is in world space and includes every parent's rotation.
        /// </summary>
        public Quaternion rotation { get { return rot; } set { rot = value; } }
        public Vector3 localEulerAngles { get { return rot.eulerAngles; } set { rot = Quaternion.Euler(value); } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public int childCount { get { return children.Count; } }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) { return children[index]; }

        public void Translate(Vector3 translation) { position += rot * translation; }

        /// <summary>Rotates about the world axes (Space.World, the one the scripts pass).</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            rot = q * rot;
        }

        /// <summary>Swaps this plain Transform for a RectTransform in place, as Unity does for UI objects.</summary>
        internal void BecomeRect()
        {
            var rect = new RectTransform { local = local, rot = rot, scale = scale, parentTransform = parentTransform };
            rect.children.AddRange(children);
            foreach (Transform child in children) child.parentTransform = rect;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            rect.go = go;
            go.components[0] = rect;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return new Vector2(local.x, local.y); }
            set { local = new Vector3(value.x, value.y, local.z); }
        }
    }

    public class ScriptableObject : Object { }

    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    public class GUIContent { }
}
