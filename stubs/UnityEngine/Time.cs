// Stand-in for UnityEngine.Time (Unity engine): the engine steps game time in fixed frames scaled by
// timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
