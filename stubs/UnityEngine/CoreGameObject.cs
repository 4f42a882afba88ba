// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.owner = this;
            components.Add(t);
            if (Engine.assetDepth > 0)
                isAsset = true;
            else
                Engine.sceneObjects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is stored here, unlike Unity, which throws when a tag that is not defined in
        /// the project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parentValue;
                return activeSelfValue && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
                return;
            activeSelfValue = value;
            Engine.Activate(this);
        }

        /// <summary>
        /// A tag that is not defined simply gives false in this stub; Unity also logs an error for
        /// it.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    var rt = new RectTransform();
                    rt.owner = this;
                    rt.TakeOver(transform);
                    components[0] = rt;
                }
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Fields.FillDefaults(c, 0);
            if (c is MonoBehaviour && Engine.Live(this))
            {
                var mb = (MonoBehaviour)c;
                if (activeInHierarchy)
                {
                    mb.awoken = true;
                    Messages.Send(mb, "Awake");
                }
                Engine.Refresh(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        /// <summary>The object itself first, then its children depth first; inactive objects are skipped.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>
        /// Inactive objects are always skipped, as in Unity's default, but this stub has no
        /// includeInactive overload to include them.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            CollectInChildren(this, list);
            return list.ToArray();
        }

        private static void CollectInChildren<T>(GameObject g, List<T> list)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (Component c in g.components)
            {
                if (c is T)
                    list.Add((T)(object)c);
            }
            foreach (Transform child in g.transform.children)
                CollectInChildren(child.gameObject, list);
        }

        /// <summary>Calls the named method (public or private) on every enabled MonoBehaviour of an active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (destroyed || !activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
            {
                var mb = c as MonoBehaviour;
                // Disabled scripts are skipped here, while Unity also delivers SendMessage to
                // disabled MonoBehaviours of an active object.
                if (mb != null && mb.enabled && !mb.destroyed)
                    Messages.SendWithArgument(mb, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        /// <summary>
        /// This stub only reads the tag; in Unity a component's tag can also be set, which changes
        /// its GameObject's tag.
        /// </summary>
        public string tag
        {
            get { return owner.tag; }
        }

        internal override string GetName()
        {
            return owner == null ? "" : owner.name;
        }

        internal override void SetName(string value)
        {
            owner.name = value;
        }

        public bool CompareTag(string tag)
        {
            return owner.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                    return;
                enabledValue = value;
                if (this is MonoBehaviour)
                    Engine.Refresh((MonoBehaviour)this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;   // Awake has run
        internal bool live;     // OnEnable has run and OnDisable not since
        internal bool started;  // Start has run

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Scheduler.CancelInvokes(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var method = Messages.Find(GetType(), methodName, 0);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Scheduler.Start(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        /// <summary>Stops only the coroutines started by this method name.</summary>
        public void StopCoroutine(string methodName)
        {
            Scheduler.Stop(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Scheduler.Stop(this, null);
        }
    }

    public class ScriptableObject : Object
    {
    }
}
