/*
 * Builds the tank's monster master on the first read of masterPrefab and caches it. A new
 * BasicTank is pointed at the registered body prefab whose name matches its body name, and that
 * body is made into a doppelganger master. Unity's null test also counts a destroyed master as
 * missing, so a destroyed master is rebuilt on the next read.
 */
using TanksMod.Modules.Survivors;
using UnityEngine;

namespace TanksMod.Content.Characters.Monsters
{
    internal static class BasicTankMonster
    {
        private static GameObject _masterPrefab;

        public static GameObject masterPrefab
        {
            get
            {
                if (!_masterPrefab)
                {
                    BasicTank basicTank = new BasicTank();
                    // Find yields null when no registered body has that name, so the body prefabs
                    // must already be in Modules.Content before masterPrefab is first read.
                    basicTank.bodyPrefab = Modules.Content.bodyPrefabs.Find(prefab => prefab.name == basicTank.bodyInfo.bodyName);
                    _masterPrefab = basicTank.InitializeDoppelganger(basicTank.bodyPrefab, "Merc", true);
                    _masterPrefab.name = "BasicTankMonsterMaster";
                }
                return _masterPrefab;
            }
        }
    }
}
