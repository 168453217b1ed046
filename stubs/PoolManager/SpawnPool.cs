// Stand-in for PoolManager (PathologicalGames): a pool that spawns fresh copies of its prefabs under itself (no reuse).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        /// <summary>Prefab assets (see Resources.RegisterPrefab), spawned by their names.</summary>
        public List<Transform> prefabs = new List<Transform>();

        private void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        private void OnDestroy()
        {
            SpawnPool pool;
            if (PoolManager.Pools.TryGetValue(poolName, out pool) && pool == this)
            {
                PoolManager.Pools.Remove(poolName);
            }
        }

        /// <summary>An active copy of the prefab of that name, parented under the pool.</summary>
        public Transform Spawn(string prefabName)
        {
            foreach (Transform prefab in prefabs)
            {
                if (prefab.name == prefabName)
                {
                    GameObject copy = (GameObject)Object.Instantiate(prefab.gameObject);
                    copy.transform.parent = transform;
                    copy.SetActive(true);
                    return copy.transform;
                }
            }
            throw new KeyNotFoundException("SpawnPool " + poolName + " has no prefab " + prefabName);
        }
    }
}
