// Stand-in for UnityEngine.Sprite (Unity engine): a named blank placeholder; there is no renderer here.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
