// Replacement of PoolManager (PathologicalGames): the registry of named spawn pools.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
        static PoolManager() { EngineHost.OnReset += Pools.Clear; }
    }

    /// <summary>
    /// Offers only the string indexer, whereas PoolManager's SpawnPoolsDict also has ContainsKey,
    /// TryGetValue and Create.
    /// </summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        public SpawnPool this[string poolName] => pools[poolName];
        internal void Add(SpawnPool pool) => pools[pool.poolName] = pool;
        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out var p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
        }
        internal void Clear() => pools.Clear();
    }
}
