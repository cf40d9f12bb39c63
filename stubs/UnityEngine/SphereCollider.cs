// Stand-in for UnityEngine.SphereCollider (Unity engine): a sphere about the object's position.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }
}
