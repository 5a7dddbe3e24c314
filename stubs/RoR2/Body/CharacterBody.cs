// Stand-in for RoR2's CharacterBody: base and level stats, RecalculateStats, buffs, and links to the body's other components.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace RoR2
{
    public enum BodyIndex { None = -1 }

    public class CharacterBody : NetworkBehaviour
    {
        [Flags]
        public enum BodyFlags : uint
        {
            None = 0, IgnoreFallDamage = 1, Mechanical = 2, ImmuneToExecutes = 16, SprintAnyDirection = 32
        }
        public delegate void JumpDelegate();

        public static event Action<CharacterBody> onBodyStartGlobal;
        public event Action<CharacterBody> onRecalculateStats;
        public event Action<GenericSkill> onSkillActivatedServer;
        public event Action<GenericSkill> onSkillActivatedAuthority;
        public JumpDelegate onJump;

        public string baseNameToken, subtitleNameToken;
        public Color bodyColor = Color.clear;
        public Texture portraitIcon;
        public GameObject preferredPodPrefab, _defaultCrosshairPrefab;
        public bool hideCrosshair, autoCalculateLevelStats = true, isPlayerControlled = true;
        public Transform aimOriginTransform;
        public HullClassification hullClassification;
        public BodyFlags bodyFlags;
        public BodyIndex bodyIndex = BodyIndex.None;
        public float spreadBloomDecayTime = 0.45f;
        public float baseMaxHealth = 100f, baseRegen = 1f, baseMaxShield, baseMoveSpeed = 7f, baseAcceleration = 80f, baseJumpPower = 15f, baseDamage = 12f, baseAttackSpeed = 1f, baseCrit = 1f, baseArmor, sprintingSpeedMultiplier = 1.45f;
        public int baseJumpCount = 1;
        public float levelMaxHealth, levelRegen, levelMaxShield, levelMoveSpeed, levelJumpPower, levelDamage, levelAttackSpeed, levelCrit, levelArmor;
        public float maxHealth, regen, maxShield, moveSpeed, acceleration, jumpPower, damage, attackSpeed, crit, armor, cursePenalty = 1f, level = 1f;
        public int maxJumpCount;
        public bool statsDirty;
        public float spreadBloomAngle, aimTimer;

        public CharacterMotor characterMotor;
        public CharacterDirection characterDirection;
        public HealthComponent healthComponent;
        public InputBankTest inputBank;
        public SkillLocator skillLocator;
        public ModelLocator modelLocator;
        public TeamComponent teamComponent;
        public CharacterMaster master;

        private bool _isSprinting;
        private Dictionary<BuffIndex, int> buffs = new Dictionary<BuffIndex, int>();
        private readonly List<KeyValuePair<BuffIndex, float>> timedBuffs = new List<KeyValuePair<BuffIndex, float>>();

        public bool isSprinting { get => _isSprinting; set { if (_isSprinting != value) { _isSprinting = value; RecalculateStats(); } } }
        public Inventory inventory => master ? master.inventory : null;
        /// <summary>
        /// The authority check is fixed to true in this stub, so every caller acts as the
        /// authority; the game works it out from the body's network identity.
        /// </summary>
        public bool hasEffectiveAuthority => true;
        public float radius => characterMotor && characterMotor.Motor ? characterMotor.Motor.CapsuleRadius : 1f;
        public Vector3 corePosition => transform.position;
        public Vector3 footPosition
        {
            get
            {
                var m = characterMotor ? characterMotor.Motor : null;
                return m ? transform.position + Vector3.up * (m.CapsuleYOffset - m.CapsuleHeight * 0.5f) : transform.position;
            }
        }
        public Vector3 aimOrigin => aimOriginTransform ? aimOriginTransform.position : corePosition;
        public VehicleSeat currentVehicle;

        public void Awake()
        {
            buffs = new Dictionary<BuffIndex, int>();
            characterMotor = characterMotor ? characterMotor : GetComponent<CharacterMotor>();
            characterDirection = characterDirection ? characterDirection : GetComponent<CharacterDirection>();
            healthComponent = GetComponent<HealthComponent>();
            inputBank = GetComponent<InputBankTest>();
            skillLocator = GetComponent<SkillLocator>();
            modelLocator = GetComponent<ModelLocator>();
            teamComponent = GetComponent<TeamComponent>();
            RecalculateStats();
            if (healthComponent) healthComponent.health = healthComponent.fullHealth;
        }

        public void Start()
        {
            if (!characterMotor) characterMotor = GetComponent<CharacterMotor>();
            if (!characterDirection) characterDirection = GetComponent<CharacterDirection>();
            RecalculateStats();
            if (healthComponent) { healthComponent.health = healthComponent.fullHealth; healthComponent.shield = healthComponent.fullShield; }
            onBodyStartGlobal?.Invoke(this);
        }

        public void FixedUpdate()
        {
            float dt = Time.fixedDeltaTime;
            for (int i = timedBuffs.Count - 1; i >= 0; i--)
            {
                var t = timedBuffs[i];
                if (t.Value - dt <= 0f) { timedBuffs.RemoveAt(i); RemoveBuff(t.Key); }
                else timedBuffs[i] = new KeyValuePair<BuffIndex, float>(t.Key, t.Value - dt);
            }
            if (aimTimer > 0f) aimTimer -= dt;
            spreadBloomAngle = Mathf.Max(0f, spreadBloomAngle - dt / Mathf.Max(spreadBloomDecayTime, 0.01f));
            if (statsDirty) RecalculateStats();
        }

        /// <summary>
        /// This stub builds stats only from base and per-level values, the CloakSpeed buff and
        /// sprinting, and ignores the inventory; the game's RecalculateStats also folds in items
        /// and many other buffs.
        /// </summary>
        public void RecalculateStats()
        {
            float lvl = Mathf.Max(level, 1f) - 1f;
            maxHealth = baseMaxHealth + levelMaxHealth * lvl;
            maxShield = baseMaxShield + levelMaxShield * lvl;
            regen = baseRegen + levelRegen * lvl;
            float speedMul = 1f;
            if (HasBuff(RoR2Content.Buffs.CloakSpeed)) speedMul += 0.4f;
            moveSpeed = (baseMoveSpeed + levelMoveSpeed * lvl) * speedMul;
            if (_isSprinting) moveSpeed *= sprintingSpeedMultiplier;
            acceleration = baseMoveSpeed > 0f ? baseAcceleration * moveSpeed / baseMoveSpeed : baseAcceleration;
            jumpPower = baseJumpPower + levelJumpPower * lvl;
            maxJumpCount = baseJumpCount;
            damage = baseDamage + levelDamage * lvl;
            attackSpeed = baseAttackSpeed + levelAttackSpeed * lvl;
            crit = baseCrit + levelCrit * lvl;
            armor = baseArmor + levelArmor * lvl;
            statsDirty = false;
            if (healthComponent) healthComponent.OnStatsChanged();
            onRecalculateStats?.Invoke(this);
        }

        public void MarkAllStatsDirty() => statsDirty = true;

        private static BuffIndex Index(BuffDef def) => def ? def.buffIndex : BuffIndex.None;
        public int GetBuffCount(BuffIndex index) => buffs.TryGetValue(index, out int n) ? n : 0;
        public bool HasBuff(BuffIndex index) => GetBuffCount(index) > 0;
        public bool HasBuff(BuffDef def) => HasBuff(Index(def));
        public void SetBuffCount(BuffIndex index, int count)
        {
            if (index == BuffIndex.None) return;
            buffs[index] = Mathf.Max(0, count);
            RecalculateStats();
        }
        public void AddBuff(BuffIndex index) => SetBuffCount(index, GetBuffCount(index) + 1);
        public void AddBuff(BuffDef def) => AddBuff(Index(def));
        public void RemoveBuff(BuffIndex index) { if (HasBuff(index)) SetBuffCount(index, GetBuffCount(index) - 1); }
        public void RemoveBuff(BuffDef def) => RemoveBuff(Index(def));
        public void AddTimedBuff(BuffIndex index, float duration)
        {
            if (index == BuffIndex.None) return;
            AddBuff(index);
            timedBuffs.Add(new KeyValuePair<BuffIndex, float>(index, duration));
        }
        public void AddTimedBuff(BuffDef def, float duration) => AddTimedBuff(Index(def), duration);
        public void AddTimedBuffAuthority(BuffIndex index, float duration) => AddTimedBuff(index, duration);
        public void RemoveOldestTimedBuff(BuffIndex index)
        {
            int i = timedBuffs.FindIndex(t => t.Key == index);
            if (i < 0) return;
            timedBuffs.RemoveAt(i);
            RemoveBuff(index);
        }

        public void SetAimTimer(float duration) => aimTimer = duration;
        public void AddSpreadBloom(float value) => spreadBloomAngle = Mathf.Min(spreadBloomAngle + value, 1f);
        /// <summary>
        /// This stub rolls against crit alone, while the game's roll also takes the master's luck
        /// into account.
        /// </summary>
        public bool RollCrit() => UnityEngine.Random.value * 100f < crit;
        public void OnSkillActivated(GenericSkill skill) { onSkillActivatedAuthority?.Invoke(skill); onSkillActivatedServer?.Invoke(skill); }
        public void OnDeathStart() { }
    }

    public enum BuffIndex { None = -1 }

    public class BuffDef : ScriptableObject
    {
        private static int nextIndex;
        /// <summary>
        /// A buff index is taken from a running counter here as soon as a BuffDef is created; in
        /// the game, the index stays None until the buff catalog assigns it.
        /// </summary>
        public BuffIndex buffIndex = (BuffIndex)nextIndex++;
    }

    public static partial class RoR2Content
    {
        public static class Buffs
        {
            public static BuffDef HiddenInvincibility = Make("bdHiddenInvincibility"), Cloak = Make("bdCloak"), CloakSpeed = Make("bdCloakSpeed"), Immune = Make("bdImmune");
        }
        internal static BuffDef Make(string name) { var d = ScriptableObject.CreateInstance<BuffDef>(); d.name = name; return d; }
    }

    public static partial class JunkContent
    {
        public static class Buffs
        {
            public static BuffDef IgnoreFallDamage = RoR2Content.Make("bdIgnoreFallDamage");
        }
    }
}
