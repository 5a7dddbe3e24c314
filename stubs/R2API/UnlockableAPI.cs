// Stand-in for R2API's UnlockableAPI: makes the unlockable of a modded achievement, registers the achievement with the game and hands the unlockable to the content pack.
using System;
using RoR2;
using R2API.ContentManagement;
using UnityEngine;

namespace R2API
{
    public interface IModdedUnlockableDataProvider
    {
        string AchievementIdentifier { get; }
        string UnlockableIdentifier { get; }
        string AchievementNameToken { get; }
        string PrerequisiteUnlockableIdentifier { get; }
        string UnlockableNameToken { get; }
        string AchievementDescToken { get; }
        Sprite Sprite { get; }
        Func<string> GetHowToUnlock { get; }
        Func<string> GetUnlocked { get; }
    }

    public abstract class ModdedUnlockable : BaseAchievement, IModdedUnlockableDataProvider
    {
        public abstract string AchievementIdentifier { get; }
        public abstract string UnlockableIdentifier { get; }
        public abstract string AchievementNameToken { get; }
        public abstract string PrerequisiteUnlockableIdentifier { get; }
        public abstract string UnlockableNameToken { get; }
        public abstract string AchievementDescToken { get; }
        public abstract Sprite Sprite { get; }
        public abstract Func<string> GetHowToUnlock { get; }
        public abstract Func<string> GetUnlocked { get; }
    }

    public static class UnlockableAPI
    {
        public static UnlockableDef AddUnlockable<TUnlockable>(bool serverTracked) where TUnlockable : BaseAchievement, IModdedUnlockableDataProvider, new()
            => AddUnlockable(typeof(TUnlockable), serverTracked ? typeof(TUnlockable) : null, null);
        public static UnlockableDef AddUnlockable<TUnlockable>(Type serverTrackerType = null, UnlockableDef unlockableDef = null) where TUnlockable : BaseAchievement, IModdedUnlockableDataProvider, new()
            => AddUnlockable(typeof(TUnlockable), serverTrackerType, unlockableDef);

        public static UnlockableDef AddUnlockable(Type unlockableType, Type serverTrackerType, UnlockableDef unlockableDef)
        {
            var data = (IModdedUnlockableDataProvider)Activator.CreateInstance(unlockableType);
            unlockableDef = unlockableDef ?? ScriptableObject.CreateInstance<UnlockableDef>();
            unlockableDef.cachedName = data.UnlockableIdentifier;
            unlockableDef.nameToken = data.UnlockableNameToken;
            unlockableDef.achievementIcon = data.Sprite;
            unlockableDef.getHowToUnlockString = data.GetHowToUnlock;
            unlockableDef.getUnlockedString = data.GetUnlocked;
            AchievementManager.Register(new AchievementDef
            {
                identifier = data.AchievementIdentifier,
                unlockableRewardIdentifier = data.UnlockableIdentifier,
                prerequisiteAchievementIdentifier = data.PrerequisiteUnlockableIdentifier,
                nameToken = data.AchievementNameToken,
                descriptionToken = data.AchievementDescToken,
                achievedIcon = data.Sprite,
                type = unlockableType,
                serverTrackerType = serverTrackerType,
            });
            ContentAddition.AddUnlockableDef(unlockableDef);
            return unlockableDef;
        }
    }
}
