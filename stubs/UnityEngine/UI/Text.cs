// Stand-in for UnityEngine.UI.Text (Unity UI): a label's text; the host's show command prints it.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }
}
