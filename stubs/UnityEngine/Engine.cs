// Stand-in for what the Unity 4 player does around the scripts (UnityEngine): the loaded scene, the frame loop
// in Unity's order (Start, triggers, Update, coroutines, animation, LateUpdate, OnGUI, destroys), SendMessage,
// Instantiate, and the small host surface that Unity keeps inside (step a frame, keys and mouse, GUI clicks,
// prefabs, LoadLevel) which the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static int? pendingLevel;
        internal static bool quitRequested;
        internal static string guiClick;
        internal static List<string> guiDrawn = new List<string>();
        static List<string> guiShown = new List<string>();

        public static int frameCount { get; private set; }
        public static string PrefsPath;
        public static Action<string> Output = Console.WriteLine;
        public static Action<int> LevelLoader;
        public static bool QuitRequested => quitRequested;
        public static IReadOnlyList<string> GuiShown => guiShown;
        public static IEnumerable<GameObject> Scene => scene.Where(g => !g.destroyed);

        internal static void Print(string message) => Output?.Invoke(message);

        // ---- the host surface ----
        public static void Reset(string prefsPath)
        {
            ClearScene();
            PrefsPath = prefsPath;
            Resources.registered.Clear();
            Time.timeScale = 1; Time.time = 0; frameCount = 0;
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear();
            Array.Clear(Input.mouseHeld); Array.Clear(Input.mouseDown); Array.Clear(Input.mouseUp);
            pendingLevel = null; quitRequested = false; guiClick = null; guiShown = new List<string>();
        }

        public static void ClearScene()
        {
            foreach (var g in scene) { g.destroyed = true; foreach (var c in g.components) { c.destroyed = true; StopCoroutines(c); } }
            scene.Clear(); toDestroy.Clear(); touching.Clear();
        }

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Unregister(prefab);
            Resources.registered[path] = prefab;
        }

        public static void KeyDown(KeyCode key) { if (Input.held.Add(key)) Input.down.Add(key); }
        public static void KeyUp(KeyCode key) { if (Input.held.Remove(key)) Input.up.Add(key); }
        public static void MouseMove(float x, float yFromTop) => Input.mousePosition = new Vector3(x, Screen.height - yFromTop, 0);
        public static void MouseButton(bool pressed)
        {
            if (Input.mouseHeld[0] == pressed) return;
            Input.mouseHeld[0] = pressed;
            (pressed ? Input.mouseDown : Input.mouseUp)[0] = true;
        }
        public static void ClickGui(string label) => guiClick = label;

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !quitRequested; i++) Step();
        }

        public static void Step()
        {
            frameCount++;
            // Every frame lasts a fixed 1/30 s scaled by timeScale, whereas Unity's deltaTime
            // follows the real time each frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            foreach (var b in live)
                if (!b.started && b.enabled && Alive(b))
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
                }
            Triggers();
            foreach (var b in live) if (b.started && b.enabled && Alive(b)) Call(b, "Update");
            foreach (var mb in live.OfType<MonoBehaviour>())
                foreach (var co in mb.coroutines.ToList())
                    if (!co.done && Alive(mb) && Ready(co)) Resume(co);
            foreach (var a in live.OfType<Animation>()) if (a.enabled && Alive(a)) a.Advance(Time.deltaTime);
            foreach (var b in live) if (b.started && b.enabled && Alive(b)) Call(b, "LateUpdate");
            guiDrawn = new List<string>();
            foreach (var b in live) if (b.started && b.enabled && Alive(b)) Call(b, "OnGUI");
            guiShown = guiDrawn; guiClick = null;
            DestroyPending();
            Input.down.Clear(); Input.up.Clear(); Array.Clear(Input.mouseDown); Array.Clear(Input.mouseUp);
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                ClearScene();
                Print("Application.LoadLevel " + level);
                LevelLoader?.Invoke(level);
            }
        }

        static bool Alive(Component c) => !c.destroyed && !c.go.destroyed && c.go.activeInHierarchy;

        // ---- scene bookkeeping ----
        internal static void Register(GameObject g) { g.inScene = true; scene.Add(g); }

        internal static void Unregister(GameObject g)
        {
            g.inScene = false;
            scene.Remove(g);
            foreach (var child in g.transform.children) Unregister(child.gameObject);
        }

        internal static void Destroy(Object obj) { if (!ReferenceEquals(obj, null)) toDestroy.Add(obj); }

        static void DestroyPending()
        {
            var pending = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var obj in pending)
            {
                if (obj is GameObject g) { g.transform.parent?.children.Remove(g.transform); Kill(g); }
                else if (obj is Component c && !(c is Transform)) { c.destroyed = true; StopCoroutines(c); c.go.components.Remove(c); }
            }
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
            foreach (var c in g.components) { c.destroyed = true; StopCoroutines(c); }
            foreach (var child in g.transform.children) Kill(child.gameObject);
        }

        static void StopCoroutines(Component c) { if (c is MonoBehaviour mb) foreach (var co in mb.coroutines) co.done = true; }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            foreach (var b in g.components.OfType<Behaviour>())
            {
                if (b.enabled) Call(b, nowActive ? "OnEnable" : "OnDisable");
                if (!nowActive) StopCoroutines(b);
            }
            foreach (var child in g.transform.children)
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        // ---- Instantiate ----
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                foreach (var f in Fields(c.GetType()))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            foreach (var c in map.Values.OfType<MonoBehaviour>()) Awaken(c);
            return copy;
        }

        static GameObject CloneTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, layer = o.layer, activeSelfFlag = o.activeSelfFlag };
            var t = g.transform;
            t.localPosition = o.transform.localPosition; t.localRotation = o.transform.localRotation; t.localScale = o.transform.localScale;
            if (parent != null) { t.SetParentKeepLocal(parent); }
            map[o] = g; map[o.transform] = t;
            foreach (var c in o.components.Where(c => !(c is Transform)))
            {
                var c2 = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                c2.go = g;
                c2.CopyFrom(c);
                if (c2 is Behaviour b) b.started = false;
                if (c2 is MonoBehaviour mb) mb.coroutines = new List<Coroutine>();
                g.components.Add(c2);
                map[c] = c2;
            }
            foreach (var child in o.transform.children) CloneTree(child.gameObject, t, map);
            return g;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        // ---- the Inspector's defaults, Main/Awake ----
        internal static void SerializationDefaults(Component c)
        {
            foreach (var f in Fields(c.GetType()))
            {
                if (f.IsInitOnly || f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                var ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(ft));
            }
        }

        internal static void Awaken(Component c)
        {
            if (!c.go.inScene || !(c is MonoBehaviour)) return;
            Call(c, "Main");
            Call(c, "Awake");
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine };
            owner.coroutines.Add(co);
            Resume(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.startedFrame >= frameCount) return false;
            return co.waiting switch
            {
                WaitForSeconds _ => Time.time >= co.resumeAt - 1e-5f,
                Coroutine inner => inner.done,
                _ => true,
            };
        }

        static void Resume(Coroutine co)
        {
            co.startedFrame = frameCount;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
                co.waiting = co.routine.Current;
                if (co.waiting is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            }
            catch (Exception e) { co.done = true; Report(e); }
        }

        // ---- messages ----
        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null; t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && list.All(k => k.GetBaseDefinition() != m.GetBaseDefinition())));
            return methods[(type, name)] = list.ToArray();
        }

        internal static object Call(Component c, string name)
        {
            var m = Methods(c.GetType(), name).FirstOrDefault(k => k.GetParameters().Length == 0);
            return m == null ? null : Invoke(c, m, null);
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e) =>
            Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());

        internal static void Send(GameObject g, string name, object value, bool hasValue)
        {
            if (!g.activeInHierarchy || !Deliver(g, name, value, hasValue)) Print("[error] SendMessage " + name + " has no receiver!");
        }

        internal static bool Deliver(GameObject g, string name, object value, bool hasValue)
        {
            bool received = false;
            foreach (var c in g.components.ToList())
            {
                if (c.destroyed) continue;
                var found = Methods(c.GetType(), name);
                if (found.Length == 0) continue;
                received = true;
                var m = found.FirstOrDefault(k => k.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    var p = m.GetParameters()[0].ParameterType;
                    if (!hasValue) { Print("[error] Failed to call function " + name + " of class " + c.GetType().Name + ": it requires 1 parameter"); continue; }
                    if (value == null ? p.IsValueType : !p.IsInstanceOfType(value))
                    {
                        if (value is int i && p == typeof(float)) value = (float)i;
                        else { Print("[error] Failed to call function " + name + " of class " + c.GetType().Name + ": a " + value?.GetType().Name + " does not go into " + p.Name); continue; }
                    }
                    args = new[] { value };
                }
                if (Invoke(c, m, args) is IEnumerator routine && c is MonoBehaviour mb && Alive(mb)) StartCoroutine(mb, routine);
            }
            return received;
        }

        // ---- triggers ----
        static void Triggers()
        {
            var colliders = Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled && !c.destroyed).ToList();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i]; var b = colliders[j];
                    // Any pair in which one box is a trigger reports enter and exit in this stub,
                    // with no Rigidbody required, unlike Unity, which sends trigger messages only
                    // when one of the two objects has a Rigidbody; only BoxColliders are tested.
                    if (!a.isTrigger && !b.isTrigger || a.go == b.go) continue;
                    bool overlap = Overlap(a, b), was = touching.Contains((a, b));
                    if (overlap == was) continue;
                    if (overlap) touching.Add((a, b)); else touching.Remove((a, b));
                    var message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    Deliver(a.go, message, b, true);
                    Deliver(b.go, message, a, true);
                }
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            // Boxes are compared as axis-aligned from position and lossyScale, so rotation is
            // ignored, unlike Unity's colliders, which turn with their transform.
            Vector3 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            var ca = a.transform.position + Vector3.Scale(sa, a.center);
            var cb = b.transform.position + Vector3.Scale(sb, b.center);
            var ha = Vector3.Scale(sa, a.size) / 2; var hb = Vector3.Scale(sb, b.size) / 2;
            return Math.Abs(ca.x - cb.x) <= Math.Abs(ha.x) + Math.Abs(hb.x)
                && Math.Abs(ca.y - cb.y) <= Math.Abs(ha.y) + Math.Abs(hb.y)
                && Math.Abs(ca.z - cb.z) <= Math.Abs(ha.z) + Math.Abs(hb.z);
        }
    }
}
