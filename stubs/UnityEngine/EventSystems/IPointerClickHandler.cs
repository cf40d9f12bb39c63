// Stand-in for UnityEngine.EventSystems.IPointerClickHandler (Unity UI): receives a click.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
