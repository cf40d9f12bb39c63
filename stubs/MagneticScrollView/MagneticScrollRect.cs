// Stand-in for MagneticScrollView.MagneticScrollRect (Magnetic Scroll View asset): a carousel over the
// children of its content; nothing is drawn, so ScrollTo centres a child by raising onSelectionChange.
using UnityEngine;
using UnityEngine.Events;

namespace MagneticScrollView
{
    public class MagneticScrollRect : MonoBehaviour
    {
        public UnityEvent<GameObject> onSelectionChange = new UnityEvent<GameObject>();

        [SerializeField]
        private Transform content;

        public void ScrollTo(int index)
        {
            if (index >= 0 && index < content.childCount)
            {
                onSelectionChange.Invoke(content.GetChild(index).gameObject);
            }
        }
    }
}
