// Stand-in for UnityEngine.WaitUntil (Unity engine): resumes a coroutine in the first later frame
// where the predicate holds.
using System;

namespace UnityEngine
{
    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }
}
