// Stand-in for the Unity engine's UnityEngine.Object: the base of every engine object. A destroyed
// object compares equal to null and tests false, as in Unity; Destroy takes effect at the end of
// the frame (EngineHost runs it), DestroyImmediate at once.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceID;

        private int m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
        private string m_Name;
        internal bool m_Destroyed;

        public string name
        {
            get
            {
                Component component = this as Component;
                return component != null && component.m_GameObject != null ? component.m_GameObject.name : m_Name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && component.m_GameObject != null)
                    component.m_GameObject.name = value;
                else
                    m_Name = value;
            }
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            Object otherObject = other as Object;
            if (otherObject == null && other != null && !(other is Object))
                return false;
            return this == otherObject;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            EngineHost.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (component != null)
                go = component.m_GameObject;
            if (go == null)
                return;
            // Unity keeps only a root object, or a component on a root object, and logs a warning
            // for anything else. This stub instead climbs to the root and marks it, so passing a
            // child makes its whole tree survive a load.
            Transform root = go.transform;
            while (root.m_Parent != null)
                root = root.m_Parent;
            root.m_GameObject.m_DontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return EngineClone.Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)EngineClone.Instantiate(original, null, false);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] result = new T[found.Length];
            Array.Copy(found, result, found.Length);
            return result;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Unity finds only objects of loaded scenes that are active, never assets.
            List<Object> result = new List<Object>();
            foreach (GameObject go in EngineHost.s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    result.Add(go);
                foreach (Component component in go.m_Components)
                {
                    if (!component.m_Destroyed && type.IsInstanceOfType(component))
                        result.Add(component);
                }
            }
            return result.ToArray();
        }
    }
}
