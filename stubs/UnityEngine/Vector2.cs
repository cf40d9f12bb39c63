// Stand-in for UnityEngine.Vector2 (Unity engine): a 2D vector.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public static Vector2 zero { get { return new Vector2(); } }
    }
}
