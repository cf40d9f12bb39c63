// Stand-in for UnityEngine.CreateAssetMenuAttribute (Unity engine): an editor menu entry; no editor here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public int order { get; set; }
    }
}
