// Stand-in for the Unity engine's UnityEngine.GameObject: a named object in the scene hierarchy
// holding a Transform and other components. A blank object (made from a prefab the stand-in does
// not have, see EngineBlank) adds a component asked of it that it lacks, as the prefab would have had it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // A prefab loaded from Resources (and its children): not in the scene, gets no messages.
        internal bool m_IsAsset;
        // Made from a prefab the stand-in does not have; m_BlankDepth counts the blank fills above it.
        internal bool m_Blank;
        internal int m_BlankDepth;
        internal bool m_DontDestroyOnLoad;
        internal bool m_Destroying;
        private string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset)
                EngineHost.s_Objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public int layer { get; set; }

        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                        return false;
                }
                return true;
            }
        }

        // Active in a scene: the state in which its behaviours get messages.
        internal bool IsLive
        {
            get { return !m_IsAsset && !m_Destroyed && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool wasLive = IsLive;
            m_ActiveSelf = value;
            EngineHost.LiveChanged(this, wasLive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed || componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: can't add " + componentType + " to " + name);
                return null;
            }
            if (componentType == typeof(Transform))
                return m_Transform;
            if (componentType == typeof(RectTransform))
                return MakeRectTransform();
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (System.Reflection.FieldInfo field in typeof(RequireComponent).GetFields())
                {
                    Type required = field.GetValue(require) as Type;
                    if (required != null && GetComponentNoBlank(required) == null)
                        AddComponent(required);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            if (m_Blank)
                EngineBlank.Fill(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                EngineHost.s_Behaviours.Add(behaviour);
                if (IsLive)
                    EngineHost.Wake(behaviour);
            }
            return component;
        }

        // Unity gives a UI object a RectTransform in place of its Transform.
        internal RectTransform MakeRectTransform()
        {
            RectTransform rect = m_Transform as RectTransform;
            if (rect != null)
                return rect;
            Transform old = m_Transform;
            rect = new RectTransform();
            rect.m_GameObject = this;
            rect.CopyFrom(old);
            rect.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rect;
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rect;
                rect.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Parent = null;
            old.m_Destroyed = true;
            m_Components[m_Components.IndexOf(old)] = rect;
            m_Transform = rect;
            return rect;
        }

        internal Component GetComponentNoBlank(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (!component.m_Destroyed && type.IsInstanceOfType(component))
                    return component;
            }
            return null;
        }

        private bool CanAddBlank(Type type)
        {
            return m_Blank && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
        }

        public Component GetComponent(Type type)
        {
            Component component = GetComponentNoBlank(type);
            if (component == null && CanAddBlank(type))
                component = AddComponent(type);
            return component;
        }

        public T GetComponent<T>()
        {
            object component = GetComponent(typeof(T));
            return component is T ? (T)component : default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component component in m_Components)
            {
                if (!component.m_Destroyed && (component.GetType().Name == type || component.GetType().FullName == type))
                    return component;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component component in m_Components)
            {
                if (!component.m_Destroyed && component is T)
                    result.Add((T)(object)component);
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), false, true, found);
            if (found.Count > 0)
                return found[0];
            // In a prefab such a component sits deeper, on a panel inside a container (code reaches
            // up with transform.parent.parent): here two blank levels named after it.
            if (CanAddBlank(typeof(T)))
            {
                GameObject holder = this;
                if (m_BlankDepth < EngineBlank.MaxDepth)
                {
                    holder = EngineBlank.MakeChild(EngineBlank.MakeChild(this, typeof(T).Name), typeof(T).Name);
                    holder.m_BlankDepth++;
                }
                return (T)(object)holder.AddComponent(typeof(T));
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), includeInactive, false, found);
            return found.ToArray();
        }

        // Depth first, this object before its children, as Unity searches.
        private static bool Collect<T>(GameObject go, Type type, bool includeInactive, bool firstOnly, List<T> found)
        {
            if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf))
                return false;
            foreach (Component component in go.m_Components)
            {
                if (!component.m_Destroyed && type.IsInstanceOfType(component))
                {
                    found.Add((T)(object)component);
                    if (firstOnly)
                        return true;
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (Collect(child.m_GameObject, type, includeInactive, firstOnly, found))
                    return true;
            }
            return false;
        }

        public static GameObject Find(string name)
        {
            // Unity finds only active objects; a name with '/' is a path from a top object
            // (from a root if it starts with '/').
            string path = name.TrimStart('/');
            bool fromRoot = name.StartsWith("/");
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            bool named = false;
            foreach (GameObject go in EngineHost.s_Objects.ToArray())
            {
                if (go.m_Destroyed || go.name != first || (fromRoot && go.m_Transform.m_Parent != null))
                    continue;
                named = true;
                if (!go.activeInHierarchy)
                    continue;
                if (slash < 0)
                    return go;
                Transform found = go.m_Transform.Find(path.Substring(slash + 1));
                if (found != null && found.m_GameObject.activeInHierarchy)
                    return found.m_GameObject;
            }
            // Once the app runs on blank prefabs, an object it expects in a prefab or in the scene
            // (neither exists here) is a blank object of that name at the top.
            if (named || !EngineHost.s_Objects.Exists(go => go.m_Blank && !go.m_Destroyed))
                return null;
            GameObject blank = EngineBlank.MakeRoot(first);
            return slash < 0 ? blank : blank.m_Transform.Find(path.Substring(slash + 1)).m_GameObject;
        }
    }
}
