// Stand-in for Unity's player loop and scene manager: what the host drives (scenes it builds, frames it steps).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every step advances time by this fixed 1/60 s, times timeScale, unlike Unity, where
        /// Time.deltaTime is the measured length of the real frame.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        internal static bool building;
        static List<GameObject> objects = new List<GameObject>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<string> sceneNames = new List<string>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<Action> posted = new List<Action>();
        static HashSet<Collider2D[]> contacts = new HashSet<Collider2D[]>();
        static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOperation;
        internal static string activeScene = "";
        internal static int frameCount;

        internal class Invocation
        {
            public string method;
            public float due;
            public float repeat;

            public Invocation(string method, float due, float repeat)
            {
                this.method = method;
                this.due = due;
                this.repeat = repeat;
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!builders.ContainsKey(name))
            {
                sceneNames.Add(name);
            }
            builders[name] = build;
        }

        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            List<GameObject> hierarchy = new List<GameObject>();
            go.Collect(hierarchy);
            objects.RemoveAll(hierarchy.Contains);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            destroys.Clear();
            posted.Clear();
            contacts.Clear();
            pendingScene = null;
            activeScene = "";
            Time.time = 0;
            Time.timeScale = 1;
            Application.isQuitting = false;
            Input.Clear();
            AndroidActivity.Current.Reset();
            PlayerPrefs.Load();
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!builders.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            contacts.Clear();
            activeScene = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.awakened && go.activeInHierarchy)
                {
                    go.Activated();
                }
            }
            DestroyDue();
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            pendingOperation = operation;
        }

        internal static string SceneName(int index)
        {
            if (index < 0 || index >= sceneNames.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return sceneNames[index];
        }

        internal static int SceneIndex(string name)
        {
            return sceneNames.IndexOf(name);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NewFrame();
            Action[] actions = posted.ToArray();
            posted.Clear();
            foreach (Action action in actions)
            {
                action();
            }
            List<MonoBehaviour> behaviours = Behaviours();
            Predicate<MonoBehaviour> due = b => !b.startCalled && b.enabled && b.awakeCalled && b.gameObject.activeInHierarchy;
            for (List<MonoBehaviour> starting = behaviours.FindAll(due); starting.Count > 0; starting = Behaviours().FindAll(due))
            {
                foreach (MonoBehaviour b in starting)
                {
                    if (due(b))
                    {
                        b.startCalled = true;
                        b.Send("Start");
                    }
                }
            }
            // 2D physics is simulated here exactly once per frame, just before Update, whereas
            // Unity steps it on the fixed timestep (0.02 s by default), which can run zero or
            // several times in one frame.
            Physics2D.Simulate(contacts);
            Broadcast(behaviours, "Update");
            foreach (MonoBehaviour b in behaviours)
            {
                foreach (Coroutine c in b.coroutines.ToArray())
                {
                    if (!c.done && Ready(c))
                    {
                        Advance(b, c);
                    }
                }
                foreach (Invocation i in b.invocations.ToArray())
                {
                    if (Time.time >= i.due && b.gameObject.activeInHierarchy && !b.destroyed)
                    {
                        if (i.repeat > 0)
                        {
                            i.due += i.repeat;
                        }
                        else
                        {
                            b.invocations.Remove(i);
                        }
                        b.Send(i.method);
                    }
                }
            }
            Broadcast(behaviours, "LateUpdate");
            DestroyDue();
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation operation = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadScene(name);
                if (operation != null)
                {
                    operation.isDone = true;
                }
            }
        }

        static void DestroyDue()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (Time.time >= d.Value)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        internal static void Post(Action action)
        {
            posted.Add(action);
        }

        static void Broadcast(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.startCalled && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
                {
                    b.Send(message);
                }
            }
        }

        public static List<GameObject> SceneObjects()
        {
            return objects.FindAll(go => !go.destroyed && !go.IsPrefab);
        }

        public static GameObject Find(string path)
        {
            return objects.Find(go => !go.destroyed && !go.IsPrefab && Path(go) == path);
        }

        public static string Path(GameObject go)
        {
            Transform parent = go.transform.parent;
            return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour && !c.destroyed)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list;
        }

        internal static void Add(GameObject go)
        {
            if (go.IsPrefab)
            {
                return;
            }
            List<GameObject> hierarchy = new List<GameObject>();
            go.Collect(hierarchy);
            foreach (GameObject g in hierarchy)
            {
                if (!objects.Contains(g))
                {
                    objects.Add(g);
                }
            }
            foreach (GameObject g in hierarchy)
            {
                if (!g.awakened && g.activeInHierarchy)
                {
                    g.Activated();
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            Tuple<Type, string, int> key = Tuple.Create(type, name, parameters);
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == parameters)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Advance(MonoBehaviour b, Coroutine c)
        {
            c.frame = frameCount;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                b.coroutines.Remove(c);
                return;
            }
            object current = c.routine.Current;
            if (current is WaitForSeconds)
            {
                c.waitingFor = Time.time + ((WaitForSeconds)current).seconds;
            }
            else if (current is IEnumerator)
            {
                c.waitingFor = b.StartCoroutine((IEnumerator)current);
            }
            else
            {
                c.waitingFor = current;
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.frame == frameCount)
            {
                return false;
            }
            if (c.waitingFor is float)
            {
                return Time.time >= (float)c.waitingFor;
            }
            if (c.waitingFor is Coroutine)
            {
                return ((Coroutine)c.waitingFor).done;
            }
            if (c.waitingFor is AsyncOperation)
            {
                return ((AsyncOperation)c.waitingFor).isDone;
            }
            // Any other yielded value, such as null or a yield instruction not tested above,
            // resumes the routine on the next frame, whereas Unity resumes WaitForEndOfFrame at
            // the end of the same frame.
            return true;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, delay > 0 ? Time.time + delay : 0));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                MonoBehaviour b = c as MonoBehaviour;
                // Destroying a single component sends only OnDisable here, whereas Unity also
                // calls OnDestroy on a MonoBehaviour that has been awakened.
                if (b != null && b.awakeCalled && b.enabled && c.gameObject.activeInHierarchy)
                {
                    b.Send("OnDisable");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            List<GameObject> hierarchy = new List<GameObject>();
            go.Collect(hierarchy);
            foreach (GameObject g in hierarchy)
            {
                if (g.activeInHierarchy)
                {
                    g.Deactivated();
                }
            }
            go.transform.SetParent(null, false);
            foreach (GameObject g in hierarchy)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
                objects.Remove(g);
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }
}
