// Stand-in for UnityEngine.WaitForSeconds (Unity engine): resumes a coroutine after scaled game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
