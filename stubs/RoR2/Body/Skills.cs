// Stand-in for RoR2's skills: SkillLocator, GenericSkill (stocks, cooldowns, activation), SkillDef, SteppedSkillDef and SkillFamily.
using System;
using System.Collections.Generic;
using EntityStates;
using RoR2.Skills;
using UnityEngine;

namespace RoR2
{
    public enum SkillSlot { None = -1, Primary, Secondary, Utility, Special }

    public class SkillLocator : MonoBehaviour
    {
        [Serializable]
        public struct PassiveSkill
        {
            public bool enabled;
            public string skillNameToken, skillDescriptionToken;
            public Sprite icon;
        }

        public GenericSkill primary, secondary, utility, special;
        public PassiveSkill passiveSkill;
        public GenericSkill[] allSkills = new GenericSkill[0];

        public void Awake() { if (allSkills == null || allSkills.Length == 0) allSkills = GetComponents<GenericSkill>(); }

        public GenericSkill GetSkill(SkillSlot slot)
        {
            switch (slot)
            {
                case SkillSlot.Primary: return primary;
                case SkillSlot.Secondary: return secondary;
                case SkillSlot.Utility: return utility;
                case SkillSlot.Special: return special;
                default: return null;
            }
        }
        public SkillSlot FindSkillSlot(GenericSkill skill) => !skill ? SkillSlot.None : skill == primary ? SkillSlot.Primary : skill == secondary ? SkillSlot.Secondary : skill == utility ? SkillSlot.Utility : skill == special ? SkillSlot.Special : SkillSlot.None;
        public GenericSkill FindSkillByDef(SkillDef skillDef) => Array.Find(allSkills, s => s && s.skillDef == skillDef);
        public void DeductCooldownFromAllSkillsAuthority(float deduction) => DeductCooldownFromAllSkillsServer(deduction);
        public void DeductCooldownFromAllSkillsServer(float deduction) { foreach (var s in allSkills) if (s && s.stock < s.maxStock) s.rechargeStopwatch += deduction; }
    }

    public class GenericSkill : MonoBehaviour
    {
        public enum SkillOverridePriority { Default, Loadout, Upgrade, Contextual, Network }

        public string skillName;
        public SkillFamily _skillFamily;
        public bool hideInCharacterSelect;
        public float cooldownOverride;
        public float cooldownScale = 1f, flatCooldownReduction, temporaryCooldownPenalty;
        public int bonusStockFromBody;
        public float rechargeStopwatch;
        public object skillInstanceData;
        public EntityStateMachine stateMachine;
        public CharacterBody characterBody;
        public event Action<GenericSkill> onSkillChanged;

        private SkillDef _baseSkill, _skillDef;
        private int _stock;
        private struct Override { public object source; public SkillDef skillDef; public SkillOverridePriority priority; }
        private readonly List<Override> overrides = new List<Override>();

        public SkillFamily skillFamily => _skillFamily;
        public SkillDef defaultSkillDef => _skillFamily ? _skillFamily.defaultSkillDef : null;
        public SkillDef baseSkill { get => _baseSkill; set => SetBaseSkill(value); }
        public SkillDef skillDef => _skillDef;
        public int stock { get => _stock; set => _stock = Mathf.Min(value, skillDef && skillDef.dontAllowPastMaxStocks ? maxStock : int.MaxValue); }
        private int? maxStockSet;
        public int maxStock { get => maxStockSet ?? (skillDef ? skillDef.GetMaxStock(this) + bonusStockFromBody : 1); set => maxStockSet = value; }
        public float baseRechargeInterval => cooldownOverride > 0f ? cooldownOverride : skillDef ? skillDef.GetRechargeInterval(this) : 0f;
        public float finalRechargeInterval => Mathf.Min(baseRechargeInterval, Mathf.Max(0.5f, baseRechargeInterval * cooldownScale - flatCooldownReduction)) + temporaryCooldownPenalty;
        public float cooldownRemaining => stock >= maxStock ? 0f : finalRechargeInterval - rechargeStopwatch;
        public int rechargeStock => skillDef ? skillDef.GetRechargeStock(this) : 1;
        public bool mustKeyPress => skillDef && skillDef.mustKeyPress;
        public bool beginSkillCooldownOnSkillEnd => skillDef && skillDef.beginSkillCooldownOnSkillEnd;
        public string skillNameToken => skillDef ? skillDef.GetCurrentNameToken(this) : "";
        public Sprite icon => skillDef ? skillDef.GetCurrentIcon(this) : null;

        public void Awake()
        {
            characterBody = GetComponent<CharacterBody>();
            if (!_baseSkill && defaultSkillDef) SetBaseSkill(defaultSkillDef);
        }

        public void Start()
        {
            if (!characterBody) characterBody = GetComponent<CharacterBody>();
            if (!_baseSkill && defaultSkillDef) SetBaseSkill(defaultSkillDef);
            if (!stateMachine && skillDef) stateMachine = EntityStateMachine.FindByCustomName(gameObject, skillDef.activationStateMachineName);
            _stock = maxStock;
        }

        public void FixedUpdate() { if (skillDef) skillDef.OnFixedUpdate(this, Time.fixedDeltaTime); }

        public void SetBaseSkill(SkillDef newSkillDef) { _baseSkill = newSkillDef; Refresh(); }

        public void SetSkillOverride(object source, SkillDef skillDef, SkillOverridePriority priority)
        {
            if (overrides.Exists(o => o.source == source && o.skillDef == skillDef && o.priority == priority)) return;
            overrides.Add(new Override { source = source, skillDef = skillDef, priority = priority });
            Refresh();
        }

        public void UnsetSkillOverride(object source, SkillDef skillDef, SkillOverridePriority priority)
        {
            int i = overrides.FindIndex(o => o.source == source && o.skillDef == skillDef && o.priority == priority);
            if (i < 0) return;
            overrides.RemoveAt(i);
            Refresh();
        }

        private void Refresh()
        {
            SkillDef next = _baseSkill;
            var best = (SkillOverridePriority)(-1);
            foreach (var o in overrides) if (o.priority >= best) { best = o.priority; next = o.skillDef; }
            if (next == _skillDef) return;
            bool first = !_skillDef;
            if (_skillDef) _skillDef.OnUnassigned(this);
            _skillDef = next;
            skillInstanceData = null;
            stateMachine = null;
            if (_skillDef)
            {
                skillInstanceData = _skillDef.OnAssigned(this);
                stateMachine = EntityStateMachine.FindByCustomName(gameObject, _skillDef.activationStateMachineName);
                if (first || _skillDef.fullRestockOnAssign || _stock > maxStock) { _stock = maxStock; rechargeStopwatch = 0f; }
            }
            onSkillChanged?.Invoke(this);
        }

        public bool IsReady() => skillDef && skillDef.IsReady(this);
        public bool CanExecute() => skillDef && skillDef.CanExecute(this);
        public bool ExecuteIfReady()
        {
            if (!CanExecute()) return false;
            OnExecute();
            return true;
        }
        public void OnExecute()
        {
            skillDef.OnExecute(this);
            if (characterBody) characterBody.OnSkillActivated(this);
        }

        public void DeductStock(int count) => stock = Mathf.Max(0, stock - count);
        public void AddOneStock() => stock++;

        public void RunRecharge(float dt)
        {
            if (stock >= maxStock) { rechargeStopwatch = 0f; return; }
            if (!beginSkillCooldownOnSkillEnd || !(stateMachine && stateMachine.state != null && skillDef.activationState.stateType == stateMachine.state.GetType())) rechargeStopwatch += dt;
            if (rechargeStopwatch >= finalRechargeInterval) RestockSteplike();
        }

        public void RestockSteplike()
        {
            if (finalRechargeInterval == 0f) { stock = maxStock; rechargeStopwatch = 0f; return; }
            stock = Mathf.Min(stock + rechargeStock, maxStock);
            rechargeStopwatch -= finalRechargeInterval;
            if (stock >= maxStock) rechargeStopwatch = 0f;
        }
    }
}

namespace RoR2.Skills
{
    public class SkillDef : ScriptableObject
    {
        public class BaseSkillInstanceData { }

        public string skillName, skillNameToken, skillDescriptionToken;
        public string[] keywordTokens = new string[0];
        public Sprite icon;
        public SerializableEntityStateType activationState;
        public string activationStateMachineName = "Weapon";
        public InterruptPriority interruptPriority = InterruptPriority.Any;
        public float baseRechargeInterval = 1f;
        public int baseMaxStock = 1, rechargeStock = 1, requiredStock = 1, stockToConsume = 1;
        public bool beginSkillCooldownOnSkillEnd, fullRestockOnAssign = true, dontAllowPastMaxStocks, resetCooldownTimerOnUse, isCombatSkill = true,
            cancelSprintingOnActivation = true, forceSprintDuringState, canceledFromSprinting, mustKeyPress;
        public int skillIndex = -1;

        public virtual BaseSkillInstanceData OnAssigned(GenericSkill skillSlot) => null;
        public virtual void OnUnassigned(GenericSkill skillSlot) { }
        public virtual int GetMaxStock(GenericSkill skillSlot) => baseMaxStock;
        public virtual float GetRechargeInterval(GenericSkill skillSlot) => baseRechargeInterval;
        public virtual int GetRechargeStock(GenericSkill skillSlot) => rechargeStock;
        public virtual string GetCurrentNameToken(GenericSkill skillSlot) => skillNameToken;
        public virtual Sprite GetCurrentIcon(GenericSkill skillSlot) => icon;
        protected bool HasRequiredStockAndDelay(GenericSkill skillSlot) => skillSlot.stock >= requiredStock;
        public virtual bool IsReady(GenericSkill skillSlot) => HasRequiredStockAndDelay(skillSlot);
        public virtual bool CanExecute(GenericSkill skillSlot) =>
            IsReady(skillSlot) && skillSlot.stateMachine && skillSlot.stateMachine.CanInterruptState(interruptPriority);

        /// <summary>
        /// The state gets its activating slot through a public field, or a writable property, named
        /// activatorSkillSlot, found by reflection; RoR2 sets it instead through the state's
        /// ISkillState interface.
        /// </summary>
        public virtual EntityState InstantiateNextState(GenericSkill skillSlot)
        {
            if (activationState.stateType == null) return null;
            var state = (EntityState)Activator.CreateInstance(activationState.stateType);
            var t = state.GetType();
            var f = t.GetField("activatorSkillSlot");
            if (f != null) f.SetValue(state, skillSlot);
            else { var p = t.GetProperty("activatorSkillSlot"); if (p != null && p.CanWrite) p.SetValue(state, skillSlot); }
            return state;
        }

        public virtual void OnExecute(GenericSkill skillSlot)
        {
            var state = InstantiateNextState(skillSlot);
            if (state != null) skillSlot.stateMachine.SetInterruptState(state, interruptPriority);
            if (cancelSprintingOnActivation && skillSlot.characterBody) skillSlot.characterBody.isSprinting = false;
            skillSlot.stock -= stockToConsume;
            if (resetCooldownTimerOnUse) skillSlot.rechargeStopwatch = 0f;
        }

        public virtual void OnFixedUpdate(GenericSkill skillSlot, float deltaTime) => skillSlot.RunRecharge(deltaTime);
    }

    public class SteppedSkillDef : SkillDef
    {
        public interface IStepSetter { void SetStep(int i); }
        public class InstanceData : BaseSkillInstanceData { public int step; }

        public int stepCount = 2;
        /// <summary>
        /// Nothing in this stub reads stepGraceDuration, so the step only advances and wraps
        /// (stepCount 3 gives 0, 1, 2, 0) and never goes back to 0 after a pause; RoR2's
        /// SteppedSkillDef restarts the sequence once the slot has sat idle past the grace time.
        /// </summary>
        public float stepGraceDuration = 0.1f;

        public override BaseSkillInstanceData OnAssigned(GenericSkill skillSlot) => new InstanceData();

        public override EntityState InstantiateNextState(GenericSkill skillSlot)
        {
            var state = base.InstantiateNextState(skillSlot);
            var data = skillSlot.skillInstanceData as InstanceData;
            if (data != null && state is IStepSetter setter)
            {
                setter.SetStep(data.step);
                data.step = stepCount > 0 ? (data.step + 1) % stepCount : 0;
            }
            return state;
        }
    }

    public class PassiveItemSkillDef : SkillDef
    {
    }

    public class SkillFamily : ScriptableObject
    {
        [Serializable]
        public struct Variant
        {
            public SkillDef skillDef;
            public UnlockableDef unlockableDef;
        }

        public Variant[] variants = new Variant[0];
        public uint defaultVariantIndex;
        public int catalogIndex = -1;
        public SkillDef defaultSkillDef => variants != null && defaultVariantIndex < variants.Length ? variants[defaultVariantIndex].skillDef : null;
    }
}
