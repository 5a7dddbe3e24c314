/*
 * Upgraded variants of the tank's cannon skill states. Each subclass either overrides getter
 * properties or assigns inherited fields inside OnEnter, then lets the base state do the firing.
 * When fields are set before base.OnEnter, the base entry logic sees the new values. The crit and
 * knocker variants set damage after base.OnEnter, so only code that runs later in the state reads
 * it.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using TanksMod.SkillStates.BasicTank._SECONDARY;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates
{
   /// <summary>
   /// Projectile, damage, spread and duration are assigned before base.OnEnter so the base entry
   /// sees them.
   /// </summary>
   internal class Upgraded_AACannon : AACannon
    {
        public override void OnEnter()
        {
            projectilePrefab = Modules.Projectiles.gaCannonProjectilePrefab;
            damageCoefficient = 4.05f;
            minSpread = 0;
            maxSpread = 0.2f;
            baseDuration = 0.3f;

            base.OnEnter();
        }
    }

    internal class Upgraded_ArtillaryCannon : TanksMod.SkillStates.BasicTank._SECONDARY.ArtilleryCannon.ShootSplashCannon
    {
        /// <summary>
        /// Per-instance count, copied into the inherited numberOfBullets on every entry.
        /// </summary>
        int bulletCount = 7;

        public override void OnEnter()
        {
            projectilePrefab = Modules.Projectiles.rainCannonProjectilePrefab;
            damageCoefficient = 22;
            numberOfBullets = bulletCount;
            minSpread = 5;
            maxSpread = 15;
            // Bloom together with the wider 5–15 spread band scatters the seven shots.
            bloom = 5;

            base.OnEnter();
        }
    }

    internal class Upgraded_BasicCannon : BasicCannon
    {
        /// <summary>
        /// Overrides properties instead of fields, so these values hold no matter when the base
        /// reads them.
        /// </summary>
        public override GameObject projectilePrefab
        {
            get
            {
                return Modules.Projectiles.fracturedCannonProjectilePrefab;
            }
        }
        public override float damageCoefficient
        {
            get
            {
                return 81f;
            }
        }
        public override DamageType damageType
        {
            get
            {
                // The three flags are OR-combined, so every hit carries all of them at once.
                return DamageType.IgniteOnHit | DamageType.ClayGoo | DamageType.BonusToLowHealth;
            }
        }
        public override float recoilAmplitude
        {
            get
            {
                return 3f;
            }
        }
        public override float characterKnockbackForce
        {
            get
            {
                return 9f;
            }
        }
        public override float bodyKnockbackForce
        {
            get
            {
                return 1000;
            }
        }
    }

    internal class Upgraded_CritCannon : CritCannon
    {
        public override GameObject projectilePrefab
        {
            get
            {
                return Modules.Projectiles.doctorsCannonProjectilePrefab;
            }
        }

        /// <summary>
        /// The spread and knockback getters replace the base values for every read.
        /// </summary>
        public override float spreadBloom
        {
            get
            {
                return 0.5f;
            }
        }

        public override float minSpread
        {
            get
            {
                return 0f;
            }
        }

        public override float maxSpread
        {
            get
            {
                return 1f;
            }
        }

        public override float characterKnockbackForce
        {
            get
            {
                return 10;
            }
        }

        public override float bodyKnockbackForce
        {
            get
            {
                return 20;
            }
        }

        public override void OnEnter()
        {

            base.OnEnter();
            // Recomputed after the base entry, overwriting any damage the base set. At crit 1 this
            // gives 21; at crit 51 it gives 21 + 50 × 0.15 = 28.5.
            damageCoefficient = 21 + (characterBody.crit - 1) * 0.15f;
        }
    }

    internal class Upgraded_FrenchGun : FrenchGun
    {

        public override void OnEnter()
        {
            // Five bullets with a 0.5–10 spread range, set before base.OnEnter reads them.
            numberOfBullets = 5;

            minSpread = 0.5f;
            maxSpread = 10;

            base.OnEnter();
        }
    }

    internal class Upgraded_KnockerCannon : KnockerCannon
    {
        public override GameObject projectilePrefab
        {
            get
            {
                return Modules.Projectiles.boxersCannonProjectilePrefab;
            }
        }

        public override float spreadBloom
        {
            get
            {
                return 0.5f;
            }
        }

        public override float minSpread
        {
            get
            {
                return 0f;
            }
        }

        public override float maxSpread
        {
            get
            {
                return 1f;
            }
        }

        public override float bodyKnockbackForce
        {
            get
            {
                return 700;
            }
        }

        public override float force
        {
            get
            {
                return 80;
            }
        }

        public override void OnEnter()
        {
            base.OnEnter();

            // Adds the base's item bonus to a flat 29.75 on each entry. Because this runs after
            // base.OnEnter, the base entry does not see the sum.
            damageCoefficient = 29.75f + GetBonusDamageFromItems();
        }

    }

    internal class Upgraded_PiercingCannon : TanksMod.SkillStates.BasicTank._BASE.Cannon.LaserBase
    {
        public override void OnEnter()
        {
            // Crit adds one-for-one above 1, so crit 1 gives 37.5 and crit 26 gives 62.5.
            damageCoefficient = characterBody.crit - 1f + 37.5f;
            damageType = DamageType.WeakPointHit | DamageType.IgniteOnHit;
            laserScale = 0.5f;
            // Averaging the two colors yields an orange mix between yellow and red.
            laserColor = (Color.yellow + Color.red) / 2f;
            sound = "Play_Scepter_PiercingCannon";
            recoilAmplitude = 1;
            smartCollision = true;
            sniper = true;
            // Every laser setting, including firing on entry, is set before base.OnEnter consumes
            // them.
            fireOnEnter = true;

            base.OnEnter();
        }
    }
}
