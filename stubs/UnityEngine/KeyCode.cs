// Stand-in for UnityEngine.KeyCode (Unity engine): the keys that PlayerInput reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97,
        D = 100,
        K = 107,
        L = 108
    }
}
