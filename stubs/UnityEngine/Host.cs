// Stand-in for the Unity engine: the frame loop, scenes, assets and coroutines. These members are not
// Unity's API; the host (the example and the tests) uses them to play the part Unity plays: register
// scene builders and Resources assets, run frames of 0.02 s and press the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

#pragma warning disable SYSLIB0050 // [NonSerialized] marks the engine's own bookkeeping, which Instantiate does not copy

namespace UnityEngine
{
    public static class Host
    {
        sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal double until;
            internal bool realtime;
            internal int frame;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> assetMakers = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<string> loads = new List<string>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static List<Action> later = new List<Action>();
        static SceneData building;
        static int makingAsset, frame;
        static bool tapNext;
        static double realTime;
        internal static double scaledTime;

        /// <summary>Where log lines go as they happen.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static readonly List<string> Log = new List<string>();

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>The asset is made, as a prefab, on its first Resources.Load.</summary>
        public static void RegisterResource(string path, Func<GameObject> make) { assetMakers[path] = make; }

        /// <summary>Objects made inside build belong to no scene: they never wake or update, and
        /// Instantiate copies them.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            makingAsset++;
            try { return build(); }
            finally { makingAsset--; }
        }

        /// <summary>Loads a scene at once, as the player loads the first scene of the build.</summary>
        public static void LoadScene(string name) { Build(name); }

        /// <summary>A press of the screen during the next frame.</summary>
        public static void Tap() { tapNext = true; }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            realTime += 0.02;
            // Each frame advances both clocks by exactly 0.02 s, with the game clock scaled by
            // Time.timeScale. In Unity the frame time varies with the real frame rate.
            scaledTime += 0.02 * Time.timeScale;
            Input.pressed = tapNext;
            tapNext = false;
            Flush();
            foreach (string name in loads.ToList()) { loads.Remove(name); Build(name); }
            List<Action> answers = later;
            later = new List<Action>();
            answers.ForEach(Run);
            foreach (MonoBehaviour b in Behaviours())
                if (Ready(b) && !b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once before each Update here. Unity runs it zero, one or
            // several times per frame, as its fixed timestep requires.
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Behaviours())
                    if (Ready(b) && b.started) Call(b, step);
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame != frame && (r.realtime ? realTime : scaledTime) >= r.until - 1e-6) Advance(r);
            Flush();
            Input.pressed = false;
        }

        /// <summary>Forgets every object, scene, asset and answer, and resets the other stand-ins.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); builders.Clear(); assetMakers.Clear(); assets.Clear(); scenes.Clear();
            loads.Clear(); doomed.Clear(); routines.Clear(); later.Clear(); Log.Clear();
            frame = 0; realTime = scaledTime = 0; Time.timeScale = 1; tapNext = Input.pressed = false;
            PlayFab.PlayFabClientAPI.Reset();
            Facebook.Unity.FB.Reset();
            Purchasing.UnityPurchasing.Reset();
        }

        /// <summary>The newest active object with this name, other than except.</summary>
        public static GameObject Newest(string name, GameObject except = null)
        {
            return Live().LastOrDefault(g => g.name == name && g.activeInHierarchy && !ReferenceEquals(g, except));
        }

        /// <summary>The objects not yet destroyed: a destroyed one leaves the list when it dies.</summary>
        internal static IEnumerable<GameObject> Live() { return objects; }

        internal static void Write(string line)
        {
            Log.Add(line);
            Output?.Invoke(line);
        }

        /// <summary>Runs a script's code; an exception is logged and the frame goes on.</summary>
        internal static void Run(Action code)
        {
            try { code(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.LogException(e);
            }
        }

        /// <summary>Runs on the next frame, as the answer of an online service.</summary>
        internal static void Later(Action answer) { later.Add(answer); }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methods.TryGetValue((type, name, parameterCount), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (parameterCount < 0 || m.GetParameters().Length == parameterCount));
            return methods[(type, name, parameterCount)] = found;
        }

        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m != null) Run(() => m.Invoke(b, null));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Ready(MonoBehaviour b)
        {
            return b.awoken && b.enabled && !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;
        }

        // ---- objects ----

        internal static void Register(GameObject g)
        {
            if (makingAsset > 0) { g.asset = true; return; }
            objects.Add(g);
            g.scene = building ?? scenes.FirstOrDefault(s => s.loaded);
        }

        internal static SceneData SceneOf(GameObject g)
        {
            while (!(g.transform.parent is null)) g = g.transform.parent.gameObject;
            return g.scene;
        }

        /// <summary>Awake for the scripts of an object that has become active, outside a scene's
        /// building, and of its active children.</summary>
        internal static void Awaken(GameObject g)
        {
            if (g.asset || building != null || g.destroyed || !g.activeInHierarchy) return;
            AwakeTree(g);
        }

        static void AwakeTree(GameObject g)
        {
            if (!g.active) return;
            AwakeScripts(g);
            foreach (Transform child in g.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        static void AwakeScripts(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && g.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !doomed.Any(d => ReferenceEquals(d, obj))) doomed.Add(obj);
        }

        static void Flush()
        {
            // Neither a destroyed object nor a destroyed component has OnDisable or OnDestroy
            // called here, unlike Unity, which calls OnDestroy on the scripts it destroys.
            while (doomed.Count > 0)
            {
                Object obj = doomed[0];
                doomed.RemoveAt(0);
                // Destroying a Transform falls through both branches and silently does nothing
                // here. Unity refuses it with an error message.
                if (obj is GameObject g)
                {
                    g.transform.parent?.children.Remove(g.transform);
                    Kill(g);
                }
                else if (obj is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            routines.RemoveAll(r => r.owner.destroyed || r.owner.gameObject.destroyed);
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform.children) Kill(child.gameObject);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = Clone(source, map, pairs);
            root.name = source.name + "(Clone)";
            if (!(parent is null)) root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map);
            Awaken(root);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component made = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                map[c] = made;
                pairs.Add((c, made));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Clone(child.gameObject, map, pairs);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>Copies what Unity would serialize: every field of the engine's types, and the
        /// public and [SerializeField] fields of scripts; references into the copied hierarchy point
        /// at the copy.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (t.Assembly == typeof(Host).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain class or a Dictionary, is shared
            // by the original and the copy. Unity copies instances of serializable classes by
            // value. It leaves fields of types it cannot serialize, such as Dictionary, at the
            // copy's own initial value.
            return value;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            r.frame = frame;
            bool more = false;
            Run(() => more = r.body.MoveNext());
            if (!more) { routines.Remove(r); return; }
            object wait = r.body.Current;
            r.realtime = wait is WaitForSecondsRealtime;
            // Any other yielded value gives until 0, so the routine resumes on the next frame.
            // That includes null, WaitForEndOfFrame and a nested Coroutine. In Unity, a yielded
            // Coroutine makes the caller wait until that coroutine has finished.
            r.until = wait is WaitForSeconds w ? scaledTime + w.seconds
                : wait is WaitForSecondsRealtime rt ? realTime + rt.seconds : 0;
        }

        /// <summary>A coroutine stops when its object is no longer active.</summary>
        internal static void StopInactiveCoroutines()
        {
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        // ---- scenes and assets ----

        static void Build(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered under that name");
                return;
            }
            var scene = new SceneData { name = name };
            scenes.Add(scene);
            building = scene;
            try { Run(build); }
            finally { building = null; }
            scene.loaded = true;
            Write("Scene loaded: " + name);
            foreach (GameObject g in objects.Where(g => SceneOf(g) == scene).ToList()) AwakeScripts(g);
        }

        internal static void QueueLoad(string name) { loads.Add(name); }

        internal static SceneData FindScene(string name) { return scenes.FirstOrDefault(s => s.loaded && s.name == name); }

        /// <summary>The scene stops being loaded at once; its objects go at the end of the frame.</summary>
        internal static bool Unload(string name)
        {
            SceneData scene = FindScene(name);
            if (scene == null) return false;
            scene.loaded = false;
            scenes.Remove(scene);
            Write("Scene unloaded: " + name);
            foreach (GameObject g in objects.Where(g => g.transform.parent is null && g.scene == scene).ToList()) Destroy(g);
            return true;
        }

        internal static Object LoadResource(string path)
        {
            if (!assets.TryGetValue(path, out Object asset) && assetMakers.TryGetValue(path, out Func<GameObject> make))
                assets[path] = asset = Prefab(make);
            return asset;
        }
    }
}
