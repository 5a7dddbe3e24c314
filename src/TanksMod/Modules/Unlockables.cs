/*
 * Registers four achievement-backed unlockables through UnlockableAPI and keeps each def in a
 * static field. Only the bunker body unlock is also recorded in Skills.unlockedSkillKeys, under
 * its key.
 */
using R2API;
using RoR2;
using TanksMod.Modules.Achievements;

namespace TanksMod.Modules
{
    internal static class Unlockables
    {
        public static UnlockableDef Bunker_Body_UnlockableDef;
        public static UnlockableDef celestialCannonUnlockableDef;
        public static UnlockableDef obliteratorUnlockableDef;
        public static UnlockableDef ripDozerUnlockableDef;

        public static void RegisterUnlockables()
        {
            Bunker_Body_UnlockableDef = Register(UnlockableAPI.AddUnlockable<BunkerBodyAchievement>(), "_BODY_BUNKER_");
            celestialCannonUnlockableDef = Register(UnlockableAPI.AddUnlockable<CelestialCannonAchievement>(), null);
            obliteratorUnlockableDef = Register(UnlockableAPI.AddUnlockable<ObliteratorAchievement>(), null);
            ripDozerUnlockableDef = Register(UnlockableAPI.AddUnlockable<RipDozerAchievement>(), null);
        }

        private static UnlockableDef Register(UnlockableDef unlockableDef, string unlockedSkillKey)
        {
            // A null key skips the map, and a repeated def overwrites its earlier key.
            if (unlockedSkillKey != null) Skills.unlockedSkillKeys[unlockableDef] = unlockedSkillKey;
            return unlockableDef;
        }
    }
}
