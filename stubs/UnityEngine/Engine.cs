// Stand-in for the Unity engine: the player loop, scenes, resources, time, input, settings and the
// application. EngineHost is the host surface that the start and the tests drive; the game does
// not call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> live = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static bool buildingAsset;
        static int deferWake;
        static float fixedTime;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loadedResources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static bool pendingAdditive;
        static AsyncOperation pendingOperation;
        static string prefsFile = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        /// <summary>
        /// Exceptions that game code threw in a message; Unity logs them and goes on.
        /// </summary>
        public static int exceptionCount;
        public static bool quitRequested;

        /// <summary>
        /// The file that keeps PlayerPrefs between runs.
        /// </summary>
        public static string PrefsFile
        {
            get { return prefsFile; }
            set { prefsFile = value; PlayerPrefs.values = null; }
        }

        public static IEnumerable<GameObject> Objects { get { return live.Where(g => g.activeInHierarchy); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>
        /// The object is built once, on the first Resources.Load of its path, as an asset: it is not in
        /// the scene and its scripts do not run.
        /// </summary>
        public static void RegisterResource(string path, Func<Object> build) { resources[path] = build; }

        /// <summary>
        /// Loads the first scene at once, without running a frame.
        /// </summary>
        public static void Start(string firstScene)
        {
            Application.LoadLevel(firstScene);
            EndOfFrame();
        }

        /// <summary>
        /// One frame: touches, Start, FixedUpdate and physics at fixedDeltaTime, Update, LateUpdate,
        /// then destroys and scene loads.
        /// </summary>
        public static void Step(float seconds = 0.02f)
        {
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            float delta = seconds * Time.timeScale;
            Input.BeginFrame();
            RunStarts();
            fixedTime += delta;
            // There is no cap like Unity's Time.maximumDeltaTime, so a long step runs every fixed
            // step it covers. For example, Step(1) at timeScale 1 gives fifty FixedUpdates.
            while (fixedTime >= Time.fixedDeltaTime - 1E-05f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = delta;
            RunStarts();
            Broadcast("Update");
            Broadcast("LateUpdate");
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1E-04f; t += 0.02f)
            {
                Step();
            }
        }

        public static void Touch(int fingerId, float x, float y) { Input.held[fingerId] = new Vector2(x, y); }

        public static void Lift(int fingerId)
        {
            if (Input.held.Remove(fingerId))
            {
                Input.lifted.Add(fingerId);
            }
        }

        /// <summary>
        /// Sends an application message such as OnApplicationFocus to every running behaviour.
        /// </summary>
        public static void SendApplicationMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                Call(b, methodName, value);
            }
        }

        /// <summary>
        /// Forgets every object, scene, resource and input, for a fresh start.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in live.ToArray())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            live.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            resources.Clear();
            loadedResources.Clear();
            pendingScene = null;
            Input.held.Clear();
            Input.lifted.Clear();
            Input.BeginFrame();
            Time.timeScale = 1;
            Time.unscaledTime = fixedTime = 0;
            Application.loadedLevelName = "";
            quitRequested = false;
            exceptionCount = 0;
        }

        internal static void RequestLoad(string name, bool additive, AsyncOperation operation)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
            pendingAdditive = additive;
            pendingOperation = operation;
        }

        /// <summary>
        /// Builds a prefab: objects made by build are assets, outside the scene, and their scripts
        /// do not run.
        /// </summary>
        public static T Asset<T>(Func<T> build)
        {
            bool outer = buildingAsset;
            buildingAsset = true;
            try
            {
                return build();
            }
            finally
            {
                buildingAsset = outer;
            }
        }

        internal static Object LoadResource(string path)
        {
            Object asset;
            if (!loadedResources.TryGetValue(path, out asset) && resources.ContainsKey(path))
            {
                asset = loadedResources[path] = Asset(resources[path]);
            }
            return asset;
        }

        static void EndOfFrame()
        {
            Object[] doomed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object o in doomed)
            {
                DestroyNow(o);
            }
            if (pendingScene == null)
            {
                return;
            }
            string name = pendingScene;
            pendingScene = null;
            if (!pendingAdditive)
            {
                foreach (GameObject g in live.Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray())
                {
                    DestroyNow(g);
                }
                Application.loadedLevelName = name;
            }
            deferWake++;
            try
            {
                scenes[name]();
            }
            finally
            {
                deferWake--;
            }
            foreach (GameObject g in live.Where(g => g.transform.parent == null).ToArray())
            {
                Wake(g);
            }
            if (pendingOperation != null)
            {
                pendingOperation.isDone = true;
            }
            // The new scene's objects have had Start before its first frame is shown and touched.
            RunStarts();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            GameObject g = o as GameObject;
            if (g == null)
            {
                Retire((Component)o);
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            foreach (Transform t in g.transform.Hierarchy().ToArray())
            {
                Array.ForEach(t.gameObject.components.ToArray(), Retire);
                t.gameObject.destroyed = true;
                live.Remove(t.gameObject);
            }
            if (g.transform.parent != null)
            {
                g.transform.parent.children.Remove(g.transform);
            }
        }

        /// <summary>
        /// OnDestroy for a script that woke, then the component counts as destroyed.
        /// </summary>
        static void Retire(Component c)
        {
            // Unity calls OnDisable before OnDestroy on an enabled script that is destroyed. Here
            // only OnDestroy runs.
            if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
            {
                Call((MonoBehaviour)c, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        /// <summary>
        /// Awake, then OnEnable, for each script of the active hierarchy that has not woken yet; a
        /// sound source set to play on awake starts.
        /// </summary>
        internal static void Wake(GameObject g)
        {
            if (deferWake > 0)
            {
                return;
            }
            foreach (Transform t in g.transform.Hierarchy().ToArray())
            {
                foreach (AudioSource s in t.gameObject.components.OfType<AudioSource>().Where(s => !s.awoken && t.gameObject.activeInHierarchy))
                {
                    s.awoken = true;
                    if (s.playOnAwake && s.enabled)
                    {
                        s.Play();
                    }
                }
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.awoken = true;
                        Call(b, "Awake", null);
                        if (b.enabled)
                        {
                            Call(b, "OnEnable", null);
                        }
                    }
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return live.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.awoken && b.isActiveAndEnabled && !b.destroyed);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToArray())
            {
                if (b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
        }

        static void Broadcast(string methodName)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToArray())
            {
                if (b.isActiveAndEnabled && !b.destroyed)
                {
                    Call(b, methodName, null);
                }
            }
        }

        /// <summary>
        /// Calls a message by name, private methods included; like Unity, an exception is logged and
        /// the frame goes on.
        /// </summary>
        internal static void Call(MonoBehaviour b, string methodName, object value)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + methodName;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                exceptionCount++;
                Console.WriteLine("Exception in " + type.Name + "." + methodName + ": " + e.InnerException);
            }
        }

        /// <summary>
        /// Copies a whole hierarchy with its scripts' fields; references to objects inside the
        /// original point at the copy's own parts.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position = null, Quaternion? rotation = null)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            deferWake++;
            GameObject root;
            try
            {
                root = CloneTree(source, null, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                root.transform.localPosition = position ?? source.transform.position;
                root.transform.localRotation = rotation ?? source.transform.rotation;
            }
            finally
            {
                deferWake--;
            }
            Wake(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { layer = source.layer, tag = source.tag, activeSelfValue = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                t.SetParentRaw(parent);
            }
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, t, map);
            }
            return copy;
        }

        static readonly object Skip = new object();

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity's Instantiate copies only serialized fields, which are public ones or
                    // those marked SerializeField. This copies private fields too, so a copy keeps
                    // the original's run-time private state.
                    if (f.IsNotSerialized)
                    {
                        continue;
                    }
                    object value = typeof(Delegate).IsAssignableFrom(f.FieldType) ? Wiring((Delegate)f.GetValue(from)) : Map(f.GetValue(from), map);
                    if (value != Skip)
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        /// <summary>
        /// The handlers that the scene's maker wired (lambdas and static methods), which a copy keeps
        /// as Unity keeps an editor's wiring; scripts' own methods added at run time are not copied.
        /// </summary>
        static Delegate Wiring(Delegate handlers)
        {
            return handlers == null ? null : Delegate.Combine(handlers.GetInvocationList().Where(d => !(d.Target is Object)).ToArray());
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value is ValueType)
            {
                return value;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object v = Map(array.GetValue(i), map);
                    copy.SetValue(v == Skip ? null : v, i);
                }
                return copy;
            }
            if (value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object v in (IList)value)
                {
                    object m = Map(v, map);
                    copy.Add(m == Skip ? null : m);
                }
                return copy;
            }
            // An instance of any other class is left as the copy's constructor made it. Unity
            // would copy a field of a Serializable class by value.
            return Skip;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float unscaledTime;
        public static float timeScale = 1f;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0,
        UpArrow = 273
    }

    /// <summary>
    /// Touches as the host feeds them: a new finger is Began, then Moved or Stationary, and Ended
    /// for one frame after it is lifted. The host has no keyboard, so no key is ever down.
    /// </summary>
    public static class Input
    {
        internal static Dictionary<int, Vector2> held = new Dictionary<int, Vector2>();
        internal static HashSet<int> lifted = new HashSet<int>();
        static Dictionary<int, Vector2> last = new Dictionary<int, Vector2>();
        static List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return false; }

        internal static void BeginFrame()
        {
            touches = held.Select(f => new Touch
            {
                fingerId = f.Key,
                position = f.Value,
                phase = !last.ContainsKey(f.Key) ? TouchPhase.Began : last[f.Key] == f.Value ? TouchPhase.Stationary : TouchPhase.Moved
            }).ToList();
            foreach (int id in lifted.Where(last.ContainsKey))
            {
                touches.Add(new Touch { fingerId = id, position = last[id], phase = TouchPhase.Ended });
            }
            last = new Dictionary<int, Vector2>(held);
            lifted.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed here. In Unity they report the real screen or window.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public class AsyncOperation
    {
        public bool isDone;
        /// <summary>
        /// Here progress is only 0 or 1, and the load finishes at the end of the frame. In Unity
        /// progress rises while the scene loads, and the operation has allowSceneActivation, which
        /// this stub lacks.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public static class Application
    {
        public static string loadedLevelName = "";

        /// <summary>
        /// Scene loads happen at the end of the frame; a name that no scene is registered under is
        /// logged and nothing loads.
        /// </summary>
        public static void LoadLevel(string name) { EngineHost.RequestLoad(name, false, null); }
        public static void LoadLevelAdditive(string name) { EngineHost.RequestLoad(name, true, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            EngineHost.RequestLoad(name, false, operation);
            return operation;
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            EngineHost.RequestLoad(name, true, operation);
            return operation;
        }

        /// <summary>
        /// Unity closes the player. Here only a flag is set for the host to read, and OpenURL
        /// prints the address instead of opening it.
        /// </summary>
        public static void Quit() { EngineHost.quitRequested = true; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return EngineHost.LoadResource(path); }

        /// <summary>
        /// Art that is not here (sounds, sprites) comes back as a blank placeholder of that name.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = EngineHost.LoadResource(path) as T;
            if (asset == null && (typeof(T) == typeof(AudioClip) || typeof(T) == typeof(Sprite)))
            {
                asset = new T { name = path.Substring(path.LastIndexOf('/') + 1) };
            }
            return asset;
        }
    }

    /// <summary>
    /// Settings kept in EngineHost.PrefsFile, written on every change so they outlive the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(EngineHost.PrefsFile))
                    {
                        foreach (string line in File.ReadAllLines(EngineHost.PrefsFile))
                        {
                            int tab = line.IndexOf('\t');
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            int i;
            // Values are stored as text without their type, so a number set with SetString comes
            // back from GetInt. Unity keeps each key's type and would give defaultValue.
            return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(EngineHost.PrefsFile, Values.Select(kv => kv.Key + "\t" + kv.Value));
        }

    }
}
