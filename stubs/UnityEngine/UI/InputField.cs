// Stand-in for UnityEngine.UI.InputField (Unity UI): the typed text.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }
}
