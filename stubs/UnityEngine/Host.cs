// Stand-in for the Unity engine (UnityEngine): the engine's loop, and the few calls that a host
// (the example, the tests) makes in Unity's place: set the data folder, make prefabs, touch, run frames, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float wakeAt;
        internal int frame;
        internal bool done;
    }

    // Frames run on simulated time: each lasts FrameTime, scaled by Time.timeScale.
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static List<string> Labels = new List<string>();
        public static List<string> Logs = new List<string>();

        private class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public Object victim;
            public float at;
            public float repeat;
        }

        private static List<GameObject> objects = new List<GameObject>();
        private static List<GameObject> toAwaken = new List<GameObject>();
        private static List<Object> toDestroy = new List<Object>();
        private static List<Coroutine> coroutines = new List<Coroutine>();
        private static List<Timer> timers = new List<Timer>();
        private static HashSet<long> overlaps = new HashSet<long>();
        private static string levelToLoad;
        private static bool inFrame;
        private static bool touched;
        private static int frameCount;

        public static string DataPath
        {
            get { return Application.persistentDataPath; }
            set { Directory.CreateDirectory(value); Application.persistentDataPath = value; }
        }

        // An object that is not in the scene, to be cloned with Instantiate.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static void Touch(float x, float y)
        {
            touched = true;
            Input.mousePosition = new Vector3(x, y, 0);
        }

        public static void Release()
        {
            touched = false;
        }

        // Runs frames for the simulated seconds, or until the condition holds; says whether it held.
        public static bool Run(float seconds, Func<bool> until = null)
        {
            for (float t = 0; t < seconds; t += FrameTime)
            {
                if (until != null && until()) return true;
                Step();
            }
            return until != null && until();
        }

        public static void Step()
        {
            inFrame = true;
            frameCount++;
            // Each frame runs FixedUpdate and physics once, or not at all when timeScale is 0;
            // Unity instead steps FixedUpdate on its own fixed interval, zero or more times per
            // frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = touched && !Input.held;
            Input.up = !touched && Input.held;
            Input.held = touched;

            foreach (GameObject go in toAwaken.ToArray()) awakenTree(go);
            toAwaken.Clear();
            foreach (MonoBehaviour b in behaviours(false))
            {
                if (alive(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            if (Time.timeScale > 0)
            {
                each("FixedUpdate");
                physics();
            }
            // Step calls no LateUpdate, which Unity calls after Update, and it calls OnGUI only
            // once, where Unity calls it for each GUI event in a frame.
            each("Update");
            runCoroutines();
            runTimers();
            Labels.Clear();
            each("OnGUI");
            endFrame();
            inFrame = false;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in behaviours(false)) Call(b, "OnApplicationQuit", null);
        }

        // Ends the scene: every object goes, kept ones too, as when the game is closed.
        public static void Reset()
        {
            inFrame = true;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null) destroyNow(go);
            }
            inFrame = false;
            objects.Clear();
            toAwaken.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            timers.Clear();
            overlaps.Clear();
            Labels.Clear();
            Logs.Clear();
            levelToLoad = null;
            Application.loadedLevelName = null;
            Time.timeScale = 1;
            touched = false;
            Input.held = false;
        }

        internal static List<GameObject> FindAll(Predicate<GameObject> match)
        {
            return objects.FindAll(go => !go.destroyed && match(go));
        }

        internal static GameObject GameObjectOf(Object o)
        {
            GameObject go = o as GameObject;
            return go != null ? go : ((Component)o).gameObject;
        }

        internal static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        internal static void Spawn(GameObject go)
        {
            setLive(go, true);
            Awaken(go);
        }

        // A live object put under a prefab becomes part of the prefab.
        internal static void Adopt(GameObject child, GameObject parent)
        {
            if (!parent.live && child.live) setLive(child, false);
        }

        // Awake runs when an object comes alive and active; objects the host makes between frames
        // come alive at the next frame, as a loaded scene's objects do.
        internal static void Awaken(GameObject go)
        {
            if (!go.live) return;
            if (inFrame) awakenTree(go);
            else toAwaken.Add(go);
        }

        /// <summary>
        /// Copies only public instance fields, remapping any references that point into the copied
        /// tree; Unity's Instantiate copies serialized fields instead, including private ones
        /// marked SerializeField, and skips NonSerialized ones.
        /// </summary>
        internal static T Clone<T>(T original) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = copyTree(GameObjectOf(original), map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Transform || pair.Key is GameObject) continue;
                for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        Object reference = value as Object;
                        if (reference != null && map.ContainsKey(reference)) value = map[reference];
                        f.SetValue(pair.Value, value);
                    }
                }
            }
            Spawn(copy);
            return (T)map[original];
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            if (delay > 0)
            {
                Timer t = new Timer();
                t.victim = obj;
                t.at = Time.time + delay;
                timers.Add(t);
            }
            else if (!toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            Timer t = new Timer();
            t.owner = owner;
            t.method = method;
            t.at = Time.time + time;
            t.repeat = repeat;
            timers.Add(t);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => (object)t.owner == owner && (method == null || t.method == method));
        }

        // Calls a method by name, private ones too, with the argument if it takes one.
        internal static object Call(Component target, string method, object arg)
        {
            MethodInfo m = find(target.GetType(), method);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static bool Broadcast(GameObject go, string method, object arg)
        {
            if (!go.activeInHierarchy) return false;
            bool found = message(go, method, arg);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                found |= Broadcast(go.transform.GetChild(i).gameObject, method, arg);
            }
            return found;
        }

        private static bool message(GameObject go, string method, object arg)
        {
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed && find(c.GetType(), method) != null)
                {
                    found = true;
                    Call(c, method, arg);
                }
            }
            return found;
        }

        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        private static MethodInfo find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1) found = m;
                }
            }
            methods[key] = found;
            return found;
        }

        private static void setLive(GameObject go, bool live)
        {
            go.live = live;
            if (live) objects.Add(go);
            else objects.Remove(go);
            for (int i = 0; i < go.transform.childCount; i++) setLive(go.transform.GetChild(i).gameObject, live);
        }

        private static void awakenTree(GameObject go)
        {
            if (!go.live || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++) awakenTree(go.transform.GetChild(i).gameObject);
        }

        private static GameObject copyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                copyTree(source.transform.GetChild(i).gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        private static bool alive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> behaviours(bool startedOnly)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in FindAll(g => g.activeInHierarchy))
            {
                foreach (Component c in go.components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.awoken && (b.started || !startedOnly)) list.Add(b);
                }
            }
            return list;
        }

        private static void each(string method)
        {
            foreach (MonoBehaviour b in behaviours(true))
            {
                if (alive(b)) Call(b, method, null);
            }
        }

        // Bodies move by their velocity; colliders that come to overlap both get OnTriggerEnter2D.
        private static void physics()
        {
            // Any two enabled colliders whose bounds meet get the message, with no trigger setting
            // or rigidbody required, unlike Unity. This stub sends no OnTriggerStay2D,
            // OnTriggerExit2D or collision messages.
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in FindAll(g => g.activeInHierarchy))
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null) go.transform.position = go.transform.position + (Vector3)(body.velocity * Time.deltaTime);
                Collider2D c = go.GetComponent<Collider2D>();
                if (c != null && c.enabled) colliders.Add(c);
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider2D> entered = new List<Collider2D>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (!colliders[i].bounds.Intersects(colliders[j].bounds)) continue;
                    long key = (long)Math.Min(colliders[i].id, colliders[j].id) << 32 | (long)Math.Max(colliders[i].id, colliders[j].id);
                    now.Add(key);
                    if (!overlaps.Contains(key))
                    {
                        entered.Add(colliders[i]);
                        entered.Add(colliders[j]);
                    }
                }
            }
            overlaps = now;
            for (int i = 0; i < entered.Count; i += 2)
            {
                message(entered[i].gameObject, "OnTriggerEnter2D", entered[i + 1]);
                message(entered[i + 1].gameObject, "OnTriggerEnter2D", entered[i]);
            }
        }

        private static void advance(Coroutine c)
        {
            try
            {
                if (c.routine == null || !c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            WaitForSeconds w = c.wait as WaitForSeconds;
            if (w != null) c.wakeAt = Time.time + w.seconds;
        }

        private static void runCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                Coroutine inner = c.wait as Coroutine;
                // A yielded WWW counts as finished at the next pass, while Unity resumes the
                // coroutine only when the download has completed.
                bool ready = c.wait is WaitForSeconds ? Time.time >= c.wakeAt
                    : inner != null ? inner.done
                    : c.wait is WWW || frameCount > c.frame;
                if (ready) advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void runTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (Time.time < t.at) continue;
                bool destroys = (object)t.victim != null;
                if (destroys || t.owner.destroyed || t.repeat <= 0)
                {
                    timers.Remove(t);
                }
                else
                {
                    t.at += t.repeat;
                }
                if (destroys) Destroy(t.victim, 0);
                else if (!t.owner.destroyed) Call(t.owner, t.method, null);
            }
        }

        private static void endFrame()
        {
            while (toDestroy.Count > 0)
            {
                Object[] batch = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in batch) destroyNow(o);
            }
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && !go.kept) destroyNow(go);
                }
                Application.loadedLevelName = level;
            }
        }

        private static void destroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            for (int i = go.transform.childCount - 1; i >= 0; i--) destroyNow(go.transform.GetChild(i).gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy", null);
                c.destroyed = true;
            }
            go.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
        }
    }
}
