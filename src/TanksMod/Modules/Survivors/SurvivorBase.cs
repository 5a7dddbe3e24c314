/*
 * Template for building a survivor. Subclasses supply names, stats and states, and Initialize runs
 * the build steps in a fixed order before adding the body prefab and its SurvivorDef to the
 * content. InitializeCharacter must come first, because the later hooks read bodyPrefab and
 * prefabCharacterModel, which it fills. Hitbox, skill and skin hooks do nothing unless overridden.
 */
using BepInEx.Configuration;
using EntityStates;
using RoR2;
using System;
using UnityEngine;

namespace TanksMod.Modules.Survivors
{
    internal abstract class SurvivorBase
    {
        public GameObject bodyPrefab;
        public GameObject displayPrefab;
        public CharacterModel prefabCharacterModel;

        public abstract string prefabBodyName { get; }
        public abstract string survivorTokenPrefix { get; }
        public abstract BodyInfo bodyInfo { get; set; }
        public virtual CustomRendererInfo[] customRendererInfos { get; set; } = new CustomRendererInfo[0];
        public abstract UnlockableDef characterUnlockableDef { get; }
        public abstract Type characterMainState { get; }
        public abstract ItemDisplaysBase itemDisplays { get; }
        public abstract ConfigEntry<bool> characterEnabledConfig { get; }

        public virtual void Initialize()
        {
            // A null config entry counts as enabled; only an entry set to false skips the whole
            // build and registration.
            if (characterEnabledConfig != null && !characterEnabledConfig.Value) return;

            InitializeCharacter();
            InitializeHitboxes();
            InitializeSkills();
            InitializeSkins();
            InitializeItemDisplays();

            Content.AddBodyPrefab(bodyPrefab);
            Prefabs.RegisterNewSurvivor(bodyPrefab, displayPrefab, bodyInfo.bodyColor, survivorTokenPrefix, characterUnlockableDef, bodyInfo.sortPosition);
        }

        public virtual void InitializeCharacter()
        {
            // The model asset is looked up as mdl plus prefabBodyName, for example mdlBasicCar.
            bodyPrefab = Prefabs.CreatePrefab(bodyInfo.bodyName, "mdl" + prefabBodyName, bodyInfo);
            foreach (EntityStateMachine stateMachine in bodyPrefab.GetComponents<EntityStateMachine>())
                if (stateMachine.customName == "Body") stateMachine.initialStateType = stateMachine.mainStateType = new SerializableEntityStateType(characterMainState);

            prefabCharacterModel = Prefabs.SetupCharacterModel(bodyPrefab, customRendererInfos);
            displayPrefab = Prefabs.CreateDisplayPrefab(prefabBodyName + "Display", bodyPrefab);
        }

        public virtual void InitializeHitboxes() { }

        public virtual void InitializeSkills() { }

        public virtual void InitializeSkins() { }

        public virtual void InitializeItemDisplays()
        {
            ItemDisplayRuleSet itemDisplayRuleSet = ScriptableObject.CreateInstance<ItemDisplayRuleSet>();
            itemDisplayRuleSet.name = "idrs" + prefabBodyName;
            // The rule set is created and attached even when itemDisplays is null, in which case
            // it stays empty.
            prefabCharacterModel.itemDisplayRuleSet = itemDisplayRuleSet;
            if (itemDisplays != null) itemDisplays.SetItemDisplays(itemDisplayRuleSet);
        }
    }
}
