/*
 * Builds survivor prefabs from the game's Commando body. A body clone gets the asset bundle's
 * model, the BodyInfo stats and a camera setup, plus a hurt box wired to its health.
 * SetupCharacterModel then fills renderer info for the CharacterModel, CreateDisplayPrefab makes a
 * model-only display copy, and RegisterNewSurvivor hands a SurvivorDef to Content. CreatePrefab
 * must run before SetupCharacterModel and CreateDisplayPrefab, since both read the model through
 * the prefab's ModelLocator. Hitboxes are added separately, by name, on request.
 */
using R2API;
using RoR2;
using System.Collections.Generic;
using UnityEngine;

namespace TanksMod.Modules
{
    internal static class Prefabs
    {
        // A new body cloned from the game's own, carrying the bundle's model and the body's stats.
        internal static GameObject CreatePrefab(string bodyName, string modelName, BodyInfo bodyInfo)
        {
            GameObject newPrefab = PrefabAPI.InstantiateClone(LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterBodies/CommandoBody"), bodyName);
            GameObject modelAsset = Assets.mainAssetBundle ? Assets.mainAssetBundle.LoadAsset<GameObject>(modelName) : null;
            // With no bundle or no asset, the Commando clone is returned as is: its old model,
            // stats and hurt boxes stay, and none of the steps below run.
            if (!modelAsset)
            {
                Debug.LogError("Failed to load model: " + modelName);
                return newPrefab;
            }

            ModelLocator modelLocator = newPrefab.GetComponent<ModelLocator>();
            Transform modelBase = modelLocator.modelBaseTransform;
            // The cloned Commando model is removed first, so only the new model sits under the
            // model base.
            if (modelLocator.modelTransform) Object.DestroyImmediate(modelLocator.modelTransform.gameObject);
            // The false flag keeps this clone from being registered as a networked prefab; it is
            // only a child of the body.
            GameObject model = PrefabAPI.InstantiateClone(modelAsset, modelName, false);
            model.transform.SetParent(modelBase, false);
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            // ModelLocator now points at the new model, which is where SetupHurtboxes,
            // SetupCharacterModel and CreateDisplayPrefab look for it later.
            modelLocator.modelTransform = model.transform;

            CharacterBody body = newPrefab.GetComponent<CharacterBody>();
            body.name = bodyName;
            body.baseNameToken = bodyInfo.bodyNameToken;
            body.subtitleNameToken = bodyInfo.subtitleNameToken;
            body.portraitIcon = bodyInfo.characterPortrait;
            body.bodyColor = bodyInfo.bodyColor;
            body._defaultCrosshairPrefab = bodyInfo.crosshair;
            body.hideCrosshair = false;
            // A null pod prefab leaves this body with no spawn pod set.
            body.preferredPodPrefab = null;
            body.bodyFlags = bodyInfo.flags;

            body.baseMaxHealth = bodyInfo.maxHealth;
            body.baseRegen = bodyInfo.healthRegen;
            body.baseArmor = bodyInfo.armor;
            body.baseMaxShield = bodyInfo.shield;
            body.baseDamage = bodyInfo.damage;
            body.baseAttackSpeed = bodyInfo.attackSpeed;
            body.baseCrit = bodyInfo.crit;
            body.baseMoveSpeed = bodyInfo.moveSpeed;
            body.baseAcceleration = bodyInfo.acceleration;
            body.baseJumpPower = bodyInfo.jumpPower;
            body.baseJumpCount = bodyInfo.jumpCount;
            body.autoCalculateLevelStats = bodyInfo.autoCalculateLevelStats;
            // The automatic branch sets only health, shield, regen and damage growth: 30% of base
            // for health and shield, rounded, and 20% for regen and damage. For example, base
            // health 110 gives 33 per level. Attack speed, crit, move speed and jump growth keep
            // whatever values the Commando clone had.
            if (bodyInfo.autoCalculateLevelStats)
            {
                body.levelMaxHealth = Mathf.Round(body.baseMaxHealth * 0.3f);
                body.levelMaxShield = Mathf.Round(body.baseMaxShield * 0.3f);
                body.levelRegen = body.baseRegen * 0.2f;
                body.levelDamage = body.baseDamage * 0.2f;
            }
            else
            {
                body.levelMaxHealth = bodyInfo.healthGrowth;
                body.levelMaxShield = bodyInfo.shieldGrowth;
                body.levelRegen = bodyInfo.regenGrowth;
                body.levelDamage = bodyInfo.damageGrowth;
                body.levelAttackSpeed = bodyInfo.attackSpeedGrowth;
                body.levelCrit = bodyInfo.critGrowth;
                body.levelMoveSpeed = bodyInfo.moveSpeedGrowth;
                body.levelJumpPower = bodyInfo.jumpPowerGrowth;
            }
            // Armor growth comes from BodyInfo in both branches.
            body.levelArmor = bodyInfo.armorGrowth;

            body.aimOriginTransform.localPosition = bodyInfo.aimOriginPosition;
            CameraTargetParams cameraTargetParams = newPrefab.GetComponent<CameraTargetParams>();
            Transform cameraPivot = newPrefab.transform.Find("CameraPivot");
            // If the clone has no CameraPivot child, the pivot position is not applied and the
            // camera params receive a null pivot.
            if (cameraPivot) cameraPivot.localPosition = bodyInfo.cameraPivotPosition;
            if (cameraTargetParams)
            {
                cameraTargetParams.cameraPivotTransform = cameraPivot;
                // A fresh params object is used, so only idealLocalCameraPos is set and the other
                // fields keep their defaults. The depth goes on the z axis, so a depth of -10
                // gives a camera position of (0, 0, -10).
                cameraTargetParams.cameraParams = ScriptableObject.CreateInstance<CharacterCameraParams>();
                cameraTargetParams.cameraParams.data.idealLocalCameraPos = new Vector3(0f, 0f, bodyInfo.cameraParamsDepth);
            }

            SetupHurtboxes(newPrefab, model);
            return newPrefab;
        }

        // The model's main hurt box (child "MainHurtbox") joined to the body's health.
        private static void SetupHurtboxes(GameObject prefab, GameObject model)
        {
            HealthComponent healthComponent = prefab.GetComponent<HealthComponent>();
            ChildLocator childLocator = model.GetComponent<ChildLocator>();
            Transform mainHurtboxTransform = childLocator ? childLocator.FindChild("MainHurtbox") : null;
            // Without a ChildLocator, or a child named MainHurtbox, the model gets no hurt box at
            // all.
            if (!mainHurtboxTransform) return;
            // Existing components are reused and missing ones added, so running this on a model
            // that already has a group keeps that single group.
            HurtBoxGroup hurtBoxGroup = model.GetComponent<HurtBoxGroup>() ?? model.AddComponent<HurtBoxGroup>();
            HurtBox mainHurtbox = mainHurtboxTransform.GetComponent<HurtBox>() ?? mainHurtboxTransform.gameObject.AddComponent<HurtBox>();
            mainHurtbox.gameObject.layer = LayerIndex.entityPrecise.intVal;
            // A capsule collider is added only when the child has no collider of its own.
            mainHurtbox.collider = mainHurtbox.GetComponent<Collider>() ?? mainHurtbox.gameObject.AddComponent<CapsuleCollider>();
            mainHurtbox.healthComponent = healthComponent;
            mainHurtbox.isBullseye = true;
            mainHurtbox.damageModifier = HurtBox.DamageModifier.Normal;
            mainHurtbox.hurtBoxGroup = hurtBoxGroup;
            mainHurtbox.indexInGroup = 0;
            // The group holds exactly this one box, so it is both the main box and the only
            // bullseye, matching indexInGroup 0 and bullseyeCount 1.
            hurtBoxGroup.hurtBoxes = new HurtBox[] { mainHurtbox };
            hurtBoxGroup.mainHurtBox = mainHurtbox;
            hurtBoxGroup.bullseyeCount = 1;
        }

        /// <summary>
        /// Attaches a CharacterModel, or reuses an existing one, on the model found through
        /// ModelLocator. Its renderer list is filled from rendererInfos, matched to children by
        /// their ChildLocator names.
        /// </summary>
        internal static CharacterModel SetupCharacterModel(GameObject prefab, CustomRendererInfo[] rendererInfos)
        {
            Transform model = prefab.GetComponent<ModelLocator>().modelTransform;
            CharacterModel characterModel = model.GetComponent<CharacterModel>() ?? model.gameObject.AddComponent<CharacterModel>();
            characterModel.body = prefab.GetComponent<CharacterBody>();
            characterModel.autoPopulateLightInfos = true;
            characterModel.invisibilityCount = 0;

            ChildLocator childLocator = model.GetComponent<ChildLocator>();
            List<CharacterModel.RendererInfo> infos = new List<CharacterModel.RendererInfo>();
            // A null array counts as empty. Entries whose child or Renderer is missing are skipped
            // silently, so the result can have fewer entries than the input.
            foreach (CustomRendererInfo info in rendererInfos ?? new CustomRendererInfo[0])
            {
                Transform child = childLocator ? childLocator.FindChild(info.childName) : null;
                Renderer renderer = child ? child.GetComponent<Renderer>() : null;
                if (!renderer) continue;
                // The material falls back to the renderer's shared material when the entry gives
                // none, and shadows are always cast.
                infos.Add(new CharacterModel.RendererInfo
                {
                    renderer = renderer,
                    defaultMaterial = info.material ? info.material : renderer.sharedMaterial,
                    ignoreOverlays = info.ignoreOverlays,
                    defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On
                });
            }
            characterModel.baseRendererInfos = infos.ToArray();
            // Shader conversion runs over the whole model, including renderers not listed above.
            Assets.ConvertAllRenderersToHopooShader(model.gameObject);
            return characterModel;
        }

        // The character-select display: a copy of the body's model.
        internal static GameObject CreateDisplayPrefab(string displayName, GameObject prefab)
        {
            GameObject display = PrefabAPI.InstantiateClone(prefab.GetComponent<ModelLocator>().modelTransform.gameObject, displayName, false);
            CharacterModel characterModel = display.GetComponent<CharacterModel>();
            // The display copy is unlinked from the body, so its CharacterModel no longer refers
            // to the body prefab.
            if (characterModel) characterModel.body = null;
            return display;
        }

        /// <summary>
        /// Names and tokens are derived from the body name and the prefix. A body named
        /// BasicCarBody with prefix PELMETIX_BASICCAR_BODY_ yields the cachedName BasicCar and the
        /// display token PELMETIX_BASICCAR_BODY_NAME. Replace removes every occurrence of Body in
        /// the name.
        /// </summary>
        internal static void RegisterNewSurvivor(GameObject bodyPrefab, GameObject displayPrefab, Color charColor, string tokenPrefix, UnlockableDef unlockableDef, float sortPosition)
        {
            SurvivorDef survivorDef = ScriptableObject.CreateInstance<SurvivorDef>();
            survivorDef.bodyPrefab = bodyPrefab;
            survivorDef.displayPrefab = displayPrefab;
            survivorDef.primaryColor = charColor;
            survivorDef.cachedName = bodyPrefab.name.Replace("Body", "");
            survivorDef.displayNameToken = tokenPrefix + "NAME";
            survivorDef.descriptionToken = tokenPrefix + "DESCRIPTION";
            survivorDef.outroFlavorToken = tokenPrefix + "OUTRO_FLAVOR";
            survivorDef.mainEndingEscapeFailureFlavorToken = tokenPrefix + "OUTRO_FAILURE";
            survivorDef.desiredSortPosition = sortPosition;
            survivorDef.unlockableDef = unlockableDef;
            Content.AddSurvivorDef(survivorDef);
        }

        /// <summary>
        /// Each call adds a new HitBoxGroup to the prefab, so several named groups can sit side by
        /// side. A missing transform logs an error and adds nothing.
        /// </summary>
        internal static void SetupHitbox(GameObject prefab, Transform hitboxTransform, string hitboxName)
        {
            if (!hitboxTransform)
            {
                Debug.LogError("No hitbox transform for " + hitboxName);
                return;
            }
            HitBoxGroup hitBoxGroup = prefab.AddComponent<HitBoxGroup>();
            HitBox hitBox = hitboxTransform.GetComponent<HitBox>() ?? hitboxTransform.gameObject.AddComponent<HitBox>();
            // The hitbox object is moved to the projectile layer and becomes the only box in its
            // group.
            hitboxTransform.gameObject.layer = LayerIndex.projectile.intVal;
            hitBoxGroup.hitBoxes = new HitBox[] { hitBox };
            hitBoxGroup.groupName = hitboxName;
        }
    }
}
