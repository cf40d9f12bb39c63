// Stand-in for UnityEngine.CanvasGroup (Unity engine): a closed group blocks clicks on the UI below it.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }
}
