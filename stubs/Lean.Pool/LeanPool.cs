// Stand-in for Lean.Pool.LeanPool (Lean Pool library): Spawn reuses a despawned copy of the prefab,
// activated again, or makes a new copy; Despawn deactivates a copy and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public static class LeanPool
    {
        private static readonly Dictionary<GameObject, GameObject> prefabOfCopy = new Dictionary<GameObject, GameObject>();
        private static readonly Dictionary<GameObject, List<GameObject>> despawned = new Dictionary<GameObject, List<GameObject>>();

        public static GameObject Spawn(GameObject prefab)
        {
            List<GameObject> free;
            if (despawned.TryGetValue(prefab, out free))
            {
                free.RemoveAll(copy => copy == null);
                if (free.Count > 0)
                {
                    var reused = free[0];
                    free.RemoveAt(0);
                    reused.SetActive(true);
                    return reused;
                }
            }
            var copy = Object.Instantiate(prefab);
            prefabOfCopy[copy] = prefab;
            return copy;
        }

        /// <summary>
        /// An object that the pool did not make is destroyed instead.
        /// </summary>
        public static void Despawn(GameObject copy)
        {
            GameObject prefab;
            if (!prefabOfCopy.TryGetValue(copy, out prefab))
            {
                Object.Destroy(copy);
                return;
            }
            List<GameObject> free;
            if (!despawned.TryGetValue(prefab, out free))
            {
                free = new List<GameObject>();
                despawned[prefab] = free;
            }
            if (!free.Contains(copy))
            {
                copy.SetActive(false);
                free.Add(copy);
            }
        }
    }
}
