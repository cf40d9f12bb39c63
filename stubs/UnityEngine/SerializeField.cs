// Stand-in for UnityEngine.SerializeField (Unity engine): a private field the engine saves and copies.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
