// Stand-in for UnityEngine.ContextMenu (Unity engine): an editor menu entry; no editor here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
