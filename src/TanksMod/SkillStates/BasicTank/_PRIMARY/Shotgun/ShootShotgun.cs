/*
 * Fires one shotgun blast on entering the state, then moves to PullBackShotgun once a duration
 * scaled by attack speed has passed. OnEnter picks the stunt shell (more pellets, more damage,
 * tighter cone) when the controller reports a stunt success, and the normal shell otherwise.
 * Either way, the BulletAttack and the single primary-stock deduction run only on the authority
 * instance. Muzzle flash, sound, animations and particles play on every instance. OnEnter sets
 * duration before FixedUpdate first reads it.
 */
using RoR2;
using EntityStates;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using EntityStates.Commando.CommandoWeapon;
using EntityStates.Commando;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicTank._PRIMARY.Shotgun
{
    internal class ShootShotgun : BasicSkillBase
    {
        /// <summary>
        /// Pellet damage is the coefficient times characterBody.damage. At body damage 12, a normal
        /// pellet deals 9 and a stunt pellet deals 18. A normal shot's 12 pellets total 9× body
        /// damage and a stunt shot's 18 pellets total 27×, before falloff.
        /// </summary>
        public static float damageCoefficient = 0.75f;
        public static float stuntDamageCoefficient = 1.5f;
        public static int pelletCount = 12;
        public static int stuntPelletCount = 18;
        public static float procCoefficient = 0.2f;
        public static float force = 10f;
        public static float recoil = 0.5f;
        public static float range = 50f;
        public static GameObject tracerEffectPrefab = LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/Tracers/TracerGoldGat");

        private string muzzleString = "SmallGunMuzzle0";
        private float baseDuration = 0.375f;
        /// <summary>
        /// Public, so a state created with this already true enters without firing; OnEnter sets it
        /// after either shot.
        /// </summary>
        public bool hasFired;
        public float duration;
        private BulletAttack attack;

        public override void OnEnter()
        {
            base.OnEnter();
            // The controller records this skill as last used before the shot is chosen.
            controller.lastSkillUsed = Modules.Survivors.BasicTank.shootShotgunSkillDef;
            // Attack speed shortens the state: at 1.5 attack speed, 0.375 / 1.5 gives 0.25 seconds
            // before the pull-back.
            duration = baseDuration / attackSpeedStat;

            //on entering, fire the shotgun
            if (!hasFired)
            {
                // The stunt check happens once, at entry, and decides which shell this whole state
                // fires.
                if (controller.IsStuntSuccess())
                {
                    FireStuntShell();
                }
                else
                {
                    Fire();
                }

                hasFired = true;
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // Only the authority advances the state machine, so non-authority instances never set
            // the next state themselves.
            if (isAuthority)
            {
                // A strict comparison, so the handoff happens on the first fixed tick after the
                // duration, not at it.
                if (fixedAge > duration)
                {
                    outer.SetNextState(new PullBackShotgun());
                }
            }
        }

        private void Fire()
        {
            if (isAuthority)
            {
                characterBody.AddSpreadBloom(1.5f);
                var ray = GetAimRay();

                // With recoil 0.5, the camera kicks upward by 0.5 to 1 and sideways by -0.25 to
                // 0.25.
                AddRecoil(-1f * recoil, -2f * recoil, -0.5f * recoil, 0.5f * recoil);

                // Aim follows the muzzle's forward direction while origin stays at the aim ray
                // origin. RollCrit runs once, so every pellet in the blast shares one crit result.
                // The 0.25 pitch and yaw scales flatten the 0.1–15 spread cone.
                attack = new BulletAttack
                {
                    bulletCount = (uint)pelletCount,
                    aimVector = GetPrimaryMuzzleForwardDirection(ray),
                    origin = ray.origin,
                    damage = damageCoefficient * characterBody.damage,
                    damageColorIndex = DamageColorIndex.Default,
                    damageType = DamageType.Generic,
                    falloffModel = BulletAttack.FalloffModel.DefaultBullet,
                    maxDistance = range,
                    force = force,
                    hitMask = LayerIndex.CommonMasks.bullet,
                    minSpread = 0.1f,
                    maxSpread = 15f,
                    isCrit = RollCrit(),
                    owner = base.gameObject,
                    muzzleName = muzzleString,
                    smartCollision = false,
                    procChainMask = default,
                    procCoefficient = procCoefficient,
                    radius = 0.75f,
                    sniper = false,
                    stopperMask = LayerIndex.CommonMasks.bullet,
                    spreadPitchScale = 0.25f,
                    spreadYawScale = 0.25f,
                    queryTriggerInteraction = QueryTriggerInteraction.UseGlobal,
                    hitEffectPrefab = FirePistol2.hitEffectPrefab,
                    tracerEffectPrefab = FirePistol2.tracerEffectPrefab,
                };
                // Set after the initializer so the primary source is added on top of the Generic
                // type assigned there.
                attack.damageType.damageSource = DamageSource.Primary;
                attack.Fire();

                //deduct a stock
                skillLocator.primary.DeductStock(1);
            }

            // Outside the authority check, so every instance shows the flash and plays the sound.
            EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, gameObject, muzzleString, true);
            Util.PlaySound("Play_ShotgunShot", gameObject);

            // Normalized time 0 restarts each clip from the start on every shot; the fire clip and
            // steam clip target layers -1 and 1, so both can play at once.
            controller.visual.FindAnimator("Shotgun", AnimationIdentifier.AnimationType.Weapon).Play("ShotgunFire", -1, 0f);
            controller.visual.FindAnimator("Shotgun", AnimationIdentifier.AnimationType.Weapon).Play("ShotgunSteamRelease", 1, 0f);
            controller.visual.GetParticle("ShotgunSteamRelease", ParticleIdentifier.ParticleType.Weapon, ParticleIdentifier.SkillType.Primary).Play();
        }

        private void FireStuntShell()
        {
            if(isAuthority)
            {
                characterBody.AddSpreadBloom(1.5f);
                var ray = GetAimRay();

                AddRecoil(-1f * recoil, -2f * recoil, -0.5f * recoil, 0.5f * recoil);

                // Same setup as Fire apart from 18 pellets at the stunt coefficient, a maximum
                // spread of 12.5 instead of 15, and the barrage tracer.
                attack = new BulletAttack
                {
                    bulletCount = (uint)stuntPelletCount,
                    aimVector = GetPrimaryMuzzleForwardDirection(ray),
                    origin = ray.origin,
                    damage = stuntDamageCoefficient * characterBody.damage,
                    damageColorIndex = DamageColorIndex.Default,
                    damageType = DamageType.Generic,
                    falloffModel = BulletAttack.FalloffModel.DefaultBullet,
                    maxDistance = range,
                    force = force,
                    hitMask = LayerIndex.CommonMasks.bullet,
                    minSpread = 0.1f,
                    maxSpread = 12.5f,
                    isCrit = RollCrit(),
                    owner = base.gameObject,
                    muzzleName = muzzleString,
                    smartCollision = false,
                    procChainMask = default,
                    procCoefficient = procCoefficient,
                    radius = 0.75f,
                    sniper = false,
                    stopperMask = LayerIndex.CommonMasks.bullet,
                    spreadPitchScale = 0.25f,
                    spreadYawScale = 0.25f,
                    queryTriggerInteraction = QueryTriggerInteraction.UseGlobal,
                    hitEffectPrefab = FirePistol2.hitEffectPrefab,
                    tracerEffectPrefab = FireBarrage.tracerEffectPrefab,
                };
                attack.damageType.damageSource = DamageSource.Primary;
                attack.Fire();

                //deduct a stock
                skillLocator.primary.DeductStock(1);
            }
            
            EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, gameObject, muzzleString, true);
            Util.PlaySound("Play_ShotgunShot", gameObject);
            Util.PlaySound("Play_ShotgunShot", gameObject);
            
            controller.visual.FindAnimator("Shotgun", AnimationIdentifier.AnimationType.Weapon).Play("ShotgunFire", -1, 0f);
            controller.visual.FindAnimator("Shotgun", AnimationIdentifier.AnimationType.Weapon).Play("ShotgunSteamRelease", 1, 0f);
            controller.visual.GetParticle("ShotgunSteamRelease", ParticleIdentifier.ParticleType.Weapon, ParticleIdentifier.SkillType.Primary).Play();
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            // The shot cannot be cut short by lower-priority requests before it hands off to the
            // pull-back.
            return InterruptPriority.Skill;
        }
    }
}
