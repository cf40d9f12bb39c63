// Stand-in for UnityEngine.AudioListener (Unity engine): the global volume, 0 mutes.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
