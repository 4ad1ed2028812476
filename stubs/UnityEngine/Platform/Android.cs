// Stands in for the Unity engine: AndroidJavaObject/AndroidJavaClass (no Java runtime: calls do nothing).
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public T Call<T>(string methodName, params object[] args) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        // An object-typed static field reads as a blank Java object, so calls on it do nothing too.
        public T GetStatic<T>(string fieldName) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default;
    }
}
