// Stand-in for UnityEngine.Events.UnityEventBase (Unity engine): the listeners of an event. A copied
// object's event calls the copies of listeners inside the copied hierarchy, as the engine's saved
// listeners do.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = new List<Delegate>();
            foreach (var listener in listeners)
            {
                Object target;
                var owner = listener.Target as Object;
                copy.listeners.Add(owner != null && map.TryGetValue(owner, out target)
                    ? Delegate.CreateDelegate(listener.GetType(), target, listener.Method)
                    : listener);
            }
            return copy;
        }
    }
}
