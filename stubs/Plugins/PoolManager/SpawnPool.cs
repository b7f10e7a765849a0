// Replacement of PoolManager (PathologicalGames): SpawnPool, a named pool that spawns, despawns and reuses prefab instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        /// <summary>The prefabs this pool spawns, found by name (the host fills it, or calls AddPrefab).</summary>
        public List<Transform> prefabList = new List<Transform>();

        class Item { public Transform instance, prefab; public bool spawned; }
        readonly List<Item> items = new List<Item>();

        readonly Dictionary<Transform, int> preload = new Dictionary<Transform, int>();

        /// <summary>A prefab of the pool, and how many instances to make ahead, inactive, at its first spawn (the inspector's
        /// preload amount). Despawned instances are reused oldest first, so one is not taken again while its last tweens run.</summary>
        public void AddPrefab(Transform prefab, int preloadAmount = 0)
        {
            prefabList.Add(prefab);
            if (preloadAmount > 0) preload[prefab] = preloadAmount;
        }

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() => PoolManager.Pools.Remove(this);

        public Transform Spawn(string prefabName) => Spawn(prefabName, Vector3.zero, Quaternion.identity);

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            var prefab = prefabList.Find(p => p != null && p.name == prefabName);
            if (prefab == null) { Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName); return null; }
            return Spawn(prefab, pos, rot, null);
        }

        /// <summary>Activates a despawned instance of the prefab, or instantiates a new one, under the parent
        /// (the pool's transform by default), then sends OnSpawned.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            items.RemoveAll(i => i.instance == null);
            if (preload.Remove(prefab, out int ahead))
                for (int k = 0; k < ahead; k++)
                {
                    var made = (GameObject)Instantiate(prefab.gameObject);
                    made.transform.SetParent(transform);
                    made.SetActive(false);
                    items.Add(new Item { instance = made.transform, prefab = prefab });
                }
            // not one still being despawned (active until its OnDespawned returns: that may spawn its successor)
            var item = items.Find(i => !i.spawned && ReferenceEquals(i.prefab, prefab) && !i.instance.gameObject.activeSelf);
            if (item == null)
            {
                var go = (GameObject)Instantiate(prefab.gameObject, pos, rot);
                item = new Item { instance = go.transform, prefab = prefab };
                items.Add(item);
            }
            item.spawned = true;
            var t = item.instance;
            t.SetParent(parent != null ? parent : transform);
            t.position = pos;
            t.rotation = rot;
            t.gameObject.SetActive(true);
            t.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return t;
        }

        /// <summary>Sends OnDespawned, deactivates the instance and keeps it (under the pool) for reuse.</summary>
        public void Despawn(Transform instance)
        {
            var item = items.Find(i => i.spawned && ReferenceEquals(i.instance, instance));
            if (item == null) { Debug.LogWarning("SpawnPool " + poolName + ": " + (instance != null ? instance.name : "null") + " is not spawned here"); return; }
            item.spawned = false;
            items.Remove(item);
            items.Add(item);
            instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.SetParent(transform);
            instance.gameObject.SetActive(false);
        }

        public bool IsSpawned(Transform instance) => items.Exists(i => i.spawned && ReferenceEquals(i.instance, instance));
    }
}
