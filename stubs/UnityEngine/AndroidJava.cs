// Stand-in for the engine's Java bridge: there is no Java here, so every call gives the default value.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T Get<T>(string fieldName)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
