// Stand-in for the Unity engine: the host harness (frames, lifecycle, scenes, assets, input) that example/ and tests/ drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static List<KeyValuePair<string, Action>> buildList = new List<KeyValuePair<string, Action>>();
        internal static int assetDepth, frame, loadingDepth;
        internal static SceneManagement.Scene activeScene;
        internal static int? sceneToLoad;
        internal static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Every line the game logged, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Whether log lines are also written to the console.</summary>
        public static bool Echo = true;

        internal sealed class Invocation
        {
            internal MonoBehaviour owner; internal string method; internal float next, rate;
            internal Invocation(MonoBehaviour o, string m, float n, float r) { owner = o; method = m; next = n; rate = r; }
        }

        internal static void Write(string line, bool error)
        {
            Log.Add(line);
            if (Echo) (error ? Console.Error : Console.Out).WriteLine(line);
        }

        /// <summary>Forgets every object, asset, scene, key, time and preference: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear(); pendingStart.Clear();
            assets.Clear(); buildList.Clear(); keysDown.Clear(); pendingLoads.Clear();
            assetDepth = 0; frame = 0; loadingDepth = 0; sceneToLoad = null;
            activeScene = new SceneManagement.Scene("", -1);
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0;
            Input.mousePosition = Vector3.zero;
            AudioListener.volume = 1;
            PlayerPrefs.DeleteAll();
            Log.Clear();
        }

        /// <summary>The scenes of the build, in build order, each with the code that makes its objects.</summary>
        public static void SetBuildList(params (string name, Action build)[] scenes)
        {
            buildList = scenes.Select(s => new KeyValuePair<string, Action>(s.name, s.build)).ToList();
        }

        /// <summary>Objects made inside build belong to no scene: a prefab, registered under path.</summary>
        public static T RegisterAsset<T>(string path, Func<T> build) where T : Object
        {
            assetDepth++;
            try { T asset = build(); assets[path] = asset; return asset; }
            finally { assetDepth--; }
        }
        /// <summary>Objects made inside build belong to no scene and are not registered (prefabs held by a field).</summary>
        public static T MakeAsset<T>(Func<T> build) where T : Object
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        /// <summary>Loads a scene at once, as the player starts with it.</summary>
        public static void LoadScene(int index) { DoLoad(index); }

        internal static int SceneIndex(string name)
        {
            int i = buildList.FindIndex(s => s.Key == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build list");
            return i;
        }

        static void DoLoad(int index)
        {
            foreach (GameObject root in roots.ToArray()) if (!root.keep) DestroyNow(root);
            activeScene = new SceneManagement.Scene(buildList[index].Key, index);
            loadingDepth++;
            try { buildList[index].Value(); }
            finally { loadingDepth--; }
            foreach (GameObject root in roots.ToArray()) Activate(root);
        }

        // ---------------- lifecycle ----------------
        static readonly Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Lifecycle(Type t, string name)
        {
            if (lifecycle.TryGetValue((t, name), out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type k = t; k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
                m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            return lifecycle[(t, name)] = m;
        }

        internal static MethodInfo FindMessage(Type t, string name, object value)
        {
            MethodInfo none = null;
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value)) return m;
                    if (p.Length == 1 && value == null && !p[0].ParameterType.IsValueType) return m;
                    if (p.Length == 0 && none == null) none = m;
                }
            return none;
        }

        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Lifecycle(b.GetType(), name);
            if (m != null) Invoke(m, b, null);
        }

        /// <summary>Calls a script's method; an IEnumerator result runs as a coroutine, an exception is logged.</summary>
        internal static void Invoke(MethodInfo m, MonoBehaviour b, object[] args)
        {
            try
            {
                object r = m.Invoke(b, args);
                if (r is IEnumerator e) b.StartCoroutine(e);
            }
            catch (Exception ex) { Report(ex); }
        }

        static void Report(Exception ex)
        {
            if (ex is TargetInvocationException t && t.InnerException != null) ex = t.InnerException;
            string trace = string.Join("\n", (ex.StackTrace ?? "").Split('\n').Where(l => !l.TrimStart().StartsWith("at System.")).Take(3));
            Write(ex.GetType().Name + ": " + ex.Message + "\n" + trace.TrimEnd(), true);
        }

        /// <summary>Runs Awake on the active objects of go's subtree that have not had it, and queues their Start.</summary>
        internal static void Activate(GameObject go)
        {
            if (loadingDepth > 0 || !go.InScene) return;
            foreach (GameObject g in go.Walk(true).ToList())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b && !b.awoken && !b.destroyed && g.activeInHierarchy)
                    {
                        b.awoken = true;
                        if (!b.started) pendingStart.Add(b);
                        // Only Awake is sent when an object is activated here; Unity sends
                        // OnEnable right after Awake on each enabled script.
                        Call(b, "Awake");
                    }
        }

        internal static void Deactivate(GameObject go)
        {
            HashSet<GameObject> sub = new HashSet<GameObject>(go.Walk(false));
            foreach (Coroutine c in routines) if (sub.Contains(c.owner.gameObject)) c.done = true;
        }

        static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go is null)
            {
                if (obj is Component comp && !comp.destroyed) { comp.destroyed = true; comp.gameObject.components.Remove(comp); }
                else obj.destroyed = true;
                return;
            }
            if (go.destroyed) return;
            if (go.transform.parent is null) roots.Remove(go);
            else go.transform.parent.children.Remove(go.transform);
            foreach (GameObject g in go.Walk(false).ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            // Nothing is sent to the destroyed scripts here; Unity calls OnDisable and OnDestroy
            // on them.
            routines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject g in root.Walk(true).ToList())
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.started && b.enabled && !b.destroyed && g.activeInHierarchy) yield return b;
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            // A coroutine started on an inactive object is silently marked done; Unity refuses it
            // as well but logs an error.
            if (!owner.gameObject.activeInHierarchy) { c.done = true; return c; }
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); more = false; }
            if (!more) { c.done = true; return; }
            object y = c.routine.Current;
            c.waitFor = y;
            if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
            c.resumeFrame = frame + 1;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object y = c.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (y is WaitForSeconds) return Time.timeScale > 0 && Time.time >= c.resumeTime - 1e-5f;
            if (y is Coroutine other) return other.done;
            if (y is AsyncOperation op) return op.isDone;
            return frame >= c.resumeFrame;
        }

        static void StepRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && Ready(c, endOfFrame)) Step(c);
            routines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                while (invokes.Contains(inv) && !inv.owner.destroyed && Time.time >= inv.next - 1e-5f)
                {
                    if (inv.rate < 0) invokes.Remove(inv); else inv.next += inv.rate;
                    MethodInfo m = FindMessage(inv.owner.GetType(), inv.method, null);
                    if (m != null) Invoke(m, inv.owner, null);
                }
            }
        }

        // ---------------- frames ----------------
        /// <summary>One frame of 0.02 s game time, scaled by Time.timeScale.</summary>
        public static void RunFrame()
        {
            frame++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            for (int guard = 0; guard < 10 && pendingStart.Count > 0; guard++)
                foreach (MonoBehaviour b in pendingStart.ToArray())
                {
                    if (b.destroyed) { pendingStart.Remove(b); continue; }
                    if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    pendingStart.Remove(b);
                    Call(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, even when Time.timeScale is 0; Unity
            // runs it on its own fixed clock, so it may run zero or several times in a frame and
            // not at all while time is paused.
            foreach (MonoBehaviour b in Running().ToList()) if (!b.destroyed) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Running().ToList()) if (!b.destroyed) Call(b, "Update");
            StepRoutines(false);
            RunInvokes();
            foreach (MonoBehaviour b in Running().ToList()) if (!b.destroyed) Call(b, "LateUpdate");
            StepRoutines(true);
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            keysDown.Clear();
            if (sceneToLoad.HasValue)
            {
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                DoLoad(index);
                foreach (AsyncOperation op in pendingLoads) op.isDone = true;
                pendingLoads.Clear();
            }
        }

        /// <summary>Runs frames until seconds of unscaled frame time have passed.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < n; i++) RunFrame();
        }

        // ---------------- input ----------------
        /// <summary>The active objects with that name, in the order Find meets them.</summary>
        public static List<GameObject> FindAll(string name)
        {
            return roots.ToArray().SelectMany(r => r.Walk(true)).Where(g => g.name == name).ToList();
        }

        internal static bool IsUi(GameObject g)
        {
            return g.GetComponent<Image>() != null || g.GetComponent<RawImage>() != null || g.GetComponent<Text>() != null || g.GetComponent<Button>() != null;
        }

        static bool OnScreen(Vector3 p) { return p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height; }

        /// <summary>A click at the object's place: UI lands on what is drawn last there, anything else gets OnMouseDown.</summary>
        public static void Click(GameObject target)
        {
            if (IsUi(target))
            {
                Vector3 at = target.transform.position;
                GameObject hit = null;
                foreach (GameObject root in roots.ToArray())
                    foreach (GameObject g in root.Walk(true))
                        if (IsUi(g) && g.transform.position == at && OnScreen(at)) hit = g;
                for (Transform t = hit?.transform; t != null; t = t.parent)
                {
                    Button b = t.GetComponent<Button>();
                    if (b == null) continue;
                    if (b.interactable && b.enabled) b.onClick.Invoke();
                    break;
                }
            }
            else target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            RunFrame();
        }

        public static void Type(GameObject target, string text)
        {
            InputField f = target.GetComponent<InputField>();
            if (f.interactable) f.text = text;
            RunFrame();
        }

        static void Pointer<T>(GameObject target, Action<T> call)
        {
            // Handlers are looked up on the target alone; Unity's event system passes the event up
            // to the nearest parent that handles it.
            foreach (T h in target.GetComponents<T>()) call(h);
        }

        public static void Slide(GameObject target, float value)
        {
            PointerEventData e = new PointerEventData(null);
            Pointer<IPointerEnterHandler>(target, h => h.OnPointerEnter(e));
            target.GetComponent<Slider>().value = value;
            Pointer<IPointerExitHandler>(target, h => h.OnPointerExit(e));
            RunFrame();
        }

        public static void Toggle(GameObject target)
        {
            Toggle t = target.GetComponent<Toggle>();
            t.isOn = !t.isOn;
            RunFrame();
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
            RunFrame();
        }

        /// <summary>Presses on the object, drags the pointer by (dx, dy) over some frames and lets go. The first
        /// OnDrag comes in the same frame as OnBeginDrag.</summary>
        public static void Drag(GameObject target, float dx, float dy)
        {
            const int steps = 5;
            PointerEventData e = new PointerEventData(null);
            Input.mousePosition = target.transform.position;
            Pointer<IPointerDownHandler>(target, h => h.OnPointerDown(e));
            // OnBeginDrag comes before the pointer has moved; Unity waits until it has moved past
            // the event system's drag threshold.
            Pointer<IBeginDragHandler>(target, h => h.OnBeginDrag(e));
            Pointer<IDragHandler>(target, h => h.OnDrag(e));
            RunFrame();
            for (int i = 0; i < steps; i++)
            {
                Input.mousePosition += new Vector3(dx / steps, dy / steps, 0);
                e.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                RunFrame();
                Pointer<IDragHandler>(target, h => h.OnDrag(e));
            }
            Pointer<IEndDragHandler>(target, h => h.OnEndDrag(e));
            Pointer<IPointerUpHandler>(target, h => h.OnPointerUp(e));
            RunFrame();
        }

        // ---------------- Instantiate ----------------
        internal static T Copy<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Anything but a GameObject or Component comes back as the same object; Unity's
            // Instantiate makes a copy, for example of a ScriptableObject.
            if (src is null) return original;
            return Copy(original, src.transform.position, src.transform.rotation);
        }
        internal static T Copy<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            int savedDepth = assetDepth;
            assetDepth = 0;
            loadingDepth++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { assetDepth = savedDepth; loadingDepth--; }
            copy.name = src.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? (T)(object)copy : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            g.tag = src.tag;
            g.activeSelfValue = src.activeSelfValue;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
            for (Type k = from.GetType(); k != typeof(Component) && k != typeof(Behaviour) && k != typeof(MonoBehaviour); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object && map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in list) n.Add(Remap(o, map));
                return n;
            }
            if (v is Events.UnityEventBase e) return e.CopyRemapped(o => Remap(o, map));
            // Any other reference, such as an instance of a [Serializable] class, is shared with
            // the original; Unity gives the clone its own copy.
            return v;
        }
    }
}
