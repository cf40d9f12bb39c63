// Stand-in for UnityEngine.Camera (Unity engine): no rendering; Camera.main is the enabled camera on an
// active object tagged MainCamera.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }
}
