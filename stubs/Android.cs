// Stand-in for the engine's Android bridge, which needs a phone. Each construction and call is
// recorded in Calls; a runnable handed to a call is run, and a call typed AndroidJavaObject
// returns a new object of the bridge. Other typed answers are the type's default.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public static List<(AndroidJavaObject Target, string Method, object[] Args)> Calls = new List<(AndroidJavaObject, string, object[])>();

        public string ClassName;

        public AndroidJavaObject(string ClassName, params object[] Args)
        {
            this.ClassName = ClassName;
            Call("new", Args);
        }

        public void Call(string Method, params object[] Args)
        {
            Calls.Add((this, Method, Args));
            foreach (AndroidJavaRunnable Runnable in Args.OfType<AndroidJavaRunnable>())
            {
                Runnable();
            }
        }

        public T Call<T>(string Method, params object[] Args)
        {
            Call(Method, Args);
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(ClassName + "." + Method);
            }
            return default(T);
        }

        public T CallStatic<T>(string Method, params object[] Args)
        {
            return Call<T>(Method, Args);
        }

        public T GetStatic<T>(string Field)
        {
            return Call<T>(Field);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string ClassName) : base(ClassName)
        {
        }
    }
}
