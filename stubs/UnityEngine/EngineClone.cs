// Part of the Unity engine stand-in: Object.Instantiate. A GameObject (or a component's GameObject)
// is copied with its children and components; a component's serialized fields are copied (all
// fields for the engine's own types), references into the copied hierarchy pointing at the copies.
// The copy gets Awake/OnEnable once it is whole, if it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class EngineClone
    {
        private const int MaxDepth = 8;
        private static readonly object Skip = new object();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            Component component = original as Component;
            GameObject source = component != null ? component.m_GameObject : original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            if (source == null)
            {
                Object asset = (Object)NewInstance(original.GetType());
                CopyFields(original, asset, typeof(Object), map, 0);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            // Built as an asset (no messages), then put in the scene whole.
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, typeof(Component), map, 0);
            }
            if (parent != null)
                copy.m_Transform.SetParent(parent, worldPositionStays);
            foreach (Object made in map.Values)
            {
                GameObject go = made as GameObject;
                if (go != null)
                {
                    go.m_IsAsset = false;
                    EngineHost.s_Objects.Add(go);
                }
                MonoBehaviour behaviour = made as MonoBehaviour;
                if (behaviour != null)
                    EngineHost.s_Behaviours.Add(behaviour);
            }
            EngineHost.LiveChanged(copy, false);
            return component != null ? map[component] : copy;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.m_Blank = source.m_Blank;
            copy.m_BlankDepth = source.m_BlankDepth;
            map[source] = copy;
            RectTransform sourceRect = source.m_Transform as RectTransform;
            if (sourceRect != null)
                copy.MakeRectTransform().CopyRectFrom(sourceRect);
            copy.m_Transform.CopyFrom(source.m_Transform);
            map[source.m_Transform] = copy.m_Transform;
            foreach (Component component in source.m_Components)
            {
                if (component is Transform || component.m_Destroyed)
                    continue;
                Component made = (Component)NewInstance(component.GetType());
                made.m_GameObject = copy;
                copy.m_Components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                if (child.m_Destroyed)
                    continue;
                GameObject childCopy = CloneTree(child.m_GameObject, map);
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        private static object NewInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        // Copies the fields declared below 'stop' (the engine's own bookkeeping isn't copied).
        private static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map, int depth)
        {
            for (Type type = from.GetType(); type != null && type != stop && type != typeof(object); type = type.BaseType)
            {
                if (type == typeof(MonoBehaviour))
                    continue;
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsStatic || field.IsLiteral || (!engineType && !EngineBlank.IsSerialized(field)))
                        continue;
                    object value = CopyValue(field.GetValue(from), map, depth);
                    if (value != Skip)
                        field.SetValue(to, value);
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy here, while Unity's serializer gives a null
            // field of a [Serializable] project class a new default instance.
            if (value == null)
                return null;
            Type type = value.GetType();
            if (value is Delegate)
                return Skip;
            // Every struct is copied whole in this stub, non-serialized fields included. Unity
            // carries only its own structs and [Serializable] ones, and of those only their
            // serialized fields.
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType)
                return value;
            Object obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            // Nesting is cut off at eight levels in this stub; Unity's serializer stops at ten.
            if (depth >= MaxDepth)
                return Skip;
            if (type.IsArray)
            {
                Array array = (Array)value;
                if (typeof(Delegate).IsAssignableFrom(type.GetElementType()) || array.Rank != 1)
                    return Skip;
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    // Elements that are arrays or lists are copied here too, but Unity's
                    // serializer does not carry nested containers such as jagged arrays or lists
                    // of lists.
                    object item = CopyValue(array.GetValue(i), map, depth + 1);
                    copy.SetValue(item == Skip ? null : item, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (typeof(Delegate).IsAssignableFrom(type.GetGenericArguments()[0]))
                    return Skip;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object itemCopy = CopyValue(item, map, depth + 1);
                    copy.Add(itemCopy == Skip ? null : itemCopy);
                }
                return copy;
            }
            bool engineType = type.Assembly == typeof(Object).Assembly;
            if (value is IDictionary && engineType)
            {
                IDictionary copy = (IDictionary)NewInstance(type);
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    object itemCopy = CopyValue(entry.Value, map, depth + 1);
                    copy[entry.Key] = itemCopy == Skip ? null : itemCopy;
                }
                return copy;
            }
            // Unity copies its own data and [Serializable] classes of the project, no other collections.
            if (engineType || (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly))
            {
                // The copy keeps the value's runtime type in this stub; without
                // SerializeReference, Unity serializes by the field's declared type and drops
                // subclass data.
                object copy = NewInstance(type);
                CopyFields(value, copy, typeof(object), map, depth + 1);
                return copy;
            }
            return Skip;
        }

        private sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(Object x, Object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(Object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
