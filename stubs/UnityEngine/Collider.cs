// Stand-in for UnityEngine.Collider (Unity engine): a shape that the engine checks for trigger contacts.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }
}
