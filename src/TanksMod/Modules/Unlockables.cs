// The Basic Tank's unlockables, each earned by the achievement its tokens describe (see Achievements); UnlockableAPI hands them to the game.
using R2API;
using RoR2;
using RoR2.Skills;
using System.Collections.Generic;
using TanksMod.Modules.Achievements;

namespace TanksMod.Modules
{
    internal static class Unlockables
    {
        public static UnlockableDef Bunker_Body_UnlockableDef;
        public static UnlockableDef celestialCannonUnlockableDef;
        public static UnlockableDef obliteratorUnlockableDef;
        public static UnlockableDef ripDozerUnlockableDef;

        // What part of a skill's name marks the variant an unlockable unlocks, for Skills.AddUnlockablesToFamily.
        private static Dictionary<UnlockableDef, string> unlockedSkillKeys = new Dictionary<UnlockableDef, string>();

        public static void RegisterUnlockables()
        {
            Bunker_Body_UnlockableDef = Register(UnlockableAPI.AddUnlockable<BunkerBodyAchievement>(), "_BODY_BUNKER_");
            celestialCannonUnlockableDef = Register(UnlockableAPI.AddUnlockable<CelestialCannonAchievement>(), null);
            obliteratorUnlockableDef = Register(UnlockableAPI.AddUnlockable<ObliteratorAchievement>(), null);
            ripDozerUnlockableDef = Register(UnlockableAPI.AddUnlockable<RipDozerAchievement>(), null);
        }

        private static UnlockableDef Register(UnlockableDef unlockableDef, string unlockedSkillKey)
        {
            if (unlockedSkillKey != null) unlockedSkillKeys[unlockableDef] = unlockedSkillKey;
            return unlockableDef;
        }

        public static bool Unlocks(UnlockableDef unlockableDef, SkillDef skillDef)
        {
            return unlockableDef && skillDef && unlockedSkillKeys.TryGetValue(unlockableDef, out string key) && skillDef.skillName.Contains(key);
        }
    }
}
