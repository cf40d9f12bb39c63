// Stand-in for UnityEngine.EventSystems.PointerEventData (Unity UI): a pointer event; the scripts read
// nothing from it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
