// Stand-in for UnityEngine.Input (Unity engine): the keys that the host holds; a key is down only in
// the first frame of its press.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.heldKeys.ContainsKey(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return Engine.heldKeys.TryGetValue(key, out frame) && frame == Engine.frameCount;
        }
    }
}
