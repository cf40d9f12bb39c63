// Stand-in for UnityEngine.AsyncOperation (Unity engine): the progress of an asynchronous scene load.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }
}
