/*
 * Gives an AI-controlled tank master a randomised loadout and, when a player owns it, mirrors that
 * player's tank setup. Awake rolls one index per loadout row and writes each into the master's
 * loadout under the tank body index. Start, once the body exists, links the body's
 * TankConfiguration to this master; for monsters only, it also copies the rolled indices into that
 * configuration and installs the matching skill definitions on the skill locator. Update re-reads
 * the body components every frame so a new body is picked up, and copies the owning player's model
 * and colour indices onto it. LateUpdate eases the tank's fuel toward its target amount.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
    /// <summary>
    /// Needs a CharacterMaster and a MinionOwnership on the same GameObject; Awake fetches both and
    /// every later method reads them.
    /// </summary>
    internal class TankAIMaster : MonoBehaviour
    {
        private TankController tank;
        private TankConfiguration config;

        private RoR2.CharacterMaster aiMaster;
        private RoR2.MinionOwnership minion;

        private RoR2.CharacterMaster playerMaster;
        private TankConfiguration playerConfig;

        public int bodyId;
        public int turretId;
        /// <summary>
        /// Selects the monster path in Start: only then is the body renamed, are the rolled indices
        /// copied into its configuration and are the skills replaced; otherwise Start only links
        /// the configuration back to this master.
        /// </summary>
        public bool isMonster;

        // new randomised AI ids (since we can't change these between AI and player)
        private int currentBodyId;
        private int currentTurretId;
        private int currentPrimaryId;
        private int currentSecondaryId;
        private int currentUtilityId;
        private int currentSpecialId;
        private int currentGlowId;
        private int currentPaintId;
        private int currentTextureId;
        private bool spawned;

        private void Awake()
        {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so each id
            // lies between 0 and its count minus one; for example Range(0, 11) yields 0 to 10, one
            // value per secondary case in Start.
            currentBodyId = UnityEngine.Random.Range(0, StaticBasicModels.hulls.Length);
            currentTurretId = UnityEngine.Random.Range(0, StaticBasicModels.turrets.Count);
            currentPrimaryId = UnityEngine.Random.Range(0, 5);
            currentSecondaryId = UnityEngine.Random.Range(0, 11);
            currentUtilityId = UnityEngine.Random.Range(0, 6);
            currentSpecialId = UnityEngine.Random.Range(0, 5);

            // The number of names in each colour enum is the number of choices, so the glow and
            // paint rolls cover every enum member.
            var paints = System.Enum.GetNames(typeof(StaticColors.BodyColors));
            var glows = System.Enum.GetNames(typeof(StaticColors.GlowColors));

            currentGlowId = UnityEngine.Random.Range(0, glows.Length);
            currentPaintId = UnityEngine.Random.Range(0, paints.Length);
            currentTextureId = UnityEngine.Random.Range(0, StaticTextures.textures.Count);

            aiMaster = GetComponent<RoR2.CharacterMaster>();
            minion = GetComponent<RoR2.MinionOwnership>();

            // Each rolled index becomes the chosen variant for its row of the tank body's loadout;
            // the cast to uint keeps the value because every roll starts at 0.
            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.primaryRowId, (uint)currentPrimaryId);
            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.secondaryRowId, (uint)currentSecondaryId);
            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.utilityRowId, (uint)currentUtilityId);
            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.specialRowId, (uint)currentSpecialId);
            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.bodyRowId, (uint)currentBodyId);
            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.turretRowId, (uint)currentTurretId);

            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.glowRowId, (uint)currentGlowId);
            // Paint is stored as the body's skin index rather than as a skill row, so the paint
            // roll selects a skin.
            aiMaster.loadout.bodyLoadoutManager.SetSkinIndex(Helpers.TankBodyIndex(), (uint)currentPaintId);
            aiMaster.loadout.bodyLoadoutManager.SetSkillVariant(Helpers.TankBodyIndex(), StaticLoadouts.textureRowId, (uint)currentTextureId);
        }

        #region Player Configuration + AI Player Ids
        private void Start()
        {
            // Runs after Awake and reads the body object the master has spawned; Update then
            // refreshes both references every frame.
            tank = aiMaster.GetBodyObject().GetComponent<TankController>();
            config = aiMaster.GetBodyObject().GetComponent<TankConfiguration>();

            if (config)
            {
                // The configuration is linked to this master for monsters and allies alike.
                config.master = aiMaster;

                if (isMonster)
                {
                    aiMaster.GetBody().baseNameToken = "Celestial War Tank";

                    // The body's configuration receives the same rolls that Awake wrote into the
                    // loadout, so both hold matching indices.
                    config.currentPrimaryId = currentPrimaryId;
                    config.currentSecondaryId = currentSecondaryId;
                    config.currentUtilityId = currentUtilityId;
                    config.currentSpecialId = currentSpecialId;
                    config.currentBodyId = currentBodyId;
                    config.currentTurretId = currentTurretId;
                    config.currentGlowId = currentGlowId;
                    config.currentPaintId = currentPaintId;
                    config.currentTextureId = currentTextureId;

                    // Each switch maps a rolled index to that slot's skill definition by position;
                    // an index with no statement in its case leaves the slot's current skill in
                    // place.
                    switch (currentPrimaryId)
                    {
                        case 0:
                            aiMaster.GetBody().skillLocator.primary.SetBaseSkill(Modules.Survivors.BasicTank.shootSkillDef);
                            break;
                        case 1:
                            aiMaster.GetBody().skillLocator.primary.SetBaseSkill(Modules.Survivors.BasicTank.shootShotgunSkillDef);
                            break;
                        case 2:
                            aiMaster.GetBody().skillLocator.primary.SetBaseSkill(Modules.Survivors.BasicTank.grenadeLauncherSkillDef);
                            break;
                        case 3:
                            aiMaster.GetBody().skillLocator.primary.SetBaseSkill(Modules.Survivors.BasicTank.microMissleLauncherSkillDef);
                            break;
                        case 4:
                            aiMaster.GetBody().skillLocator.primary.SetBaseSkill(Modules.Survivors.BasicTank.flamethrowerSkillDef);
                            break;
                        case 5:
                            aiMaster.GetBody().skillLocator.primary.SetBaseSkill(Modules.Survivors.BasicTank.emptyPrimarySkillDef);
                            break;
                    }

                    // For instance, a rolled secondary of 9 installs celestialCannonSkillDef and a
                    // roll of 0 installs cannonSkillDef.
                    switch (currentSecondaryId)
                    {
                        case 0:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.cannonSkillDef);
                            break;
                        case 1:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.howitzerCannonSkillDef);
                            break;
                        case 2:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.knockerCannonSkillDef);
                            break;
                        case 3:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.piercingCannonSkillDef);
                            break;
                        case 4:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.frenchGunSkillDef);
                            break;
                        case 5:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.minigunSkillDef);
                            break;
                        case 6:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.basicCannonSkillDef);
                            break;
                        case 7:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.aaCannonSkillDef);
                            break;
                        case 8:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.artillaryCannonSkillDef);
                            break;
                        case 9:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.celestialCannonSkillDef);
                            break;
                        case 10:
                            aiMaster.GetBody().skillLocator.secondary.SetBaseSkill(Modules.Survivors.BasicTank.obliteratorCannonSkillDef);
                            break;
                    }

                    switch (currentUtilityId)
                    {
                        case 0:
                            aiMaster.GetBody().skillLocator.utility.SetBaseSkill(Modules.Survivors.BasicTank.plowSkillDef);
                            break;
                        case 1:
                            aiMaster.GetBody().skillLocator.utility.SetBaseSkill(Modules.Survivors.BasicTank.spikesSkillDef);
                            break;
                        case 2:
                            aiMaster.GetBody().skillLocator.utility.SetBaseSkill(Modules.Survivors.BasicTank.turboSkillDef);
                            break;
                        case 3:
                            aiMaster.GetBody().skillLocator.utility.SetBaseSkill(Modules.Survivors.BasicTank.superJumpSkillDef);
                            break;
                        case 4:
                            aiMaster.GetBody().skillLocator.utility.SetBaseSkill(Modules.Survivors.BasicTank.bullDozerSkillDef);
                            break;
                        case 5:
                            aiMaster.GetBody().skillLocator.utility.SetBaseSkill(Modules.Survivors.BasicTank.ripDozerSkillDef);
                            break;
                    }

                    switch (currentSpecialId)
                    {
                        case 0:
                            aiMaster.GetBody().skillLocator.special.SetBaseSkill(Modules.Survivors.BasicTank.landmineSkillDef);
                            break;
                        case 1:
                            aiMaster.GetBody().skillLocator.special.SetBaseSkill(Modules.Survivors.BasicTank.mineFieldWallSkillDef);
                            break;
                        case 2:
                            aiMaster.GetBody().skillLocator.special.SetBaseSkill(Modules.Survivors.BasicTank.barrelLauncherSkillDef);
                            break;
                        case 3:
                            break;
                        case 4:
                            aiMaster.GetBody().skillLocator.special.SetBaseSkill(Modules.Survivors.BasicTank.missleLauncherSkillDef);
                            break;
                    }
                }
            }
        }
        #endregion

        // keep sure we keep the player's skills and visuals whether they die or not
        private void Update()
        {
            // bodyInstanceObject is null while no body exists, so the cached tank and
            // configuration keep their last values until a new body appears.
            if (aiMaster.bodyInstanceObject) 
            { 
                tank = aiMaster.bodyInstanceObject.GetComponent<TankController>();
                // Hands the tank controller the BaseAI on this master's GameObject so the body can
                // reach its AI.
                tank.ai = GetComponent<RoR2.CharacterAI.BaseAI>();
                config = aiMaster.bodyInstanceObject.GetComponent<TankConfiguration>();
            }
            if (tank) tank.ai = GetComponent<RoR2.CharacterAI.BaseAI>();

            // Only an owner driven by a player is remembered, and playerMaster is not cleared when
            // the owner goes away.
            if (minion.ownerMaster)
            {
                if (minion.ownerMaster.playerCharacterMasterController)
                {
                    playerMaster = minion.ownerMaster;
                }
            }

            // playerConfig is replaced only while the player's body exists and carries a
            // TankConfiguration, so after the player dies the last configuration read keeps being
            // used.
            if (playerMaster && playerMaster.GetBody() && playerMaster.GetBody().GetComponent<TankConfiguration>())
            {
                playerConfig = playerMaster.GetBody().GetComponent<TankConfiguration>();
            }

            // Runs every frame while this tank has a body, re-applying the player's body, turret,
            // skill and glow and paint indices so a respawned AI body again matches the player;
            // the texture index is not passed.
            if (playerMaster && playerConfig && aiMaster.bodyInstanceObject)
            {
                // For an owned tank this replaces, each frame, any name token Start may have set.
                aiMaster.GetBody().baseNameToken = "War Tank";
                config.SetModelConfiguration(playerConfig.currentBodyId, playerConfig.currentTurretId, playerConfig.currentPrimaryId, playerConfig.currentSecondaryId, playerConfig.currentUtilityId, playerConfig.currentSpecialId);
                config.SetColorConfiguration(playerConfig.currentGlowId, playerConfig.currentPaintId);
            }
        }

        private void LateUpdate()
        {
            // CurrentFuel returns a reference, so this assignment writes the fuel value itself;
            // MoveTowards shifts it by at most 5 units per second toward GetNewFuelAmount and
            // stops exactly on it, e.g. 0.1 per frame at a 0.02 s frame.
            if (tank) tank.CurrentFuel() = Mathf.MoveTowards(tank.CurrentFuel(), tank.GetNewFuelAmount(), 5 * Time.deltaTime);
        }
    }
}
