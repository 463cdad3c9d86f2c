// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaClass and AndroidJavaObject): it finds
// the Java class's stand-in under stubs/Android by its full name and calls its members by name.
// Not Unity's code; there is no Java VM.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object target;

        internal AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            target = Activator.CreateInstance(Type.GetType(className), args);
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        public void Dispose() => target = null;

        object Invoke(string methodName, object[] args) => target.GetType().GetMethod(methodName).Invoke(target, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = Type.GetType(className);
        }

        public T GetStatic<T>(string fieldName)
        {
            var value = type.GetField(fieldName).GetValue(null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { target = value } : (T)value;
        }
    }
}
