// Stand-in for RoR2's achievements: definitions, the base class the mod's achievements derive from, and their tracking.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RoR2
{
    public class AchievementDef
    {
        public string identifier, unlockableRewardIdentifier;
        public Type type;
    }

    public abstract class BaseAchievement
    {
        public LocalUser localUser;
        public UserProfile userProfile;
        public AchievementDef achievementDef;

        public virtual void OnInstall() { }
        public virtual void OnUninstall() { }

        public void Grant()
        {
            if (userProfile == null || achievementDef == null || userProfile.HasAchievement(achievementDef.identifier)) return;
            userProfile.AddAchievement(achievementDef.identifier, false);
            if (!string.IsNullOrEmpty(achievementDef.unlockableRewardIdentifier)) userProfile.GrantUnlockable(achievementDef.unlockableRewardIdentifier);
        }
    }

    public static class AchievementManager
    {
        public static readonly List<AchievementDef> achievementDefs = new List<AchievementDef>();
        public static readonly List<BaseAchievement> installed = new List<BaseAchievement>();

        public static AchievementDef GetAchievementDef(string identifier) => achievementDefs.FirstOrDefault(a => a.identifier == identifier);

        // The host's control: records an achievement definition (R2API's UnlockableAPI hands them here).
        public static void Register(AchievementDef def) { if (def != null && GetAchievementDef(def.identifier) == null) achievementDefs.Add(def); }

        // The host's control: installs the defined achievements for the local user.
        public static void InstallAll(LocalUser localUser)
        {
            foreach (var def in achievementDefs)
            {
                if (def.type == null || installed.Any(i => i.achievementDef == def && i.localUser == localUser)) continue;
                var ach = (BaseAchievement)Activator.CreateInstance(def.type, true);
                ach.localUser = localUser; ach.userProfile = localUser.userProfile; ach.achievementDef = def;
                installed.Add(ach);
                ach.OnInstall();
            }
        }
    }
}
