// Stand-in of the Unity engine (UnityEngine.Object, Component, Behaviour) for this build: plain objects, fake null, deferred destroy, hierarchy copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        private string m_Name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value ?? "";
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return m_Destroyed;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xRef = ReferenceEquals(x, null);
            bool yRef = ReferenceEquals(y, null);
            if (xRef && yRef)
            {
                return true;
            }
            if (yRef)
            {
                return x.m_Destroyed;
            }
            if (xRef)
            {
                return y.m_Destroyed;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !(exists == null);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        /// <summary>
        /// The allowDestroyingAssets argument is ignored here, so assets are destroyed like scene
        /// objects; Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj == null)
            {
                return;
            }
            obj.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                Transform root = go.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                root.gameObject.m_DontDestroyOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject)
            {
                return Cloner.CloneHierarchy((GameObject)original);
            }
            if (original is Component)
            {
                Component comp = (Component)original;
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                Cloner.CloneHierarchy(comp.gameObject, map);
                return map[comp];
            }
            // Any other object is copied member by member, so reference-type fields such as arrays
            // and lists stay shared with the original, whereas Unity gives the copy its own
            // serialized data.
            Object copy = (Object)original.MemberwiseClone();
            copy.m_Destroyed = false;
            copy.m_Name = original.name + "(Clone)";
            copy.OnCloned();
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        internal virtual void OnCloned()
        {
        }

        // Tears the object down at once (OnDisable/OnDestroy for scene objects).
        internal virtual void DestroyNow()
        {
            m_Destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject == null ? null : m_GameObject.transform; }
        }

        internal override string GetName()
        {
            return m_GameObject == null ? base.GetName() : m_GameObject.name;
        }

        internal override void SetName(string value)
        {
            if (m_GameObject != null)
            {
                m_GameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public T GetComponent<T>()
        {
            return m_GameObject == null ? default(T) : m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject == null ? null : m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject == null ? new T[0] : m_GameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject == null ? new T[0] : m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed)
            {
                return;
            }
            // Destroying a Transform on its own does nothing and logs nothing here, while Unity
            // logs an error and keeps the Transform.
            if (this is Transform && m_GameObject != null && !m_GameObject.m_Destroyed)
            {
                // A Transform goes only with its GameObject.
                return;
            }
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                mb.TearDown();
            }
            m_Destroyed = true;
            if (m_GameObject != null)
            {
                m_GameObject.m_Components.Remove(this);
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                {
                    mb.RefreshState();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }

    // Copies GameObject hierarchies for Instantiate.
    internal static class Cloner
    {
        public static GameObject CloneHierarchy(GameObject original)
        {
            return CloneHierarchy(original, new Dictionary<Object, Object>());
        }

        public static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> map)
        {
            List<GameObject> sources = new List<GameObject>();
            original.CollectAll(sources);
            List<GameObject> copies = new List<GameObject>();
            using (PlayerLoop.SuspendLifecycle())
            {
                foreach (GameObject src in sources)
                {
                    GameObject copy = new GameObject(src.name, false);
                    copy.m_ActiveSelf = src.m_ActiveSelf;
                    copy.m_Layer = src.m_Layer;
                    copy.m_Tag = src.m_Tag;
                    if (src.transform is RectTransform)
                    {
                        copy.ReplaceTransform(new RectTransform());
                    }
                    map[src] = copy;
                    map[src.transform] = copy.transform;
                    copies.Add(copy);
                }
                for (int i = 0; i < sources.Count; i++)
                {
                    GameObject src = sources[i];
                    GameObject copy = copies[i];
                    foreach (Component comp in src.m_Components)
                    {
                        if (comp is Transform || comp.m_Destroyed)
                        {
                            continue;
                        }
                        Component c = (Component)Activator.CreateInstance(comp.GetType(), true);
                        c.m_GameObject = copy;
                        copy.m_Components.Add(c);
                        map[comp] = c;
                    }
                }
                for (int i = 0; i < sources.Count; i++)
                {
                    GameObject src = sources[i];
                    GameObject copy = copies[i];
                    Transform st = src.transform;
                    Transform ct = copy.transform;
                    if (i > 0)
                    {
                        ct.m_Parent = (Transform)map[st.m_Parent];
                        ct.m_Parent.m_Children.Add(ct);
                        ct.m_LocalPosition = st.m_LocalPosition;
                    }
                    else
                    {
                        ct.m_LocalPosition = st.position;
                    }
                    ct.m_LocalScale = st.m_LocalScale;
                    ct.m_EulerAngles = st.m_EulerAngles;
                    CopyFields(st, ct, typeof(Transform), map);
                    foreach (Component comp in src.m_Components)
                    {
                        if (comp is Transform || comp.m_Destroyed)
                        {
                            continue;
                        }
                        Component c = (Component)map[comp];
                        Behaviour sb = comp as Behaviour;
                        if (sb != null)
                        {
                            ((Behaviour)c).m_Enabled = sb.m_Enabled;
                        }
                        Type stop = comp is MonoBehaviour ? typeof(MonoBehaviour) : comp is Behaviour ? typeof(Behaviour) : typeof(Component);
                        CopyFields(comp, c, stop, map);
                    }
                }
                copies[0].name = original.name + "(Clone)";
            }
            foreach (GameObject copy in copies)
            {
                PlayerLoop.Register(copy);
            }
            foreach (GameObject copy in copies)
            {
                foreach (Component c in copy.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null)
                    {
                        PlayerLoop.Register(mb);
                        mb.RefreshState();
                    }
                }
            }
            return copies[0];
        }

        /// <summary>
        /// Every instance field below the stop type is copied, private and non-serialized ones
        /// included, whereas Unity's Instantiate copies only serialized fields and leaves the rest
        /// at their defaults.
        /// </summary>
        private static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != stop; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && f.FieldType.IsSubclassOf(typeof(Events.UnityEventBase)))
                    {
                        continue;
                    }
                    f.SetValue(dst, Remap(f.GetValue(src), f.GetValue(dst), map));
                }
            }
        }

        private static object Remap(object value, object fresh, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            if (value is Events.UnityEventBase)
            {
                // Run-time listeners are not copied; the copy gets its own event.
                return fresh ?? Activator.CreateInstance(value.GetType(), true);
            }
            Array arr = value as Array;
            if (arr != null && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(Remap(arr.GetValue(i), null, map), i);
                }
                return copy;
            }
            Type vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(vt.GetGenericArguments()[0]))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, null, map));
                }
                return list;
            }
            // Any other value, such as a list or array of plain values or an instance of a
            // non-Unity class, is returned as is, so the copy shares that object with the
            // original; Unity serializes such fields into separate copies.
            return value;
        }
    }
}
