// Stand-in for UnityEngine.ParticleSystem (Unity engine): there is no renderer, so playing the
// particles shows nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }
}
