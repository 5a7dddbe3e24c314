/*
 * Picks a projectile's target on every physics step by scanning every HurtBox in the scene. It
 * keeps the nearest one within lookRange that is alive, is not the projectile's owner and is not
 * on its team. With airOnly set, bodies standing on the ground are skipped. The result, or null
 * when nothing qualifies, goes into the ProjectileTargetComponent, and the base finder's own
 * search never runs.
 */
using RoR2;
using RoR2.Projectile;
using UnityEngine;

namespace TanksMod.Modules.Components.Projectile
{
    // A sphere target finder that, with airOnly, only takes targets that are off the ground.
    public class AAProjectileSphereTargetFinder : ProjectileSphereTargetFinder
    {
        public bool airOnly;

        protected override void FixedUpdate()
        {
            ProjectileTargetComponent ptc = GetComponent<ProjectileTargetComponent>();
            if (!ptc) return;
            TeamFilter tf = GetComponent<TeamFilter>();
            ProjectileController pc = GetComponent<ProjectileController>();
            TeamIndex team = tf ? tf.teamIndex : TeamIndex.None;
            Transform best = null;
            // Squared distances are compared, so no square root is taken; starting at lookRange
            // squared (20 gives 400) lets only hurtboxes in range win.
            float bestD = lookRange * lookRange;
            foreach (HurtBox hb in Object.FindObjectsOfType<HurtBox>())
            {
                HealthComponent hc = hb.healthComponent;
                if (!hc || !hc.alive || (pc && hc.gameObject == pc.owner)) continue;
                TeamComponent tc = hc.GetComponent<TeamComponent>();
                // A projectile without a TeamFilter has team None and treats every team as a
                // target.
                if (team != TeamIndex.None && tc && tc.teamIndex == team) continue;
                if (airOnly)
                {
                    CharacterMotor motor = hc.GetComponent<CharacterMotor>();
                    // A body with no CharacterMotor counts as airborne, and so does a grounded
                    // body that is flying.
                    if (motor && motor.isGrounded && !motor.isFlying) continue;
                }
                float d = (hb.transform.position - transform.position).sqrMagnitude;
                // With <=, a tie goes to the hurtbox scanned later.
                if (d <= bestD)
                {
                    bestD = d;
                    best = hb.transform;
                }
            }
            ptc.target = best;
        }
    }
}
