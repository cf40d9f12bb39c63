// Stand-in for UnityEngine.EventSystems.IPointerUpHandler (Unity UI): receives a release.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
