// Stand-in for Unity's GameObject, Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool prefab;
        internal bool awakened;

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag not defined in the Tag
        /// Manager is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
            Engine.Add(this);
        }

        internal GameObject(string name, bool detached)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelfValue && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        internal bool IsPrefab
        {
            get { return transform.root.gameObject.prefab; }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue)
            {
                return;
            }
            List<GameObject> hierarchy = new List<GameObject>();
            Collect(hierarchy);
            List<bool> before = hierarchy.ConvertAll(go => go.activeInHierarchy);
            activeSelfValue = value;
            for (int i = 0; i < hierarchy.Count; i++)
            {
                if (before[i] != hierarchy[i].activeInHierarchy)
                {
                    if (before[i])
                    {
                        hierarchy[i].Deactivated();
                    }
                    else
                    {
                        hierarchy[i].Activated();
                    }
                }
            }
        }

        internal void Collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(list);
            }
        }

        internal void Activated()
        {
            if (Engine.building || IsPrefab)
            {
                return;
            }
            awakened = true;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && activeInHierarchy)
                {
                    b.Activate();
                }
            }
        }

        internal void Deactivated()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awakeCalled)
                {
                    b.StopAllCoroutines();
                    if (b.enabled)
                    {
                        b.Send("OnDisable");
                    }
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is RectTransform)
            {
                ((Transform)c).Replace(transform);
                components.RemoveAt(0);
                components.Remove(c);
                components.Insert(0, c);
            }
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !Engine.building && !IsPrefab && activeInHierarchy)
            {
                b.Activate();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type && !c.destroyed);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            List<GameObject> hierarchy = new List<GameObject>();
            Collect(hierarchy);
            foreach (GameObject go in hierarchy)
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T && !c.destroyed)
                        {
                            found.Add((T)(object)c);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// An undefined tag simply finds nothing here, while Unity throws for a tag not defined in
        /// the Tag Manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue)
                {
                    return;
                }
                enabledValue = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.awakeCalled && gameObject.activeInHierarchy)
                {
                    b.Send(value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal object waitingFor;
        internal bool done;
        internal int frame;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakeCalled;
        internal bool startCalled;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<Engine.Invocation> invocations = new List<Engine.Invocation>();

        internal void Activate()
        {
            if (!awakeCalled)
            {
                awakeCalled = true;
                Send("Awake");
            }
            if (enabled && gameObject.activeInHierarchy && !destroyed)
            {
                Send("OnEnable");
            }
        }

        internal object Send(string message, params object[] args)
        {
            MethodInfo m = Engine.FindMethod(GetType(), message, args.Length);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.routine = routine;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Engine.Advance(this, c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Send(methodName));
        }

        internal void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines)
            {
                c.done = true;
            }
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            invocations.Add(new Engine.Invocation(methodName, Time.time + time, -1));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Engine.Invocation(methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke(string methodName)
        {
            invocations.RemoveAll(i => i.method == methodName);
        }
    }
}
