/*
 * Defines the tank's unlock achievements. A shared base builds every identifier and language token
 * from one id per class. Each subclass hooks one game event in OnInstall, unhooks it in
 * OnUninstall, and calls Grant when its condition holds. Every condition also needs isTank, which
 * checks the local player's current body. The two game-over achievements judge the run's ending
 * and difficulty through IsRunWon.
 */
using R2API;
using RoR2;
using System;
using UnityEngine;

namespace TanksMod.Modules.Achievements
{
    public abstract class TankAchievement : BaseAchievement, IModdedUnlockableDataProvider
    {
        protected abstract string id { get; }
        /// <summary>
        /// For example, id BUNKER_BODY gives the achievement id
        /// PELMETIX_BASICTANK_BODY_BUNKER_BODY_ACHIEVEMENT_ID and the reward id
        /// PELMETIX_BASICTANK_BODY_BUNKER_BODY_REWARD_ID.
        /// </summary>
        private string prefix => "PELMETIX_BASICTANK_BODY_" + id;

        public string AchievementIdentifier => prefix + "_ACHIEVEMENT_ID";
        public string UnlockableIdentifier => prefix + "_REWARD_ID";
        public string PrerequisiteUnlockableIdentifier => "";
        public string AchievementNameToken => prefix + "_ACHIEVEMENT_NAME";
        public string AchievementDescToken => prefix + "_ACHIEVEMENT_DESC";
        public string UnlockableNameToken => prefix + "_UNLOCKABLE_NAME";
        /// <summary>
        /// Null when the asset bundle is not loaded, so no load is attempted then.
        /// </summary>
        public Sprite Sprite => Assets.mainAssetBundle ? Assets.mainAssetBundle.LoadAsset<Sprite>("Tank_DLC_icon") : null;

        /// <summary>
        /// These are delegates, so the tokens are looked up in the current language each time the
        /// text is asked for, not once when the achievement is built.
        /// </summary>
        public Func<string> GetHowToUnlock => () => Language.GetStringFormatted("UNLOCK_VIA_ACHIEVEMENT_FORMAT", Language.GetString(AchievementNameToken), Language.GetString(AchievementDescToken));
        public Func<string> GetUnlocked => () => Language.GetStringFormatted("UNLOCKED_FORMAT", Language.GetString(AchievementNameToken), Language.GetString(AchievementDescToken));

        // The local player is playing the Celestial War Tank.
        protected bool isTank => localUser != null && Helpers.HasRequiredTankBody(localUser.cachedBody);

        // Beat the game, or (orObliterate) obliterate, on minDifficulty or harder.
        protected bool IsRunWon(Run run, RunReport runReport, bool orObliterate, DifficultyIndex minDifficulty)
        {
            // A report with no ending never counts, and neither does any body that fails isTank.
            if (!isTank || runReport == null || !runReport.gameEnding) return false;
            // With orObliterate set, the obliteration ending counts as well as any winning ending.
            // Without it, only endings with isWin count.
            bool ended = runReport.gameEnding.isWin || (orObliterate && runReport.gameEnding == RoR2Content.GameEndings.ObliterationEnding);
            // The comparison uses the order of the DifficultyIndex values: a run whose selected
            // difficulty is below minDifficulty fails even after a win.
            return ended && run && run.selectedDifficulty >= minDifficulty;
        }
    }

    /// <summary>
    /// Granted once the local tank's max health reaches 10000.
    /// </summary>
    public class BunkerBodyAchievement : TankAchievement
    {
        protected override string id => "BUNKER_BODY";

        public override void OnInstall()
        {
            base.OnInstall();
            // The check is polled on every fixed update, so it catches the threshold however max
            // health got there. OnUninstall removes the same handler, which stops the polling.
            RoR2Application.onFixedUpdate += Check;
        }

        public override void OnUninstall()
        {
            RoR2Application.onFixedUpdate -= Check;
            base.OnUninstall();
        }

        private void Check()
        {
            if (isTank && localUser.cachedBody.maxHealth >= 10000f) Grant();
        }
    }

    /// <summary>
    /// Any win as the tank, on Easy or harder. Obliteration does not count here.
    /// </summary>
    public class CelestialCannonAchievement : TankAchievement
    {
        protected override string id => "CELESTIAL_CANNON";

        public override void OnInstall()
        {
            base.OnInstall();
            Run.onClientGameOverGlobal += OnGameOver;
        }

        public override void OnUninstall()
        {
            Run.onClientGameOverGlobal -= OnGameOver;
            base.OnUninstall();
        }

        private void OnGameOver(Run run, RunReport runReport)
        {
            if (IsRunWon(run, runReport, false, DifficultyIndex.Easy)) Grant();
        }
    }

    /// <summary>
    /// Granted by a single damage notification of one million or more dealt by the local tank.
    /// </summary>
    public class ObliteratorAchievement : TankAchievement
    {
        protected override string id => "OBLITERATOR";

        public override void OnInstall()
        {
            base.OnInstall();
            GlobalEventManager.onClientDamageNotified += OnDamageDealt;
        }

        public override void OnUninstall()
        {
            GlobalEventManager.onClientDamageNotified -= OnDamageDealt;
            base.OnUninstall();
        }

        private void OnDamageDealt(DamageDealtMessage damageDealtMessage)
        {
            // Only hits whose attacker is the local body's own object count, so damage attributed
            // to any other object is ignored.
            if (isTank && damageDealtMessage.attacker == localUser.cachedBody.gameObject && damageDealtMessage.damage >= 1000000f) Grant();
        }
    }

    /// <summary>
    /// A win or an obliteration as the tank, on Hard or harder.
    /// </summary>
    public class RipDozerAchievement : TankAchievement
    {
        protected override string id => "RIP_DOZER";

        public override void OnInstall()
        {
            base.OnInstall();
            Run.onClientGameOverGlobal += OnGameOver;
        }

        public override void OnUninstall()
        {
            Run.onClientGameOverGlobal -= OnGameOver;
            base.OnUninstall();
        }

        private void OnGameOver(Run run, RunReport runReport)
        {
            if (IsRunWon(run, runReport, true, DifficultyIndex.Hard)) Grant();
        }
    }
}
