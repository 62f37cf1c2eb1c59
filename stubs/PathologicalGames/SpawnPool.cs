// Stand-in for PathologicalGames' SpawnPool, written from the game's calls (not PoolManager's code).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        public List<Transform> prefabs = new List<Transform>(); // set by the host

        Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>();
        Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool p) && p == this)
                PoolManager.Pools.Remove(poolName);
        }

        // A despawned instance of that prefab, made active again, or a new copy under the pool.
        public Transform Spawn(string prefabName)
        {
            // PoolManager's SpawnPool also sends OnSpawned to the instance; none is sent here.
            List<Transform> free;
            if (despawned.TryGetValue(prefabName, out free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    Transform reused = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                    reused.gameObject.SetActive(true);
                    return reused;
                }
            }
            Transform prefab = prefabs.Find(p => p.name == prefabName);
            if (prefab == null)
                throw new ArgumentException("pool " + poolName + " has no prefab " + prefabName);
            Transform inst = ((GameObject)Instantiate(prefab.gameObject)).transform;
            inst.parent = transform;
            prefabOf[inst] = prefabName;
            return inst;
        }

        // Deactivates the instance and keeps it, under the pool, for the next Spawn of its prefab.
        public void Despawn(Transform inst)
        {
            string prefabName = prefabOf[inst];
            if (!despawned.TryGetValue(prefabName, out List<Transform> free))
                despawned[prefabName] = free = new List<Transform>();
            if (free.Contains(inst))
                return;
            inst.gameObject.SetActive(false);
            inst.parent = transform;
            free.Add(inst);
        }
    }
}
