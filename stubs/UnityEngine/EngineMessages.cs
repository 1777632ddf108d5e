// Part of the Unity engine stand-in: finds a script's message methods (Awake, Update, Invoke
// targets...) by name, private ones and those of base classes too, as Unity does, and calls them so
// that an exception is logged and the caller goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineMessages
    {
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // A parameterless instance method of that name, the most derived first.
        internal static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> methods;
            if (!s_Cache.TryGetValue(type, out methods))
                s_Cache[type] = methods = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (methods.TryGetValue(name, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (method.Name == name && method.GetParameters().Length == 0 && !method.ContainsGenericParameters)
                    {
                        found = method;
                        break;
                    }
                }
            }
            methods[name] = found;
            return found;
        }

        internal static object Send(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = Find(behaviour.GetType(), name);
            return method == null ? null : Call(behaviour, method);
        }

        internal static object Call(object target, MethodInfo method, params object[] args)
        {
            try
            {
                return method.Invoke(target, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
