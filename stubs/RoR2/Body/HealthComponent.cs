// Stand-in for RoR2's HealthComponent, damage types and reports, the damage receivers, teams, and the death behaviours.
using System;
using EntityStates;
using UnityEngine;
using UnityEngine.Networking;

namespace RoR2
{
    [Flags]
    public enum DamageType : uint
    {
        Generic = 0, NonLethal = 1u << 0, BypassArmor = 1u << 1, SlowOnHit = 1u << 3, WeakPointHit = 1u << 4, Stun1s = 1u << 5,
        BypassOneShotProtection = 1u << 6, IgniteOnHit = 1u << 7, Freeze2s = 1u << 8, ClayGoo = 1u << 9, BleedOnHit = 1u << 10, Shock5s = 1u << 15, CrippleOnHit = 1u << 17, BonusToLowHealth = 1u << 19,
        AOE = 1u << 22
    }

    [Flags]
    public enum DamageTypeExtended : ulong { Generic = 0 }

    public enum DamageSource : byte { NoneSpecified = 0, Primary = 1, Secondary = 2, Utility = 4, Special = 8, Equipment = 16 }

    public struct DamageTypeCombo
    {
        public DamageType damageType;
        public DamageTypeExtended damageTypeExtended;
        public DamageSource damageSource;

        public DamageTypeCombo(DamageType damageType, DamageTypeExtended damageTypeExtended, DamageSource damageSource)
        { this.damageType = damageType; this.damageTypeExtended = damageTypeExtended; this.damageSource = damageSource; }

        public static DamageTypeCombo GenericPrimary => new DamageTypeCombo(DamageType.Generic, DamageTypeExtended.Generic, DamageSource.Primary);
        public static DamageTypeCombo GenericSecondary => new DamageTypeCombo(DamageType.Generic, DamageTypeExtended.Generic, DamageSource.Secondary);
        public static DamageTypeCombo GenericSpecial => new DamageTypeCombo(DamageType.Generic, DamageTypeExtended.Generic, DamageSource.Special);

        public static implicit operator DamageTypeCombo(DamageType type) => new DamageTypeCombo(type, DamageTypeExtended.Generic, DamageSource.NoneSpecified);
        public static DamageTypeCombo operator |(DamageTypeCombo a, DamageTypeCombo b) => new DamageTypeCombo(a.damageType | b.damageType, a.damageTypeExtended | b.damageTypeExtended, a.damageSource | b.damageSource);
        public static bool operator ==(DamageTypeCombo a, DamageTypeCombo b) => a.damageType == b.damageType && a.damageTypeExtended == b.damageTypeExtended && a.damageSource == b.damageSource;
        public static bool operator !=(DamageTypeCombo a, DamageTypeCombo b) => !(a == b);
        public override bool Equals(object obj) => obj is DamageTypeCombo c && c == this;
        public override int GetHashCode() => damageType.GetHashCode() ^ damageSource.GetHashCode();
    }

    public enum DamageColorIndex : byte { Default, DeathMark }

    public struct ProcChainMask
    {
    }

    public class DamageInfo
    {
        public float damage, procCoefficient = 1f;
        public bool crit, rejected;
        public GameObject attacker, inflictor;
        public Vector3 position, force;
        public DamageTypeCombo damageType;
        public DamageColorIndex damageColorIndex;
        public ProcChainMask procChainMask;
        public DamageInfo() { }
    }

    public class DamageReport
    {
        public DamageInfo damageInfo;
        public HealthComponent victim;
        public CharacterBody victimBody, attackerBody;
        public CharacterMaster victimMaster, attackerMaster;
        public BodyIndex victimBodyIndex = BodyIndex.None, attackerBodyIndex = BodyIndex.None;
        public TeamIndex victimTeamIndex = TeamIndex.None, attackerTeamIndex = TeamIndex.None;
        public GameObject attacker;
        public float damageDealt, combinedHealthBeforeDamage;

        public DamageReport(DamageInfo damageInfo, HealthComponent victim, float damageDealt, float combinedHealthBeforeDamage)
        {
            this.damageInfo = damageInfo; this.victim = victim; this.damageDealt = damageDealt; this.combinedHealthBeforeDamage = combinedHealthBeforeDamage;
            attacker = damageInfo.attacker;
            victimBody = victim ? victim.body : null;
            if (victimBody) { victimBodyIndex = victimBody.bodyIndex; victimMaster = victimBody.master; victimTeamIndex = victimBody.teamComponent ? victimBody.teamComponent.teamIndex : TeamIndex.None; }
            attackerBody = attacker ? attacker.GetComponent<CharacterBody>() : null;
            if (attackerBody) { attackerBodyIndex = attackerBody.bodyIndex; attackerMaster = attackerBody.master; attackerTeamIndex = attackerBody.teamComponent ? attackerBody.teamComponent.teamIndex : TeamIndex.None; }
        }
    }

    // The hit as each client hears of it.
    public class DamageDealtMessage
    {
        public GameObject attacker;
        public float damage;
    }

    public interface IOnIncomingDamageServerReceiver { void OnIncomingDamageServer(DamageInfo damageInfo); }
    public interface IOnTakeDamageServerReceiver { void OnTakeDamageServer(DamageReport damageReport); }
    public interface IOnDamageDealtServerReceiver { void OnDamageDealtServer(DamageReport damageReport); }
    public interface IOnKilledServerReceiver { void OnKilledServer(DamageReport damageReport); }
    public interface IOnKilledOtherServerReceiver { void OnKilledOtherServer(DamageReport damageReport); }

    public class HealthComponent : NetworkBehaviour
    {
        public float health = 100f, shield, barrier;
        public bool godMode, isInFrozenState;
        public CharacterBody body;
        public GameObject lastHitAttacker;
        public float lastHitTime = float.NegativeInfinity;
        private bool deathHandled;
        private float lastFullHealth = -1f;

        public float fullHealth => body ? body.maxHealth : 100f;
        public float fullShield => body ? body.maxShield : 0f;
        public float fullCombinedHealth => fullHealth + fullShield;
        public float combinedHealth => health + shield + barrier;
        public bool alive => health > 0f;

        public void Awake() => body = GetComponent<CharacterBody>();

        public void OnStatsChanged()
        {
            if (!body) body = GetComponent<CharacterBody>();
            float full = fullHealth;
            if (lastFullHealth >= 0f && full > lastFullHealth && alive) health += full - lastFullHealth;
            lastFullHealth = full;
            health = Mathf.Min(health, full);
            shield = Mathf.Min(shield, fullShield);
        }

        public void FixedUpdate()
        {
            if (alive && body && body.regen > 0f) health = Mathf.Min(fullHealth, health + body.regen * Time.fixedDeltaTime);
        }

        /// <summary>
        /// This stub applies damage on any peer, doubles crits and has no one-shot protection.
        /// RoR2's TakeDamage returns with a warning when not on the server, multiplies crits by the
        /// attacker's crit multiplier and limits a single hit on a player under one-shot
        /// protection.
        /// </summary>
        public void TakeDamage(DamageInfo damageInfo)
        {
            if (!alive || godMode || damageInfo == null) return;
            if (body && (body.HasBuff(RoR2Content.Buffs.HiddenInvincibility) || body.HasBuff(RoR2Content.Buffs.Immune))) damageInfo.rejected = true;
            foreach (var r in GetComponents<IOnIncomingDamageServerReceiver>()) r.OnIncomingDamageServer(damageInfo);
            if (damageInfo.rejected) return;
            float before = combinedHealth, damage = damageInfo.damage;
            if (damageInfo.crit) damage *= 2f;
            if (body && (damageInfo.damageType.damageType & DamageType.BypassArmor) == 0)
            {
                float armor = body.armor;
                damage *= armor >= 0f ? 100f / (100f + armor) : 2f - 100f / (100f - armor);
            }
            damage = Mathf.Max(damage, 0f);
            float rest = damage;
            float fromBarrier = Mathf.Min(barrier, rest); barrier -= fromBarrier; rest -= fromBarrier;
            float fromShield = Mathf.Min(shield, rest); shield -= fromShield; rest -= fromShield;
            health -= rest;
            if ((damageInfo.damageType.damageType & DamageType.NonLethal) != 0 && health < 1f) health = 1f;
            lastHitAttacker = damageInfo.attacker;
            lastHitTime = Time.fixedTime;
            if (body && damageInfo.force != Vector3.zero && body.characterMotor) body.characterMotor.ApplyForce(damageInfo.force, false, false);
            var report = new DamageReport(damageInfo, this, damage, before);
            foreach (var r in GetComponents<IOnTakeDamageServerReceiver>()) r.OnTakeDamageServer(report);
            if (damageInfo.attacker) foreach (var r in damageInfo.attacker.GetComponents<IOnDamageDealtServerReceiver>()) r.OnDamageDealtServer(report);
            GlobalEventManager.RaiseDamageDealt(report);
            GlobalEventManager.RaiseClientDamageNotified(new DamageDealtMessage { attacker = damageInfo.attacker, damage = damage });
            if (!alive) Die(report);
        }

        private void Die(DamageReport report)
        {
            if (deathHandled) return;
            deathHandled = true;
            health = 0f;
            foreach (var r in GetComponents<IOnKilledServerReceiver>()) r.OnKilledServer(report);
            if (report.attacker) foreach (var r in report.attacker.GetComponents<IOnKilledOtherServerReceiver>()) r.OnKilledOtherServer(report);
            if (GlobalEventManager.instance) GlobalEventManager.instance.OnCharacterDeath(report);
            else GlobalEventManager.RaiseDeath(report);
            var death = GetComponent<CharacterDeathBehavior>();
            if (death) death.OnDeath();
        }

        public void Suicide(GameObject killerOverride = null, GameObject inflictorOverride = null, DamageTypeCombo damageType = default)
        {
            if (!alive) return;
            var info = new DamageInfo { damage = combinedHealth, attacker = killerOverride, inflictor = inflictorOverride, damageType = damageType, position = transform.position };
            info.damageType.damageType |= DamageType.BypassArmor;
            float before = combinedHealth;
            health = 0f; shield = 0f; barrier = 0f;
            Die(new DamageReport(info, this, before, before));
        }
    }

    public class GlobalEventManager : MonoBehaviour
    {
        public static GlobalEventManager instance;
        public static event Action<DamageReport> onCharacterDeathGlobal;
        public static event Action<DamageReport> onServerDamageDealt;
        public static event Action<DamageDealtMessage> onClientDamageNotified;
        public void Awake() => instance = this;
        public void OnCharacterDeath(DamageReport damageReport) => RaiseDeath(damageReport);
        internal static void RaiseDeath(DamageReport report) => onCharacterDeathGlobal?.Invoke(report);
        internal static void RaiseDamageDealt(DamageReport report) => onServerDamageDealt?.Invoke(report);
        // The server sends each hit to every client, the host's own included, which raise this.
        internal static void RaiseClientDamageNotified(DamageDealtMessage message) => onClientDamageNotified?.Invoke(message);
    }

    public class CharacterDeathBehavior : MonoBehaviour
    {
        public EntityStateMachine deathStateMachine;
        public SerializableEntityStateType deathState;
        public EntityStateMachine[] idleStateMachine = new EntityStateMachine[0];

        public void OnDeath()
        {
            var body = GetComponent<CharacterBody>();
            if (body) body.OnDeathStart();
            var esm = deathStateMachine ? deathStateMachine : EntityStateMachine.FindByCustomName(gameObject, "Body");
            if (esm && deathState.stateType != null) esm.SetNextState((EntityState)Activator.CreateInstance(deathState.stateType));
            foreach (var m in idleStateMachine) if (m) m.SetNextState(new Idle());
        }
    }

    public enum TeamIndex : sbyte { None = -1, Player, Monster }

    public class TeamComponent : NetworkBehaviour
    {
        private TeamIndex _teamIndex = TeamIndex.None;
        public TeamIndex teamIndex { get => _teamIndex; set => _teamIndex = value; }
        public CharacterBody body => GetComponent<CharacterBody>();
    }
}
