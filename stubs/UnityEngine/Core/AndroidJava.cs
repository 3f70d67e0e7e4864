// Stand-in for the Unity engine's Android Java bridge (not the engine): logs each call; an object asked for is a new stand-in object named by where it came from, any other value is the default.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            Debug.Log("AndroidJavaObject: new " + className + "(" + string.Join(", ", args) + ")");
        }

        private AndroidJavaObject(string className, bool returned)
        {
            _className = className;
        }

        private T Logged<T>(string what, string member, object[] args)
        {
            Debug.Log("AndroidJava: " + what + " " + _className + "." + member + "(" + string.Join(", ", args) + ")");
            // No Java is reached: on an object for class X, Call<AndroidJavaObject>("getActivity")
            // gives an object whose ToString is "X.getActivity", and a string or int result gives
            // null or 0.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(_className + "." + member, true) : default(T);
        }

        public override string ToString()
        {
            return _className;
        }

        public void Call(string methodName, params object[] args)
        {
            Logged<object>("Call", methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Logged<T>("Call", methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Logged<object>("CallStatic", methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Logged<T>("CallStatic", methodName, args);
        }

        public T Get<T>(string fieldName)
        {
            return Logged<T>("Get", fieldName, Array.Empty<object>());
        }

        public T GetStatic<T>(string fieldName)
        {
            return Logged<T>("GetStatic", fieldName, Array.Empty<object>());
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
