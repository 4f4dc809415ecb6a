// Stand-in for Unity's UnityEngine.GameObject: name, tag, active state, components, Find by name
// and tag among the active scene's objects, SendMessage by method name (the engine is not rebuilt).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.AddToScene(this);
        }

        // A copy made by Instantiate: its components are added by the copier.
        internal GameObject(GameObject original, string name)
        {
            this.name = name;
            tag = original.tag;
            m_Active = original.m_Active;
            Engine.AddToScene(this);
        }

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity sends OnEnable or OnDisable when activation changes; this stub sends neither and
        /// only calls Awake, through Engine.Awaken, on components not yet awoken once the object
        /// becomes active in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_Active = value;
            if (!wasActive && activeInHierarchy) Engine.Awaken(this);
        }

        // Adding a RectTransform replaces the Transform (keeping its place in the tree), as for UI objects.
        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform) && !(transform is RectTransform))
            {
                var rect = new RectTransform();
                transform.ReplaceWith(rect);
                components[0] = rect;
                transform = rect;
            }
            if (transform is T t) return t;
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.Awaken(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.CollectInChildren(found, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        // No value is sent: a receiver taking one parameter gets null.
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo method = Engine.FindMethod(c.GetType(), methodName, 0) ?? Engine.FindMethod(c.GetType(), methodName, 1);
                if (method == null) continue;
                received = true;
                Engine.Call(method, c, method.GetParameters().Length == 0 ? null : new object[] { null });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Only the whole name is compared here, whereas Unity's Find also reads a name containing
        /// '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// Any tag string is accepted here and an unknown one just gives an empty array, unlike
        /// Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }
}
