/*
 * Fires one burst of the tank's two machine guns per state entry. On its first tick the state
 * fires two hitscan bullets with identical settings, one from each muzzle. It then returns to the
 * main state after a short duration scaled by attack speed. Bullets, recoil, sound, muzzle flashes
 * and the fire animation happen only on the authority client, while spread bloom is added on every
 * client. The fire animation plays on the animator selected in OnEnter.
 */
using EntityStates.Commando.CommandoWeapon;
using RoR2;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicTank._PRIMARY
{
    public class MachineGun : BasicSkillBase
    {
        public static float damageCoefficient = 0.4f;
        public static float procCoefficient = 0.25f;
        public static float baseDuration = 0.09f;
        public static float force = 10f;
        public static float recoil = 0.1f;
        public static float range = 256f;
        public static GameObject tracerEffectPrefab = LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/Tracers/TracerGoldGat");

        public float duration;

        private string muzzleString;

        private string muzzleString2;

        public bool fired;

        private BulletAttack attack1;
        private BulletAttack attack2;

        public override void OnEnter()
        {
            base.OnEnter();
            muzzleString = "SmallGunMuzzle0";
            muzzleString2 = "FrontalMachineGunMuzzle0";
            SetAnimator("MachineGun", AnimationIdentifier.AnimationType.Weapon);
            // At attack speed 1 the state lasts 0.09 s; at attack speed 2 it lasts 0.045 s.
            duration = baseDuration / attackSpeedStat;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // The fired flag limits the burst to one per state entry, however many ticks pass
            // before the duration ends.
            if (!fired)
            {
                Fire();
                fired = true;
            }
            if (base.fixedAge >= duration && base.isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

        private void Fire()
        {
            // Bloom is added outside the authority check, so every client widens the spread.
            base.characterBody.AddSpreadBloom(1.5f);
            if (base.isAuthority)
            {
                Ray aimRay = GetAimRay();

                AddRecoil(-1f * recoil, -2f * recoil, -0.5f * recoil, 0.5f * recoil);

                attack1 = new BulletAttack();
                attack1.bulletCount = 1;
                attack1.aimVector = GetPrimaryMuzzleForwardDirection(aimRay);
                attack1.origin = aimRay.origin;
                // Damage is taken directly from the character body: with 20 damage, each bullet
                // deals 0.4 × 20 = 8 before crit and distance falloff.
                attack1.damage = damageCoefficient * base.characterBody.damage;
                attack1.damageColorIndex = DamageColorIndex.Default;
                attack1.damageType = DamageType.Generic;
                attack1.falloffModel = BulletAttack.FalloffModel.DefaultBullet;
                attack1.maxDistance = range;
                attack1.force = force;
                attack1.hitMask = LayerIndex.CommonMasks.bullet;
                // The spread roll falls between 0.1 and 7.5, then is cut to a quarter in both
                // pitch and yaw by the two scale settings below.
                attack1.minSpread = 0.1f;
                attack1.maxSpread = 7.5f;
                attack1.isCrit = base.RollCrit();
                attack1.owner = base.gameObject;
                attack1.muzzleName = muzzleString;
                attack1.smartCollision = false;
                attack1.procChainMask = default(ProcChainMask);
                attack1.procCoefficient = procCoefficient;
                attack1.radius = 0.75f;
                attack1.sniper = false;
                attack1.stopperMask = LayerIndex.CommonMasks.bullet;
                attack1.tracerEffectPrefab = tracerEffectPrefab;
                attack1.spreadPitchScale = 0.25f;
                attack1.spreadYawScale = 0.25f;
                attack1.queryTriggerInteraction = QueryTriggerInteraction.UseGlobal;
                attack1.hitEffectPrefab = FirePistol2.hitEffectPrefab;
                attack1.damageType.damageSource = DamageSource.Primary;

                // The second shot reuses every setting of the first and only swaps the muzzle
                // name. Both guns therefore share the aim, the damage and the single crit roll.
                attack2 = attack1;

                attack1.Fire();

                attack2.muzzleName = muzzleString2;

                attack2.Fire();

                EffectManager.SimpleSoundEffect(Sounds.machineGunSound.index, base.gameObject.transform.position, true);

                EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, base.gameObject, muzzleString, true);
                EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, base.gameObject, muzzleString2, true);
                if (animator)
                    animator.Play("MachineGunFire", -1, 0f);
            }
        }

        public override EntityStates.InterruptPriority GetMinimumInterruptPriority()
        {
            return EntityStates.InterruptPriority.Skill;
        }
    }
}
