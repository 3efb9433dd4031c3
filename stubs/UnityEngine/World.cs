// Stand-in for the Unity engine's player loop: the host (the example, the tests) drives it through
// StandIn, the stand-in's own members: register a builder per scene, load a scene, run frames,
// feed input, reset the world. One frame, with a fixed Time.deltaTime of 0.02 s, runs: Start for
// components that have not started, Update, coroutines and Invoke timers due, tweens, trigger
// messages, OnMouseUp, destroys that are due, then pending scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal sealed class Routine
        {
            public IEnumerator body;
            public object wait;
            public int frameYielded;
            public double until;
            public bool done;
        }

        internal sealed class Timer
        {
            public string method;
            public double due;
            public float repeat;
        }

        /// <summary>
        /// Unity's Time.deltaTime changes from frame to frame. Here every frame moves the clock by
        /// exactly 0.02 s, so Seconds(1.1f) runs 55 frames and a 1 s wait ends after 50.
        /// </summary>
        public const float DeltaTime = 0.02f;
        internal static readonly List<GameObject> live = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static List<GameObject> building;
        internal static int frame;
        internal static double time;

        /// <summary>Runs once a frame after coroutines and timers; the DOTween and SDK stand-ins hook in here.</summary>
        public static event Action Tick;

        public static int FrameCount { get { return frame; } }

        /// <summary>Exceptions the game's scripts threw, logged as Unity logs them and kept here.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static string ActiveScene { get; private set; }

        /// <summary>The live objects of the world, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return live; } }

        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>The pointer goes down at a screen point in the coming frame.</summary>
        public static void MouseDown(Vector3 screen)
        {
            Input.mousePosition = screen;
            Input.down = true;
        }

        /// <summary>The pointer goes up at a screen point in the coming frame.</summary>
        public static void MouseUp(Vector3 screen)
        {
            Input.mousePosition = screen;
            Input.up = true;
        }

        public static void KeyDown(KeyCode key) { Input.Press(key); }

        /// <summary>Destroys every object, drops all timers, loads, input and errors, and starts time at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in live.ToList()) Kill(go);
            live.Clear();
            destroys.Clear();
            loads.Clear();
            touching.Clear();
            Errors.Clear();
            builders.Clear();
            building = null;
            frame = 0;
            time = 0;
            ActiveScene = null;
            Input.Clear();
        }

        /// <summary>Marks an object and its children as an asset (a prefab): outside every scene, never woken.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                g.asset = true;
                live.Remove(g);
                building?.Remove(g);
            }
            return go;
        }

        /// <summary>Loads a scene at once, as the host does at launch.</summary>
        public static void LoadScene(string name) { Activate(name); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Seconds(float seconds) { Frames((int)Math.Round(seconds / DeltaTime)); }

        public static void Frame()
        {
            frame++;
            time = frame * (double)DeltaTime;
            for (int pass = 0; pass < 10; pass++)
            {
                var waiting = Behaviours().Where(b => b.awoken && !b.started).ToList();
                if (waiting.Count == 0) break;
                foreach (MonoBehaviour b in waiting)
                {
                    if (!b.alive || b.started) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
                if (b.alive && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                // Unity stops a GameObject's coroutines when it is deactivated. Here they are only
                // skipped while the object is inactive, and they carry on once it is active again.
                if (!b.alive || !b.gameObject.activeInHierarchy) continue;
                RunTimers(b);
                foreach (Routine r in b.routines.ToList())
                    if (b.alive && b.routines.Contains(r) && Ready(r)) Step(b, r);
                b.routines.RemoveAll(r => r.done);
            }
            Tick?.Invoke();
            Physics.Step();
            if (Input.up)
            {
                Camera cam = Camera.main;
                RaycastHit[] hits = cam == null ? new RaycastHit[0] : Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), 1000f);
                // Unity sends OnMouseUp to the collider the pointer went down on, even if the
                // button is released elsewhere. This stub picks the target by the release point
                // alone, from the first raycast hit.
                if (hits.Length > 0) SendAll(hits[0].collider.gameObject, "OnMouseUp", null);
            }
            foreach (var d in destroys.ToList())
            {
                if (d.at > time + 1e-5) continue;
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            RunLoads();
            Input.Clear();
        }

        // ---- objects ----

        internal static void Created(GameObject go)
        {
            live.Add(go);
            building?.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b && building == null && !c.gameObject.asset && c.gameObject.activeInHierarchy && live.Contains(c.gameObject))
                Wake(b);
        }

        internal static void Activated(GameObject go)
        {
            if (go.asset || building != null) return;
            foreach (GameObject g in Tree(go).Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b.alive) continue;
                    if (!b.awoken) Wake(b);
                    else Send(b, "OnEnable");
                }
        }

        static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (b.alive) Send(b, "OnEnable");
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in live.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour b && !b.destroyed) yield return b;
            }
        }

        internal static void Keep(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.kept = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add((obj, time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go) Kill(go);
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// Unity sends OnDisable and OnDestroy to the behaviours it destroys. This stub sends
        /// neither: it only marks the tree destroyed and drops it from the live list.
        /// </summary>
        static void Kill(GameObject go)
        {
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (GameObject g in Tree(go).ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                live.Remove(g);
            }
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CloneTree(source, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            if (parent != null) copy.transform.SetParent(parent);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (building == null && copy.activeInHierarchy)
                foreach (GameObject g in Tree(copy).Where(g => g.activeInHierarchy).ToList())
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                        if (b.alive && !b.awoken) Wake(b);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name, source.transform is RectTransform) { tag = source.tag, self = source.self };
            map[source] = go;
            Transform t = go.transform, st = source.transform;
            map[st] = t;
            t.local = st.local;
            t.rot = st.rot;
            t.scale = st.scale;
            foreach (Component c in source.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (Transform child in st.children)
            {
                GameObject cc = CloneTree(child.gameObject, map, pairs);
                cc.transform.parentTransform = t;
                t.children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity would serialize: every field of the stand-in's own components, the public
        /// fields of the game's; references into the copied tree point at the copies.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Unity also copies private fields marked SerializeField, and skips public fields
            // marked NonSerialized as well as dictionaries. For the game's components this copy
            // goes by visibility alone, and it passes dictionaries on as new instances built from
            // the old ones.
            bool own = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((own || f.IsPublic) && !f.IsInitOnly) f.SetValue(to, MapValue(f.GetValue(from), map));
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(MapValue(item, map));
                    return newList;
                case IDictionary dict:
                    return Activator.CreateInstance(value.GetType(), dict);
                default:
                    return value;
            }
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m == null) return;
            Call(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }));
        }

        internal static void SendAll(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.alive) Send(b, message, argument);
        }

        static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Errors.Add(inner);
                Debug.LogError(inner.ToString());
            }
        }

        // ---- coroutines and Invoke ----

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { body = body };
            owner.routines.Add(r);
            Step(owner, r);
        }

        static bool Ready(Routine r)
        {
            if (r.done || frame <= r.frameYielded) return false;
            switch (r.wait)
            {
                case Routine child: return child.done;
                case WaitForSeconds _: return time >= r.until - 1e-5;
                case AsyncOperation op: return op.isDone;
                // The stub finishes the WWW itself, and its coroutine resumes on the next frame,
                // however long Unity's download would take.
                case WWW www: www.Finish(); return true;
                default: return true;
            }
        }

        static void Step(MonoBehaviour owner, Routine r)
        {
            r.done = true;
            Call(() =>
            {
                while (r.body.MoveNext())
                {
                    object y = r.body.Current;
                    r.frameYielded = frame;
                    if (y is IEnumerator nested)
                    {
                        var child = new Routine { body = nested };
                        owner.routines.Add(child);
                        Step(owner, child);
                        if (child.done) continue;
                        y = child;
                    }
                    if (y is WaitForSeconds w) r.until = time + w.seconds;
                    r.wait = y;
                    r.done = false;
                    return;
                }
            });
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat)
        {
            owner.timers.Add(new Timer { method = method, due = time + delay, repeat = repeat });
        }

        static void RunTimers(MonoBehaviour b)
        {
            foreach (Timer t in b.timers.ToList())
            {
                if (t.due > time + 1e-5 || !b.alive) continue;
                if (t.repeat > 0) t.due += t.repeat;
                else b.timers.Remove(t);
                MethodInfo m = Find(b.GetType(), t.method);
                if (m != null) Call(() => m.Invoke(b, null));
                else Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + t.method + " couldn't be called.");
            }
        }

        // ---- scenes ----

        internal static AsyncOperation QueueLoad(string name, bool atOnce)
        {
            var op = new AsyncOperation(name);
            if (atOnce) op.progress = 0.9f;
            loads.Add(op);
            return op;
        }

        static void RunLoads()
        {
            foreach (AsyncOperation op in loads.ToList())
            {
                // Unlike Unity's, progress climbs a fixed 0.3 a frame up to 0.9, so a load
                // starting from 0 needs three frames before allowSceneActivation is checked. The
                // return lets at most one scene activate per frame.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    Activate(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                    return;
                }
            }
        }

        static void Activate(string name)
        {
            foreach (GameObject go in live.Where(g => g.transform.parentTransform == null && !g.kept).ToList()) Kill(go);
            touching.Clear();
            ActiveScene = name;
            if (!builders.TryGetValue(name, out Action build))
            {
                // Unity refuses to load a scene it does not know and logs an error. Here the old
                // scene is already torn down, and an empty scene takes that name.
                Console.Error.WriteLine("warning: scene '" + name + "' has no builder; it loads empty");
                return;
            }
            building = new List<GameObject>();
            try { build(); }
            finally
            {
                List<GameObject> made = building;
                building = null;
                foreach (GameObject go in made)
                    if (!go.destroyed && !go.asset && go.activeInHierarchy)
                        foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                            if (b.alive && !b.awoken) Wake(b);
            }
        }

        // ---- triggers ----

        internal static void Triggers(List<Collider> colliders)
        {
            // Unity sends OnTriggerExit when a pair stops touching. This stub sends only Enter and
            // Stay, and a pair that parts is simply left out of the next frame's set.
            var seen = new HashSet<(int, int)>();
            var items = colliders.Select(c => (collider: c, box: c.Bounds())).OrderBy(x => x.box.min.x).ToList();
            for (int i = 0; i < items.Count; i++)
                for (int j = i + 1; j < items.Count && items[j].box.min.x <= items[i].box.max.x; j++)
                {
                    Collider a = items[i].collider, b = items[j].collider;
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !items[i].box.Overlaps(items[j].box)) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    seen.Add(key);
                    string message = touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
                    if (a.alive && b.alive) SendAll(a.gameObject, message, b);
                    if (a.alive && b.alive) SendAll(b.gameObject, message, a);
                }
            touching.Clear();
            touching.UnionWith(seen);
        }
    }
}
