/*
 * Scales a projectile's damage, and its blast radius when enabled, linearly with age from the min
 * to the max values. Both reach the max at maxLifeTime and hold there. Start captures the owner's
 * damage once, and each physics step recomputes from that base.
 */
using RoR2;
using RoR2.Projectile;
using UnityEngine;

namespace TanksMod.Modules.Components.Projectile
{
    // Raises a projectile's damage (and optionally its blast radius) from the minimum to the maximum over its flight time.
    public class TravelDamageIncrease : MonoBehaviour
    {
        public float minDamageCoefficient;
        public float maxDamageCoefficient;
        public bool useDynamicBlastRadius;
        public float minBlastRadius;
        public float maxBlastRadius;
        public float maxLifeTime = 1f;

        private float baseDamage;
        private float age;
        private ProjectileDamage projectileDamage;
        private ProjectileImpactExplosion impactExplosion;

        private void Start()
        {
            projectileDamage = GetComponent<ProjectileDamage>();
            impactExplosion = GetComponent<ProjectileImpactExplosion>();
            ProjectileController controller = GetComponent<ProjectileController>();
            CharacterBody body = controller && controller.owner ? controller.owner.GetComponent<CharacterBody>() : null;
            // With no owner body the base is 1, so the coefficients become the raw damage.
            baseDamage = body ? body.damage : 1f;
            // Applying at once means the projectile starts at the minimum coefficient from its
            // first step.
            Apply();
        }

        private void FixedUpdate()
        {
            age += Time.fixedDeltaTime;
            Apply();
        }

        private void Apply()
        {
            // Example: maxLifeTime 2 and age 0.5 give t = 0.25, so coefficients 1 to 5 yield 2
            // times base damage. A maxLifeTime of zero or less jumps straight to the max.
            float t = maxLifeTime > 0f ? Mathf.Clamp01(age / maxLifeTime) : 1f;
            if (projectileDamage) projectileDamage.damage = baseDamage * Mathf.Lerp(minDamageCoefficient, maxDamageCoefficient, t);
            if (useDynamicBlastRadius && impactExplosion) impactExplosion.blastRadius = Mathf.Lerp(minBlastRadius, maxBlastRadius, t);
        }
    }
}
