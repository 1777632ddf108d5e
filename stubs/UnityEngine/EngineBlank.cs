// Part of the Unity engine stand-in: blank objects, made for prefabs that don't exist here. A blank
// object acts as the prefab would for the code that asks: a component asked of it is added, the
// added component's serialized references (public or [SerializeField], of GameObject or component
// types, also in base classes) that are null get blank children named after the field (a list or
// array of them 12 entries, the most any page of the app shows, or the zero-padded count its name
// ends in, as tabItemList05), and Transform.Find gives a blank child of the asked name. Other field
// values keep what the code initialises. Once a blank prefab is in the scene, GameObject.Find of a
// name no object has gives a blank object at the top (the app expects it in a prefab or in the
// scene, neither of which exists here). Where a prefab's path has a description beside it in
// Resources (<path>.prefab.json), the prefab is built from it: its parts, their start
// state and components with the values given (a reference by its path in the prefab, "" the top);
// the rest stays blank as above. A part is {"name", "active", "components": {type: {field: value}},
// "children": [parts]}; the top takes the prefab's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class EngineBlank
    {
        internal const int ListSize = 12;
        // Blank objects this many fills down get no more (stops self-referring types).
        internal const int MaxDepth = 6;

        internal static GameObject MakePrefab(string name, string description)
        {
            GameObject prefab = new GameObject(name, true);
            prefab.m_Blank = true;
            // Prefab parts are mostly UI: a RectTransform from the start spares a later swap.
            prefab.MakeRectTransform();
            if (File.Exists(description))
            {
                // Parts first, so that values can refer to any of them.
                List<KeyValuePair<GameObject, JsonElement>> parts = new List<KeyValuePair<GameObject, JsonElement>>();
                MakePart(prefab, JsonDocument.Parse(File.ReadAllText(description)).RootElement, parts);
                foreach (KeyValuePair<GameObject, JsonElement> part in parts)
                {
                    JsonElement components;
                    if (part.Value.TryGetProperty("components", out components))
                    {
                        foreach (JsonProperty component in components.EnumerateObject())
                            Describe(prefab, part.Key, TypeNamed(component.Name), component.Value);
                    }
                }
            }
            return prefab;
        }

        private static void MakePart(GameObject go, JsonElement part, List<KeyValuePair<GameObject, JsonElement>> parts)
        {
            JsonElement value;
            if (part.TryGetProperty("active", out value))
                go.m_ActiveSelf = value.GetBoolean();
            parts.Add(new KeyValuePair<GameObject, JsonElement>(go, part));
            if (part.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                    MakePart(MakeChild(go, child.GetProperty("name").GetString()), child, parts);
            }
        }

        // The component with the given values; its other serialized references are filled blank.
        private static void Describe(GameObject prefab, GameObject go, Type type, JsonElement values)
        {
            go.m_Blank = false;
            Component component = go.GetComponentNoBlank(type) ?? go.AddComponent(type);
            go.m_Blank = true;
            HashSet<string> given = new HashSet<string>();
            foreach (JsonProperty value in values.EnumerateObject())
            {
                FieldInfo field = null;
                for (Type t = type; field == null && t != null; t = t.BaseType)
                    field = t.GetField(value.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null)
                    throw new ArgumentException(type.Name + " has no field " + value.Name);
                field.SetValue(component, ValueOf(prefab, field.FieldType, value.Value));
                given.Add(value.Name);
            }
            Fill(component, given);
        }

        private static object ValueOf(GameObject prefab, Type type, JsonElement value)
        {
            if (value.ValueKind == JsonValueKind.Null)
                return null;
            if (IsReference(type))
            {
                Transform part = value.GetString() == "" ? prefab.m_Transform : prefab.m_Transform.FindNoBlank(value.GetString());
                if (part == null)
                    throw new ArgumentException(prefab.name + " has no part " + value.GetString());
                return type == typeof(GameObject) ? (object)part.m_GameObject : part.m_GameObject.GetComponent(type);
            }
            if (type.IsEnum)
                return Enum.Parse(type, value.GetString());
            Type item = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (item == null)
                return JsonSerializer.Deserialize(value.GetRawText(), type);
            IList list = type.IsArray ? Array.CreateInstance(item, value.GetArrayLength()) : (IList)Activator.CreateInstance(type);
            int i = 0;
            foreach (JsonElement element in value.EnumerateArray())
            {
                if (type.IsArray)
                    list[i++] = ValueOf(prefab, item, element);
                else
                    list.Add(ValueOf(prefab, item, element));
            }
            return list;
        }

        private static Type TypeNamed(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                Type type = types.FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
                if (type != null)
                    return type;
            }
            throw new ArgumentException("no component type " + name);
        }

        internal static GameObject MakeRoot(string name)
        {
            GameObject root = new GameObject(name);
            root.m_Blank = true;
            root.MakeRectTransform();
            return root;
        }

        internal static GameObject MakeChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, parent.m_IsAsset);
            child.m_Blank = true;
            child.m_BlankDepth = parent.m_BlankDepth;
            child.MakeRectTransform();
            child.m_Transform.SetParent(parent.m_Transform, false);
            return child;
        }

        internal static bool IsSerialized(FieldInfo field)
        {
            return !field.IsStatic && !field.IsInitOnly && !field.IsLiteral && !field.IsNotSerialized
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false));
        }

        private static bool IsReference(Type type)
        {
            return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
        }

        internal static void Fill(Component component, ICollection<string> given = null)
        {
            GameObject go = component.m_GameObject;
            if (go.m_BlankDepth >= MaxDepth)
                return;
            for (Type type = component.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsSerialized(field) && (given == null || !given.Contains(field.Name)))
                        FillField(component, field);
                }
            }
        }

        private static void FillField(Component component, FieldInfo field)
        {
            GameObject go = component.m_GameObject;
            Type type = field.FieldType;
            if (HeldByScene(type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type))
                return;
            if (IsReference(type))
            {
                if (field.GetValue(component) as Object)
                    return;
                Transform parent = go.m_Transform.m_Parent;
                // Unity: a prefab's "<class name or its end>Parent" field names the object the panel sits under, so hiding it hides the panel.
                if (parent != null && parent.m_GameObject.m_Blank && field.Name.EndsWith("Parent") && field.Name.Length > 6
                    && component.GetType().Name.EndsWith(field.Name.Substring(0, field.Name.Length - 6)))
                    field.SetValue(component, type == typeof(GameObject) ? (Object)parent.m_GameObject : parent.m_GameObject.GetComponent(type));
                else
                    field.SetValue(component, MakeReference(go, type, field.Name));
            }
            else if (type.IsArray && type.GetArrayRank() == 1 && IsReference(type.GetElementType()))
            {
                Array array = field.GetValue(component) as Array;
                if (array != null && array.Length > 0)
                    return;
                array = Array.CreateInstance(type.GetElementType(), SizeOf(field));
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(MakeReference(go, type.GetElementType(), field.Name + i), i);
                field.SetValue(component, array);
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsReference(type.GetGenericArguments()[0]))
            {
                IList list = field.GetValue(component) as IList;
                if (list == null)
                {
                    list = (IList)Activator.CreateInstance(type);
                    field.SetValue(component, list);
                }
                if (list.Count > 0)
                    return;
                for (int i = 0, size = SizeOf(field); i < size; i++)
                    list.Add(MakeReference(go, type.GetGenericArguments()[0], field.Name + i));
            }
        }

        // Unity: a prefab's list holds what its author put in it; one named with a zero-padded count (tabItemList05) holds that many.
        private static int SizeOf(FieldInfo field)
        {
            string name = field.Name;
            int size;
            return name.Length > 2 && name[name.Length - 2] == '0' && int.TryParse(name.Substring(name.Length - 2), out size) && size > 0 ? size : ListSize;
        }

        // Unity: a prefab can't reference a scene object, so such a field is null until the code finds the scene's one.
        private static bool HeldByScene(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type)
                && EngineHost.s_Objects.Exists(go => !go.m_Blank && !go.m_Destroyed && go.GetComponentNoBlank(type) != null);
        }

        private static Object MakeReference(GameObject parent, Type type, string name)
        {
            GameObject child = MakeChild(parent, name);
            child.m_BlankDepth++;
            return type == typeof(GameObject) ? (Object)child : child.GetComponent(type);
        }
    }
}
