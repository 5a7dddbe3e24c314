/*
 * Provides the scepter-upgraded minigun states. WhineUp swaps in the upgraded fire and whine-down
 * states before its base entry runs, so spinning up leads into Upgraded_Minigun_Fire. The fire
 * state builds heat on every shot tick and fires one igniting bullet per shot, with doubled damage
 * once heat reaches the trigger threshold. It also keeps a colored laser line running from the
 * cannon muzzle to whatever the gun points at. Overheating, or releasing the secondary skill on
 * the authority, moves to the whine-down state. OnExit stops the looping sound and destroys the
 * laser.
 */
using TanksMod.SkillStates.BasicTank._SECONDARY.Minigun;
using UnityEngine;
using UnityEngine.Networking;
using EntityStates;
using EntityStates.Commando.CommandoWeapon;
using EntityStates.ClayBruiser.Weapon;
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components.FX;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates.Minigun
{
    internal class Upgraded_Minigun_Fire : Minigun_Fire
    {
        public GameObject laserPrefab = Assets.laserEffect;

        public uint loop;
        public LineRenderer laserLine;
        public LineRenderer_ShrinkOverTime shrink;

        private BulletAttack attack;

        public override void OnEnter()
        {
            // All of these tuning fields are set before base.OnEnter, so the base entry sees the
            // upgraded values.
            fireDamageCoeficient = 0.55f;

            minSpread = 0f;

            maxSpread = 5f;

            spreadBloom = 0.5f;

            playNormalMinigunSound = false;

            // The playing ID is kept so that OnExit can stop this exact loop.
            loop = AkSoundEngine.PostEvent("Play_Scepter_Minigun", gameObject);

            fireFireByForce = true;

            base.OnEnter();

            // The laser is parented to the muzzle so it follows the gun. Its widths start at zero,
            // and shrink.SetScale widens it on each shot.
            laserLine = Object.Instantiate(laserPrefab, base.transform.position, base.transform.rotation).GetComponent<LineRenderer>();
            laserLine.transform.parent = FindModelChild("CannonMuzzle0").transform;

            laserLine.startWidth = 0f;
            laserLine.endWidth = 0f;

            shrink = laserLine.gameObject.AddComponent<LineRenderer_ShrinkOverTime>();

            // With a destroyTime of -1, the line is left for OnExit to destroy.
            shrink.destroyTime = -1f;
            shrink.rate = 5f;
        }

        public override void FixedUpdate()
        {
            controller.minigun_barrelSpinSpeed = 20f;

            if (!controller.minigun_Overheated)
            {
                if (playNormalMinigunSound) AkSoundEngine.SetRTPCValueByPlayingID("MinigunLoopPitch", 10f * attackSpeedStat, loop);
            }

            Color color;

            if (!controller.minigun_Overheated)
            {
                // fireTime counts down faster at higher attack speed. This check runs once per
                // FixedUpdate, so at most one shot fires per tick. Example: at attack speed 2 with
                // a 0.02 s tick, fireTime loses 0.04 per tick, drops below zero from 0.03 every
                // tick, and a shot fires on every tick.
                fireTime -= Time.deltaTime * attackSpeedStat;

                if (fireTime <= 0f)
                {
                    controller.minigun_BeginCooldown = false;
                    // Heat per shot is divided by 1 plus 0.33 per backup magazine. With 3
                    // magazines the divisor is 1.99, so heat builds about half as fast. This runs
                    // on every client, but only the authority actually fires.
                    controller.minigunHeatLevel += (Time.deltaTime * StaticValues.minigun_Heat_BuildUp_PerShot) / (1f + base.characterBody.inventory.GetItemCount(RoR2.RoR2Content.Items.SecondarySkillMagazine) * 0.33f);

                    if (controller.minigunHeatLevel < StaticValues.minigun_HeatPercentage_Trigger_Threshold && base.isAuthority)
                    {
                        Fire(fireDamageCoeficient);
                    }

                    // Both checks read the heat after it was increased this tick, so the shot that
                    // first crosses the threshold is already a double-damage shot.
                    if (controller.minigunHeatLevel >= StaticValues.minigun_HeatPercentage_Trigger_Threshold && base.isAuthority)
                    {
                        FireDouble(fireDamageCoeficient);
                    }

                    shrink.SetScale(0.1f);
                    fireTime = 0.03f;
                }

                // Only the authority reacts to the released button. The overheated branch below
                // switches state without checking authority.
                if (!base.inputBank.skill2.down && base.isAuthority)
                {
                    controller.minigun_barrelSpinSpeed = 20f;
                    outer.SetNextState(new Minigun_WhineDown());
                }
            }
            else
            {
                controller.minigun_barrelSpinSpeed = 20f;
                outer.SetNextState(new Minigun_WhineDown());
            }

            // The same color is written to both ends every tick, so the beam is a single solid
            // color.
            color = new Color(1, 0, 0.4f);
            laserLine.startColor = color;
            laserLine.endColor = color;

            UpdateLaser();
        }

        private void UpdateLaser()
        {
            if (laserLine)
            {
                Ray aimRay = GetAimRay();
                Vector3 startPosition = FindModelChild("CannonMuzzle0").transform.position;
                // By default the beam ends 1000 units from the aim origin along the gun direction.
                // A raycast from the muzzle shortens it to the first hit, unless that hit is this
                // body's own transform.
                Vector3 endPosition = aimRay.origin + (GetMainGunDirection(aimRay).normalized * 1000);

                if (Physics.Raycast(startPosition, GetMainGunDirection(aimRay), out var raycastHit))
                {
                    if (raycastHit.transform != transform) endPosition = raycastHit.point;
                }

                laserLine.SetPosition(0, startPosition);
                laserLine.SetPosition(1, endPosition);
            }
        }

        /// <summary>
        /// Fires one bullet at 0.55 times body damage when called from FixedUpdate. Each shot also
        /// adds spread bloom and recoil and pushes the body back by half a unit along the aim
        /// direction.
        /// </summary>
        public void Fire(float damageCoefficient)
        {
            base.characterBody.AddSpreadBloom(this.spreadBloom);
            EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, gameObject, this.muzzleString, true);
            Ray aimRay = base.GetAimRay();
            base.AddRecoil(-1f * Minigun_Fire.recoil, -2f * Minigun_Fire.recoil, -0.5f * Minigun_Fire.recoil, 0.5f * Minigun_Fire.recoil);
            this.attack = new BulletAttack();
            this.attack.bulletCount = 1;
            this.attack.aimVector = GetMainGunDirection(aimRay);
            this.attack.origin = aimRay.origin;
            this.attack.damage = damageCoefficient * base.characterBody.damage;
            this.attack.damageColorIndex = DamageColorIndex.Default;
            this.attack.damageType = DamageType.IgniteOnHit;
            this.attack.falloffModel = BulletAttack.FalloffModel.DefaultBullet;
            this.attack.maxDistance = Minigun_Fire.range;
            this.attack.force = Minigun_Fire.force;
            this.attack.hitMask = LayerIndex.CommonMasks.bullet;
            this.attack.minSpread = minSpread;
            this.attack.maxSpread = maxSpread;
            this.attack.isCrit = base.RollCrit();
            this.attack.owner = base.gameObject;
            this.attack.muzzleName = muzzleString;
            this.attack.smartCollision = false;
            this.attack.procChainMask = default;
            this.attack.procCoefficient = Minigun_Fire.procCoefficient;
            this.attack.radius = 0.75f;
            this.attack.sniper = false;
            this.attack.stopperMask = LayerIndex.CommonMasks.bullet;
            this.attack.weapon = null;
            this.attack.tracerEffectPrefab = null;
            this.attack.spreadPitchScale = 0.25f;
            this.attack.spreadYawScale = 0.25f;
            this.attack.queryTriggerInteraction = QueryTriggerInteraction.UseGlobal;
            this.attack.hitEffectPrefab = MinigunFire.bulletHitEffectPrefab;
            // This comes after the damageType assignment so that assignment does not wipe it, and
            // it marks hits as secondary-skill damage.
            this.attack.damageType.damageSource = DamageSource.Secondary;
            this.attack.Fire();
            base.characterMotor.velocity -= aimRay.direction * 0.5f;
        }

        /// <summary>
        /// Matches Fire except the damage is doubled. Example: with the 0.55 coefficient and body
        /// damage 12, each bullet deals 13.2 instead of 6.6.
        /// </summary>
        public void FireDouble(float damageCoefficient)
        {
            base.characterBody.AddSpreadBloom(this.spreadBloom);
            EffectManager.SimpleMuzzleFlash(FirePistol2.muzzleEffectPrefab, gameObject, this.muzzleString, true);
            Ray aimRay = base.GetAimRay();
            base.AddRecoil(-1f * Minigun_Fire.recoil, -2f * Minigun_Fire.recoil, -0.5f * Minigun_Fire.recoil, 0.5f * Minigun_Fire.recoil);
            this.attack = new BulletAttack();
            this.attack.bulletCount = 1;
            this.attack.aimVector = GetMainGunDirection(aimRay);
            this.attack.origin = aimRay.origin;
            this.attack.damage = damageCoefficient * 2f * base.characterBody.damage;
            this.attack.damageColorIndex = DamageColorIndex.Default;
            this.attack.damageType = DamageType.IgniteOnHit;
            this.attack.falloffModel = BulletAttack.FalloffModel.DefaultBullet;
            this.attack.maxDistance = Minigun_Fire.range;
            this.attack.force = Minigun_Fire.force;
            this.attack.hitMask = LayerIndex.CommonMasks.bullet;
            this.attack.minSpread = minSpread;
            this.attack.maxSpread = maxSpread;
            this.attack.isCrit = base.RollCrit();
            this.attack.owner = base.gameObject;
            this.attack.muzzleName = muzzleString;
            this.attack.smartCollision = false;
            this.attack.procChainMask = default;
            this.attack.procCoefficient = Minigun_Fire.procCoefficient;
            this.attack.radius = 0.75f;
            this.attack.sniper = false;
            this.attack.stopperMask = LayerIndex.CommonMasks.bullet;
            this.attack.weapon = null;
            this.attack.tracerEffectPrefab = null;
            this.attack.spreadPitchScale = 0.25f;
            this.attack.spreadYawScale = 0.25f;
            this.attack.queryTriggerInteraction = QueryTriggerInteraction.UseGlobal;
            this.attack.hitEffectPrefab = MinigunFire.bulletHitEffectPrefab;
            this.attack.damageType.damageSource = DamageSource.Secondary;
            this.attack.Fire();
            base.characterMotor.velocity -= aimRay.direction * 0.5f;
        }

        /// <summary>
        /// The loop sound and the laser object are both created by this state, so they are released
        /// here however the state ends.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();
            AkSoundEngine.StopPlayingID(loop);
            if (laserLine)
            {
                Destroy(laserLine.gameObject);
            }
        }
    }

    internal class Upgraded_Minigun_WhineDown : Minigun_WhineDown { }

    /// <summary>
    /// Both replacements are assigned before base.OnEnter, which keeps the upgraded fire state in
    /// the spin-up chain.
    /// </summary>
    internal class Upgraded_Minigun_WhineUp : Minigun_WhineUp
    {
        public override void OnEnter()
        {
            whineDown = new Upgraded_Minigun_WhineDown();
            fire = new Upgraded_Minigun_Fire();

            base.OnEnter();
        }
    }
}
