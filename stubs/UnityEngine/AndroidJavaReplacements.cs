// Stand-in for the Android host behind the Unity engine's Java bridge (AndroidJavaClass /
// AndroidJavaObject): the registry of .NET replacements for Java classes.
//
// How to plug in a replacement for a Java class:
//     AndroidJavaReplacements.Register("com.example.Foo", typeof(FooReplacement));
// Then, for a bridge object of that Java class name:
//   - static calls  (CallStatic / CallStatic<T>)  go to FooReplacement's public static method of
//     the same name whose parameters fit the arguments;
//   - static fields (GetStatic<T>)                read FooReplacement's public static field or
//     property of that name;
//   - new AndroidJavaObject("com.example.Foo", args) makes a FooReplacement with the public
//     constructor that fits args (else the parameterless one); instance calls (Call / Call<T>) go
//     to its public instance methods of the same name.
// Arguments: an AndroidJavaObject is passed as is when the parameter takes it; otherwise the .NET
// object it wraps is passed. Results: for Call<AndroidJavaObject> a .NET object is wrapped in an
// AndroidJavaObject (so calls can be chained on it); other results are converted to T.
// Java classes with no replacement, and members a replacement lacks, answer default values
// (null / 0 / false), as a device without that library would be treated by the calling code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class AndroidJavaReplacements
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        // Registers (or, with null, removes) the replacement for a Java class name.
        public static void Register(string javaClassName, Type replacement)
        {
            lock (s_Types)
            {
                if (replacement == null) s_Types.Remove(javaClassName);
                else s_Types[javaClassName] = replacement;
            }
        }

        internal static Type Find(string javaClassName)
        {
            if (javaClassName == null) return null;
            lock (s_Types)
            {
                Type t;
                return s_Types.TryGetValue(javaClassName.Replace('/', '.'), out t) ? t : null;
            }
        }

        internal static object Construct(Type type, object[] args)
        {
            args = args ?? new object[0];
            foreach (ConstructorInfo c in type.GetConstructors())
            {
                object[] actual;
                if (Fit(c.GetParameters(), args, out actual)) return c.Invoke(actual);
            }
            ConstructorInfo none = type.GetConstructor(Type.EmptyTypes);
            return none != null ? none.Invoke(null) : null;
        }

        // Calls the public method `name` of `type` (static when target is null); the bool says
        // whether one was found.
        internal static bool Invoke(Type type, object target, string name, object[] args, out object result)
        {
            result = null;
            args = args ?? new object[0];
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo m in type.GetMethods(flags))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                object[] actual;
                if (!Fit(m.GetParameters(), args, out actual)) continue;
                try
                {
                    result = m.Invoke(target, actual);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException ?? e;
                }
                return true;
            }
            return false;
        }

        internal static bool GetStatic(Type type, string name, out object result)
        {
            result = null;
            FieldInfo f = type.GetField(name, BindingFlags.Public | BindingFlags.Static);
            if (f != null) { result = f.GetValue(null); return true; }
            PropertyInfo p = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
            if (p != null && p.CanRead) { result = p.GetValue(null); return true; }
            return false;
        }

        private static bool Fit(ParameterInfo[] ps, object[] args, out object[] actual)
        {
            actual = null;
            if (ps.Length != args.Length) return false;
            object[] a = new object[args.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                object v = args[i];
                AndroidJavaObject jo = v as AndroidJavaObject;
                if (jo != null && !pt.IsInstanceOfType(jo)) v = jo.Replacement;
                if (v == null)
                {
                    if (pt.IsValueType && Nullable.GetUnderlyingType(pt) == null) return false;
                }
                else if (!pt.IsInstanceOfType(v))
                {
                    return false;
                }
                a[i] = v;
            }
            actual = a;
            return true;
        }

        // Converts a replacement's answer to the type the bridge call asks for.
        internal static T Convert<T>(object value)
        {
            if (value == null) return default(T);
            if (value is T) return (T)value;
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value);
            if (typeof(T) == typeof(string)) return (T)(object)value.ToString();
            return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
