// Stand-in of the Unity engine (UnityEngine.GameObject) for this build: components, activation, lookup by name, path and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        internal int m_Layer;
        internal string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
            PlayerLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        // An object that is not in the scene (asset) or one being built by the engine.
        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            m_IsAsset = isAsset;
            Transform t = new Transform();
            t.m_GameObject = this;
            m_Components.Add(t);
        }

        internal static GameObject CreateAsset(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform
        {
            get { return m_Components.Count > 0 ? m_Components[0] as Transform : null; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored, while Unity rejects a layer outside 0 to 31 with an error.
            set { m_Layer = value; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Null becomes Untagged and any other string is accepted, unlike Unity, which throws
            // for a tag not defined in the tag manager.
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || !m_ActiveSelf)
                {
                    return false;
                }
                Transform p = transform.m_Parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                return;
            }
            m_ActiveSelf = value;
            RefreshHierarchy();
        }

        // Re-evaluates Awake/OnEnable/OnDisable for every behaviour below (and on) this object.
        internal void RefreshHierarchy()
        {
            if (m_IsAsset || PlayerLoop.LifecycleSuspended)
            {
                return;
            }
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.RefreshState();
                }
            }
            foreach (Transform child in transform.m_Children.ToArray())
            {
                child.gameObject.RefreshHierarchy();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || m_Destroyed)
            {
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return transform;
            }
            foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent req = (RequireComponent)attr;
                // Only two required types are checked, while Unity's RequireComponent can name
                // three.
                foreach (Type t in new[] { req.m_Type0, req.m_Type1 })
                {
                    if (t != null && t != componentType && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            // There is no DisallowMultipleComponent check, so another instance is always added,
            // where Unity refuses a second one.
            Component comp = (Component)Activator.CreateInstance(componentType, true);
            comp.m_GameObject = this;
            m_Components.Add(comp);
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null && !m_IsAsset)
            {
                PlayerLoop.Register(mb);
                mb.RefreshState();
            }
            return comp;
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.m_GameObject = this;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalScale = old.m_LocalScale;
            t.m_EulerAngles = old.m_EulerAngles;
            t.m_Parent = old.m_Parent;
            t.m_Children.AddRange(old.m_Children);
            foreach (Transform child in t.m_Children)
            {
                child.m_Parent = t;
            }
            if (t.m_Parent != null)
            {
                int i = t.m_Parent.m_Children.IndexOf(old);
                t.m_Parent.m_Children[i] = t;
            }
            old.m_Children.Clear();
            old.m_Destroyed = true;
            m_Components[0] = t;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.CollectInChildren(list, includeInactive);
            }
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && (!rooted || t.m_Parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag just finds nothing and gives null here, while Unity throws for a
            // tag that is not defined.
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (go.activeInHierarchy && go.m_Tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            CollectAll(all);
            // OnDisable for what was running, then OnDestroy, children first like the engine's teardown.
            for (int i = all.Count - 1; i >= 0; i--)
            {
                foreach (Component c in all[i].m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        mb.TearDown();
                    }
                }
            }
            Transform parent = transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(transform);
                transform.m_Parent = null;
            }
            foreach (GameObject go in all)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
        }

        internal void CollectAll(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.CollectAll(list);
            }
        }
    }
}
