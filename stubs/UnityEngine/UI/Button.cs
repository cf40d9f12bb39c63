// Stand-in for UnityEngine.UI.Button (Unity UI): an interactable button raises onClick when clicked.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}
