/*
 * Builds eleven upgraded secondary-skill definitions for the tank body and registers each one with
 * the Ancient Scepter item. Each block fills a SkillDefInfo and hands it to
 * TanksMod.Modules.Skills.CreateSkillDef, which produces a SkillDef. After all are built,
 * RegisterScepterSkill pairs each SkillDef with a secondary-slot variant index on "BasicTankBody".
 * Every activation state named here must also be registered in the States module, and every icon
 * must exist in the main asset bundle. The upgraded states for the projectile cannons fire the
 * prefabs built in the Projectiles module.
 */
using AncientScepter;
using EntityStates;
using RoR2;
using RoR2.Skills;
using TanksMod.Modules;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.Modules
{
    internal class Skills
    {
        /// <summary>
        /// Prepended to every language token. For example, prefix +
        /// "_BASICTANK_BODY_SECONDARY_SCEPTER_CANNON_NAME" gives
        /// "PELMETIX_BASICTANK_BODY_SECONDARY_SCEPTER_CANNON_NAME". The language entries must use
        /// the same full key or the name shows as the raw token.
        /// </summary>
        private static string prefix = "PELMETIX";

        /// <summary>
        /// Reads AncientScepterItem.instance, so it can only run once the scepter item exists. It
        /// also loads sprites from mainAssetBundle with no null check, so it assumes the bundle
        /// loaded.
        /// </summary>
        public static void RegisterSkills()
        {
            // Declared up front so each definition can be built in its own braced block, which
            // reuses the local name skillDefInfo. All eleven are then available together for
            // registration at the end.
            SkillDef critCannon;
            SkillDef howitzerCannon;
            SkillDef minigun;
            SkillDef knocker;
            SkillDef frenchGun;
            SkillDef t62Cannon;
            SkillDef basicCannon;
            SkillDef AACannon;
            SkillDef cannonMKII;
            SkillDef obliteratorCannon;
            SkillDef celestialCannon;
            {
                // A 7 s cooldown that starts only when the state ends, because
                // beginSkillCooldownOnSkillEnd is true. mustKeyPress requires a fresh press for
                // each shot. Like every skill here, it runs on the state machine named "Weapon2",
                // so the tank body needs a machine with that name.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Doctor's Cannon",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_CANNON_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_CANNON_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("CritCannonScepter"),
                    activationState = new SerializableEntityStateType(typeof(SkillStates.Upgraded_CritCannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 7f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                critCannon = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // The longest cooldown among the plain cannons apart from the obliterator: 16 s,
                // counted from when the charge/shoot chain ends.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Fatman's Cannon",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_HOWITZER_CANNON_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_HOWITZER_CANNON_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("HowitzerCannonScepter"),
                    activationState =
                            new SerializableEntityStateType(
                                typeof(SkillStates.HowitzerCannon.Upgraded_ChargeHowitzerCannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 16f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                howitzerCannon = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // Starts in the wind-up state; the Fire and WhineDown states follow from there. No
                // baseRechargeInterval is set, so it keeps whatever default SkillDefInfo gives.
                // beginSkillCooldownOnSkillEnd is false, so any cooldown starts on activation.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Laser Minigun",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_MINIGUN_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_MINIGUN_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("MinigunScepter"),
                    activationState =
                            new SerializableEntityStateType(
                                typeof(SkillStates.Minigun.Upgraded_Minigun_WhineUp)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    beginSkillCooldownOnSkillEnd = false,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                minigun = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // A 2 s cooldown with one stock, so at most one shot every 2 s after each shot's
                // state ends.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Boxer's Cannon",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_CROMWELL_CANNON_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_CROMWELL_CANNON_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("KnockerCannonScepter"),
                    activationState = new SerializableEntityStateType(typeof(SkillStates.Upgraded_KnockerCannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 2f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                knocker = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // The only fast repeating cannon besides the G/A: 1 s cooldown, and mustKeyPress
                // is false, so holding the key keeps firing. InterruptPriority.Any lets most other
                // states cut it off.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "French Fries",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_FRENCHGUN_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_FRENCHGUN_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("FrenchGunScepter"),
                    activationState = new SerializableEntityStateType(typeof(SkillStates.Upgraded_FrenchGun)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 1f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.Any,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = false,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                frenchGun = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // A 4 s cooldown, starting after the state ends.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Billy's Cannon",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_T62_CANNON_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_T62_CANNON_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("PiercingCannonScepter"),
                    activationState = new SerializableEntityStateType(typeof(SkillStates.Upgraded_PiercingCannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 4f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                t62Cannon = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // The icon asset name differs from the token and skill names here. Only
                // "BasicCannonScepter" has to exist in the bundle.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Fractured Cannon",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_MAUS_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_MAUS_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("BasicCannonScepter"),
                    activationState = new SerializableEntityStateType(typeof(SkillStates.Upgraded_BasicCannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 10f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                basicCannon = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // Built as a SteppedSkillDef through the generic overload, unlike the others. It
                // has a zero cooldown, resetCooldownTimerOnUse is true, and mustKeyPress is false.
                // With these settings it fires again as soon as the key is held and a stock is
                // back, limited only by how long its state lasts.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "G/A Cannon",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_AA_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_AA_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("AACannonScepter"),
                    activationState = new SerializableEntityStateType(typeof(SkillStates.Upgraded_AACannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 0f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.Any,
                    resetCooldownTimerOnUse = true,
                    isCombatSkill = true,
                    mustKeyPress = false,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                AACannon = TanksMod.Modules.Skills.CreateSkillDef<SteppedSkillDef>(skillDefInfo);
            }

            {
                // A 12 s cooldown. The rain projectile fired by the upgraded artillery state
                // spawns MK II pellets, which is why the Projectiles module links the two.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Cannon MK II",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_CANNON_MKII_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_CANNON_MKII_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("ArtillaryCannonScepter"),
                    activationState = new SerializableEntityStateType(typeof(SkillStates.Upgraded_ArtillaryCannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 12f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                cannonMKII = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            {
                // A 24 s cooldown, the longest here, with InterruptPriority.Any during the
                // charge/shoot chain.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Oppenheimer’s Unreleased Experimental",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_OBLITERATOR_CANNON_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_OBLITERATOR_CANNON_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("ObliteratorCannonScepter"),
                    activationState =
                            new SerializableEntityStateType(
                                typeof(SkillStates.ObliteratorCannon.Upgraded_ChargeObliteratorCannon)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 24f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = true,
                    interruptPriority = InterruptPriority.Any,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 1,
                    requiredStock = 1,
                    stockToConsume = 1
                };
                obliteratorCannon = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }
            {
                // Stock is switched off: requiredStock, stockToConsume and rechargeStock are all
                // 0, and fullRestockOnAssign is false. Activation therefore never waits on a
                // cooldown. Instead, the charging state ends itself when the controller reports
                // less than 100 fuel, which is the real limit on this skill.
                var skillDefInfo = new SkillDefInfo
                {
                    skillName = "Super Laser Cannon",
                    skillNameToken = prefix + "_BASICTANK_BODY_SECONDARY_SCEPTER_CELESTIAL_CANNON_NAME",
                    skillDescriptionToken = prefix + "_BASICTANK_BODY_SCEPTER_SECONDARY_CELESTIAL_CANNON_DESCRIPTION",
                    skillIcon = TanksMod.Modules.Assets.mainAssetBundle.LoadAsset<Sprite>("CelestialCannon"),
                    activationState =
                            new SerializableEntityStateType(typeof(SkillStates.CelestialCannon.Upgraded_CelestialCannonCharging)),
                    activationStateMachineName = "Weapon2",
                    baseMaxStock = 1,
                    baseRechargeInterval = 0f,
                    beginSkillCooldownOnSkillEnd = true,
                    canceledFromSprinting = false,
                    forceSprintDuringState = false,
                    fullRestockOnAssign = false,
                    interruptPriority = InterruptPriority.PrioritySkill,
                    resetCooldownTimerOnUse = false,
                    isCombatSkill = true,
                    mustKeyPress = true,
                    cancelSprintingOnActivation = false,
                    rechargeStock = 0,
                    requiredStock = 0,
                    stockToConsume = 0
                };
                celestialCannon = TanksMod.Modules.Skills.CreateSkillDef(skillDefInfo);
            }

            // The last argument is the variant index within the body's secondary slot. With the
            // scepter, variant 0 is replaced by critCannon, variant 1 by howitzerCannon, and so
            // on. These indices must match the order in which the tank body defines its secondary
            // variants, or a skill gets the wrong upgrade.
            AncientScepterItem.instance.RegisterScepterSkill(critCannon, "BasicTankBody",
                SkillSlot.Secondary, 0);
            AncientScepterItem.instance.RegisterScepterSkill(howitzerCannon, "BasicTankBody",
                SkillSlot.Secondary, 1);
            AncientScepterItem.instance.RegisterScepterSkill(knocker, "BasicTankBody",
                SkillSlot.Secondary, 2);
            AncientScepterItem.instance.RegisterScepterSkill(t62Cannon, "BasicTankBody",
                SkillSlot.Secondary, 3);
            AncientScepterItem.instance.RegisterScepterSkill(frenchGun, "BasicTankBody",
                SkillSlot.Secondary, 4);
            AncientScepterItem.instance.RegisterScepterSkill(minigun, "BasicTankBody",
                SkillSlot.Secondary, 5);
            AncientScepterItem.instance.RegisterScepterSkill(basicCannon, "BasicTankBody",
                SkillSlot.Secondary, 6);
            AncientScepterItem.instance.RegisterScepterSkill(AACannon, "BasicTankBody",
                SkillSlot.Secondary, 7);
            AncientScepterItem.instance.RegisterScepterSkill(cannonMKII, "BasicTankBody",
                SkillSlot.Secondary, 8);
            // Registered before the obliterator because their variant indices are 9 and 10. The
            // order of these calls does not have to follow the build order above; the index is
            // what pairs them.
            AncientScepterItem.instance.RegisterScepterSkill(celestialCannon, "BasicTankBody",
                SkillSlot.Secondary, 9);
            AncientScepterItem.instance.RegisterScepterSkill(obliteratorCannon, "BasicTankBody",
                SkillSlot.Secondary, 10);
        }
    }
}
