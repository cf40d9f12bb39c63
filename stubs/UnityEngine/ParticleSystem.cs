// Stand-in for UnityEngine.ParticleSystem (Unity engine): no renderer, so Play only marks it playing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
