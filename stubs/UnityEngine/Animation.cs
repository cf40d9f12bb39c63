// Stand-in for UnityEngine.Animation (Unity engine): clips are blank placeholders, so playing one only
// records which clip plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string playing;

        public AnimationState this[string clipName]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(clipName, out state))
                {
                    state = new AnimationState();
                    states[clipName] = state;
                }
                return state;
            }
        }

        public bool Play(string clipName)
        {
            playing = clipName;
            return true;
        }

        /// <summary>
        /// Plays the default clip, named after the object.
        /// </summary>
        public bool Play()
        {
            return Play(name);
        }

        public bool IsPlaying(string clipName)
        {
            return playing == clipName;
        }
    }
}
