// Stand-in for the Unity engine's UnityEngine.AndroidJavaObject: a Java object seen from C#. There
// is no Java VM here: calls go to the .NET replacement registered for the Java class (see
// AndroidJavaReplacements.cs), and a class without one answers default values.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly Type m_Type;
        private object m_Replacement;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            if (m_Type != null) m_Replacement = AndroidJavaReplacements.Construct(m_Type, args);
        }

        protected AndroidJavaObject(string className)
        {
            m_Type = AndroidJavaReplacements.Find(className);
        }

        // Wraps an object a replacement returned.
        internal AndroidJavaObject(object replacement)
        {
            m_Replacement = replacement;
            m_Type = replacement.GetType();
        }

        internal object Replacement { get { return m_Replacement; } }

        public void Call(string methodName, params object[] args)
        {
            object ignored;
            if (m_Replacement != null) AndroidJavaReplacements.Invoke(m_Replacement.GetType(), m_Replacement, methodName, args, out ignored);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            object result;
            if (m_Replacement != null && AndroidJavaReplacements.Invoke(m_Replacement.GetType(), m_Replacement, methodName, args, out result))
                return AndroidJavaReplacements.Convert<ReturnType>(result);
            return default(ReturnType);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            object ignored;
            if (m_Type != null) AndroidJavaReplacements.Invoke(m_Type, null, methodName, args, out ignored);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            object result;
            if (m_Type != null && AndroidJavaReplacements.Invoke(m_Type, null, methodName, args, out result))
                return AndroidJavaReplacements.Convert<ReturnType>(result);
            return default(ReturnType);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            object result;
            if (m_Type != null && AndroidJavaReplacements.GetStatic(m_Type, fieldName, out result))
                return AndroidJavaReplacements.Convert<FieldType>(result);
            return default(FieldType);
        }

        // JNI references: none exist without a Java VM.
        public IntPtr GetRawObject() { return IntPtr.Zero; }

        public IntPtr GetRawClass() { return IntPtr.Zero; }

        // Lets go of the Java object (the replacement), which the bridge no longer reaches.
        public void Dispose()
        {
            m_Replacement = null;
        }
    }
}
