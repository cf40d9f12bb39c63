// Stand-in for UnityEngine.AudioClip (Unity engine): a named blank placeholder; there is no sound here.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
