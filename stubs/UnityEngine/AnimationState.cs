// Stand-in for UnityEngine.AnimationState (Unity engine): a blank clip has no length.
namespace UnityEngine
{
    public class AnimationState
    {
        public float length;
    }
}
