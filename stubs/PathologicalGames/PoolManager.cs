// Stand-in for PathologicalGames' PoolManager, written from the game's calls (not PoolManager's code).
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        // SpawnPools by poolName; each pool adds itself in Awake and leaves in OnDestroy.
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }
}
