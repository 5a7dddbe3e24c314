// Stand-in for RoR2's achievements: definitions, the base class the mod's achievements derive from, and their tracking.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace RoR2
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAchievementAttribute : Attribute
    {
        public readonly string identifier, unlockableRewardIdentifier, prerequisiteAchievementIdentifier;
        public readonly uint lunarCoinReward;
        public readonly Type serverTrackerType;
        public RegisterAchievementAttribute(string identifier, string unlockableRewardIdentifier, string prerequisiteAchievementIdentifier, Type serverTrackerType = null)
            : this(identifier, unlockableRewardIdentifier, prerequisiteAchievementIdentifier, 0u, serverTrackerType) { }
        public RegisterAchievementAttribute(string identifier, string unlockableRewardIdentifier, string prerequisiteAchievementIdentifier, uint lunarCoinReward, Type serverTrackerType = null)
        {
            this.identifier = identifier; this.unlockableRewardIdentifier = unlockableRewardIdentifier;
            this.prerequisiteAchievementIdentifier = prerequisiteAchievementIdentifier; this.lunarCoinReward = lunarCoinReward; this.serverTrackerType = serverTrackerType;
        }
    }

    public class AchievementDef
    {
        public string identifier, unlockableRewardIdentifier, prerequisiteAchievementIdentifier, nameToken, descriptionToken;
        public Sprite achievedIcon, unachievedIcon;
        public Type type, serverTrackerType;
        public uint lunarCoinReward;
    }

    public abstract class BaseAchievement
    {
        public LocalUser localUser;
        public UserProfile userProfile;
        public AchievementDef achievementDef;
        public BodyIndex requiredBodyIndex = BodyIndex.None;
        public bool meetsBodyRequirement { get; private set; }
        public bool isUserAlive => localUser != null && localUser.cachedBody && localUser.cachedBody.healthComponent && localUser.cachedBody.healthComponent.alive;

        public virtual void OnInstall() { requiredBodyIndex = LookUpRequiredBodyIndex(); }
        public virtual void OnUninstall() { if (meetsBodyRequirement) { meetsBodyRequirement = false; OnBodyRequirementBroken(); } }
        public virtual BodyIndex LookUpRequiredBodyIndex() => BodyIndex.None;
        public virtual void OnBodyRequirementMet() { }
        public virtual void OnBodyRequirementBroken() { }
        public virtual float ProgressForAchievement() => 0f;

        public void Grant()
        {
            if (userProfile == null || achievementDef == null || userProfile.HasAchievement(achievementDef.identifier)) return;
            userProfile.AddAchievement(achievementDef.identifier, false);
            if (!string.IsNullOrEmpty(achievementDef.unlockableRewardIdentifier)) userProfile.GrantUnlockable(achievementDef.unlockableRewardIdentifier);
        }

        internal void UpdateBodyRequirement()
        {
            if (requiredBodyIndex == BodyIndex.None) { if (!meetsBodyRequirement) { meetsBodyRequirement = true; OnBodyRequirementMet(); } return; }
            bool meets = localUser?.cachedBody && localUser.cachedBody.bodyIndex == requiredBodyIndex;
            if (meets == meetsBodyRequirement) return;
            meetsBodyRequirement = meets;
            if (meets) OnBodyRequirementMet(); else OnBodyRequirementBroken();
        }
    }

    public static class AchievementManager
    {
        public static readonly List<AchievementDef> achievementDefs = new List<AchievementDef>();
        public static readonly List<BaseAchievement> installed = new List<BaseAchievement>();

        public static AchievementDef GetAchievementDef(string identifier) => achievementDefs.FirstOrDefault(a => a.identifier == identifier);

        // The host's control: records an achievement definition (R2API's UnlockableAPI hands them here).
        public static void Register(AchievementDef def) { if (def != null && GetAchievementDef(def.identifier) == null) achievementDefs.Add(def); }

        // The host's control: defines the achievements the loaded assemblies declare with RegisterAchievement and installs them for the local user.
        public static void InstallAll(LocalUser localUser)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types; try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                {
                    var a = t.GetCustomAttribute<RegisterAchievementAttribute>();
                    if (a == null || t.IsAbstract || !typeof(BaseAchievement).IsAssignableFrom(t)) continue;
                    Register(new AchievementDef { identifier = a.identifier, unlockableRewardIdentifier = a.unlockableRewardIdentifier, prerequisiteAchievementIdentifier = a.prerequisiteAchievementIdentifier, lunarCoinReward = a.lunarCoinReward, serverTrackerType = a.serverTrackerType, type = t, nameToken = "ACHIEVEMENT_" + a.identifier.ToUpperInvariant() + "_NAME", descriptionToken = "ACHIEVEMENT_" + a.identifier.ToUpperInvariant() + "_DESCRIPTION" });
                }
            }
            var r2 = Type.GetType("R2API.UnlockableAPI")?.GetField("Achievements")?.GetValue(null) as IEnumerable<AchievementDef>;
            if (r2 != null) foreach (var def in r2) Register(def);
            foreach (var def in achievementDefs)
            {
                if (def.type == null || installed.Any(i => i.achievementDef == def && i.localUser == localUser)) continue;
                var ach = (BaseAchievement)Activator.CreateInstance(def.type, true);
                ach.localUser = localUser; ach.userProfile = localUser.userProfile; ach.achievementDef = def;
                installed.Add(ach);
                ach.OnInstall();
                ach.UpdateBodyRequirement();
            }
        }

        // The host's control: re-checks each installed achievement's body requirement (call after the player's body changes).
        public static void Update() { foreach (var a in installed.ToArray()) a.UpdateBodyRequirement(); }
    }
}
