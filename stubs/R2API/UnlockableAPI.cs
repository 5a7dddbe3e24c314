// Stand-in for R2API's UnlockableAPI: makes the unlockable of a modded achievement, registers the achievement with the game and hands the unlockable to the content pack.
using System;
using RoR2;
using UnityEngine;

namespace R2API
{
    public interface IModdedUnlockableDataProvider
    {
        string AchievementIdentifier { get; }
        string UnlockableIdentifier { get; }
        string UnlockableNameToken { get; }
        Sprite Sprite { get; }
        Func<string> GetHowToUnlock { get; }
        Func<string> GetUnlocked { get; }
    }

    public static class UnlockableAPI
    {
        public static UnlockableDef AddUnlockable<TUnlockable>(Type serverTrackerType = null, UnlockableDef unlockableDef = null) where TUnlockable : BaseAchievement, IModdedUnlockableDataProvider, new()
            => AddUnlockable(typeof(TUnlockable), serverTrackerType, unlockableDef);

        /// <summary>
        /// This stub ignores serverTrackerType; R2API sets it as the AchievementDef's server
        /// tracker type.
        /// </summary>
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
                type = unlockableType,
            });
            ContentAddition.AddUnlockableDef(unlockableDef);
            return unlockableDef;
        }
    }
}
