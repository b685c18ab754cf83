// Stand-in for the Unity engine's Java bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject):
// a Java class name is taken as the full name of a C# class of the stand-ins, a static field is
// read from it, and Call runs the public method of that name; what is missing throws.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal object target;

        public void Call(string methodName, params object[] args)
        {
            var m = target?.GetType().GetMethod(methodName) ?? throw new AndroidJavaException("no method " + methodName);
            m.Invoke(target, args);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new AndroidJavaException("no class " + className);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T { target = type.GetField(fieldName)?.GetValue(null) };
        }
    }
}
