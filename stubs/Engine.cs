// Stand-in for the Unity engine's player loop, written from what the scripts rely on: waking, Start,
// Update, coroutines, Invoke, LateUpdate, 2D triggers, deferred Destroy, Instantiate and pointer
// events. The host (examples/Play) drives it; no rendering, physics engine or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object wait;
            public double resumeTime;
            public long resumeFrame;
            public bool done;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static double time;
        internal static long frame;

        public static IEnumerable<GameObject> LiveObjects => objects.Where(o => !o.destroyed).ToList();

        /// <summary>Destroys every object and sets the clock, input, screen and random seed back.</summary>
        public static void Reset(int seed)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); awake.Clear(); pendingStart.Clear(); routines.Clear(); invokes.Clear();
            destroyQueue.Clear(); contacts.Clear();
            time = 0; frame = 0; Time.deltaTime = 0;
            Input.Clear();
            Screen.width = 1920; Screen.height = 1080;
            Application.platform = RuntimePlatform.LinuxPlayer;
            UnityEngine.Random.InitState(seed);
        }

        /// <summary>While a scene loads nothing wakes; EndScene wakes what is active, in the order it was made.</summary>
        public static void BeginScene() { loading = true; }
        public static void EndScene()
        {
            loading = false;
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static GameObject GameObjectOf(Object o) => o is Component c ? c.gameObject : (GameObject)o;

        internal static Component Attach(GameObject go, Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (wake && !loading && go.activeInHierarchy && c is MonoBehaviour mb) Wake(mb);
            return c;
        }

        // ---- activation ----

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfValue == value) return;
            bool before = go.activeInHierarchy;
            go.activeSelfValue = value;
            Changed(go, before);
        }

        internal static void SetParent(Transform t, Transform parent)
        {
            bool before = t.gameObject.activeInHierarchy;
            t.parentTransform?.children.Remove(t);
            t.parentTransform = parent;
            parent?.children.Add(t);
            Changed(t.gameObject, before);
        }

        static void Changed(GameObject go, bool before)
        {
            if (loading || before == go.activeInHierarchy) return;
            if (before) Deactivate(go); else Activate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Wake(mb);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                awake.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.destroyed)
            {
                Call(mb, "OnEnable");
                if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    StopCoroutines(mb);
                    if (mb.m_Enabled) Call(mb, "OnDisable");
                }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value) return;
            b.m_Enabled = value;
            if (!(b is MonoBehaviour mb) || !mb.awoken || loading || !b.gameObject.activeInHierarchy) return;
            if (value) Wake(mb); else Call(mb, "OnDisable");
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name + parameters), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[(type, name + parameters)] = m;
        }

        static bool Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null) return false;
            Guard(() => { object r = m.Invoke(target, args); if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e); });
            return true;
        }

        /// <summary>Runs script code; an exception is printed as the engine's console prints it, and play goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
                string where = e.StackTrace?.Split('\n').FirstOrDefault(l => !l.Contains("UnityStandIn") && !l.Contains("System.Reflection"));
                if (where != null) Console.WriteLine(where.TrimEnd());
            }
        }

        /// <summary>
        /// Unity sends no message to an inactive object; this SendMessage calls every MonoBehaviour
        /// on the object whatever its active state.
        /// </summary>
        internal static void SendMessage(GameObject go, string name, bool requireReceiver)
        {
            bool received = false;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour && Call(c, name)) received = true;
            if (!received && requireReceiver) Debug.LogError($"SendMessage {name} has no receiver!");
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
            return new Coroutine(() => r.done);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name)
        {
            MethodInfo m = Find(owner.GetType(), name, 0);
            if (m == null) { Debug.LogError($"Coroutine '{name}' couldn't be started!"); return null; }
            return StartCoroutine(owner, (IEnumerator)m.Invoke(owner, null));
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines) if (r.owner == (object)owner) r.done = true;
        }

        static void Step(Routine r)
        {
            bool ok = false;
            Guard(() =>
            {
                while (!r.done)
                {
                    IEnumerator e = r.stack.Peek();
                    if (!e.MoveNext())
                    {
                        r.stack.Pop();
                        if (r.stack.Count == 0) r.done = true;
                        continue;
                    }
                    object y = e.Current;
                    if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                    r.wait = y;
                    r.resumeFrame = frame + 1;
                    if (y is WaitForSeconds w) r.resumeTime = time + w.seconds;
                    break;
                }
                ok = true;
            });
            if (!ok) r.done = true;
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            if (r.done || r.owner.destroyed) return false;
            switch (r.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && time >= r.resumeTime - 1e-6;
                case Coroutine c: return !endOfFrame && c.IsDone();
                default: return !endOfFrame && frame >= r.resumeFrame;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
                if (Ready(r, endOfFrame)) { r.wait = null; Step(r); }
            routines.RemoveAll(r => r.done || r.owner.destroyed);
        }

        internal static void Invoke(MonoBehaviour owner, string name, float delay) => invokes.Add((owner, name, time + delay));
        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == owner);

        // ---- the frame ----

        /// <summary>Runs one frame: Start, triggers, Update, Invoke, coroutines, animators, LateUpdate, end of frame, Destroy.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            for (int i = 0; i < pendingStart.Count; i++)
            {
                MonoBehaviour mb = pendingStart[i];
                if (mb.destroyed || !mb.isActiveAndEnabled) continue;
                pendingStart.RemoveAt(i--);
                mb.started = true;
                Call(mb, "Start");
            }
            Triggers();
            foreach (MonoBehaviour mb in awake.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var inv in invokes.Where(i => time >= i.time - 1e-6).ToList())
            {
                invokes.Remove(inv);
                if (!inv.owner.destroyed && !Call(inv.owner, inv.method))
                    Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called.");
            }
            RunRoutines(false);
            foreach (Animator a in objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components).OfType<Animator>().ToList())
                if (a.enabled && !a.destroyed) a.Update(deltaTime);
            foreach (MonoBehaviour mb in awake.ToList())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            RunRoutines(true);
            Input.EndFrame();
            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        /// <summary>
        /// Unity calls OnDestroy on each awoken script as it is destroyed, and it logs an error
        /// when asked to destroy a Transform; this stub never calls OnDestroy and drops a Transform
        /// without a word.
        /// </summary>
        static void Remove(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
                go.transform.parentTransform?.children.Remove(go.transform);
                foreach (Component c in go.components) Forget(c);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.isActiveAndEnabled) { StopCoroutines(mb); Call(mb, "OnDisable"); }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { awake.Remove(mb); pendingStart.Remove(mb); }
        }

        // ---- 2D triggers ----

        static void Triggers()
        {
            // Any two enabled BoxCollider2D whose unrotated boxes overlap get trigger messages
            // here, with no check of isTrigger or for a Rigidbody2D. Unity needs one side to be a
            // trigger and one to have a Rigidbody2D, and it also sends OnTriggerStay2D, which is
            // never sent here.
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<BoxCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (Overlap(live[i], live[j])) now.Add((live[i], live[j]));
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
            {
                Message(pair.Item1, "OnTriggerExit2D", pair.Item2);
                Message(pair.Item2, "OnTriggerExit2D", pair.Item1);
            }
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList())
            {
                Message(pair.Item1, "OnTriggerEnter2D", pair.Item2);
                Message(pair.Item2, "OnTriggerEnter2D", pair.Item1);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 d = (Vector2)(a.transform.position - b.transform.position) + a.offset - b.offset;
            Vector2 sa = a.WorldSize(), sb = b.WorldSize();
            return Math.Abs(d.x) < (sa.x + sb.x) / 2 && Math.Abs(d.y) < (sa.y + sb.y) / 2;
        }

        static void Message(Collider2D to, string name, Collider2D other)
        {
            if (to.destroyed) return;
            foreach (Component c in to.gameObject.components.ToList())
                if (c is MonoBehaviour && !c.destroyed) Call(c, name, other);
        }

        // ---- Instantiate ----

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = GameObjectOf(original);
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            loading = wasLoading;
            clone.transform.parentTransform = parent;
            parent?.children.Add(clone.transform);
            if (position.HasValue) clone.transform.position = position.Value;
            if (!loading && clone.activeInHierarchy) Activate(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // Unity names the top copy after its source with (Clone) appended; here every copy,
            // the top one included, keeps the source name unchanged.
            var clone = new GameObject(source.name) { tag = source.tag };
            clone.activeSelfValue = source.activeSelfValue;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
                map[c] = Attach(clone, c.GetType(), false);
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.parentTransform = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        /// <summary>Copies what the engine serializes: public and [SerializeField] fields.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Public fields marked [NonSerialized] are copied too, which Unity's serialization
            // leaves out.
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                // Each UnityEvent becomes a new empty event, so listeners set on the original are
                // dropped; Unity's Instantiate copies the persistent listeners into the copy.
                case UnityEventBase e: return Activator.CreateInstance(e.GetType());
                case string _: return value;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsClass && type.IsSerializable)
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        // ---- screen, pointer ----

        /// <summary>The screen point of a world position: the screen's centre is the world origin, moved by the camera.</summary>
        internal static Vector2 ToScreen(Camera cam, Vector3 world)
        {
            Vector3 c = cam == null ? Vector3.zero : cam.transform.position;
            return new Vector2(world.x - c.x + Screen.width / 2f, world.y - c.y + Screen.height / 2f);
        }
        internal static Vector2 ToWorld(Camera cam, Vector2 screen)
        {
            Vector3 c = cam == null ? Vector3.zero : cam.transform.position;
            return new Vector2(screen.x + c.x - Screen.width / 2f, screen.y + c.y - Screen.height / 2f);
        }
        public static Vector2 ScreenPoint(GameObject go) => ToScreen(null, go.transform.position);

        public static void SetScreen(int width, int height)
        {
            if (Screen.width == width && Screen.height == height) return;
            Screen.width = width; Screen.height = height;
            foreach (UIBehaviour ui in awake.OfType<UIBehaviour>().ToList())
                if (!ui.destroyed && ui.isActiveAndEnabled) Call(ui, "OnRectTransformDimensionsChange");
        }

        /// <summary>
        /// A pointer click on an object: enter, down, up and click each go to the nearest object from it up
        /// the hierarchy that handles the event. Returns an error, or null.
        /// </summary>
        public static string Click(GameObject target, Vector2? screenPoint = null)
        {
            // No raycast picks the object: it gets the events even when something covers it or its
            // Graphic has raycastTarget off, which in Unity would keep it from being hit; only
            // CanvasGroup blocksRaycasts is checked.
            if (target == null || !target.activeInHierarchy) return "not active";
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && g.enabled && !g.blocksRaycasts) return "blocked by CanvasGroup " + t.name;
            }
            var data = new PointerEventData { position = screenPoint ?? ScreenPoint(target) };
            Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            return null;
        }

        static void Send<T>(GameObject target, Action<T> call)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) return;
                var handlers = t.gameObject.components.Where(c => c is T && !c.destroyed && (!(c is Behaviour b) || b.enabled)).ToList();
                if (handlers.Count == 0) continue;
                foreach (Component h in handlers) Guard(() => call((T)(object)h));
                return;
            }
        }
    }
}
