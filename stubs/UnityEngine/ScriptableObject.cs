// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset outside every scene.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T { name = typeof(T).Name };
        }
    }
}
