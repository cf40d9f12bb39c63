// Stand-in for UnityEngine.Object (Unity engine): a named engine object that compares equal to null
// once destroyed, with the engine's static copy, destroy and find calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get
            {
                var component = this as Component;
                return component != null && (object)component.gameObject != null ? component.gameObject.name : objectName;
            }
            set
            {
                var component = this as Component;
                if (component != null && (object)component.gameObject != null)
                {
                    component.gameObject.name = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aMissing = (object)a == null || a.destroyed;
            bool bMissing = (object)b == null || b.destroyed;
            if (aMissing || bMissing)
            {
                return aMissing && bMissing;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            // Plain reference equality here, unlike Unity, whose Equals follows the == rule, so
            // there a destroyed object also equals null.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.Destroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            // The root is marked whatever object is passed, while Unity keeps only an object that
            // is itself a root and warns for any other.
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var component in go.components)
                {
                    if (component is T match && !component.destroyed)
                    {
                        found.Add(match);
                    }
                }
            }
            return found.ToArray();
        }
    }
}
