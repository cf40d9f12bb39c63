// Stand-in for UnityEngine.AudioSource (Unity engine): with no sound device, playing a clip prints its
// name and the listener volume.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("[sound] " + (clip != null ? clip.name : "(none)") + " volume " + AudioListener.volume);
        }
    }
}
