/*
 * Drives the visual side of a mini mine projectile like the landmine ghost, but without moving the
 * projectile. Start finds the "Arming" state machine on the authoritative projectile. The child
 * light then pulses every frame, and each physics step records the armed state.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.Projectile.Ghost
{
    [RequireComponent(typeof(global::RoR2.Projectile.ProjectileGhostController))]
    class MiniMineGhostController : MonoBehaviour
    {
        private global::RoR2.Projectile.ProjectileGhostController projectileGhostController;
        private global::RoR2.EntityStateMachine armingStateMachine;
        private bool cachedArmed;
        private Light blinker;

        private void Awake()
        {
            projectileGhostController = GetComponent<global::RoR2.Projectile.ProjectileGhostController>();
            blinker = GetComponentInChildren<Light>();
        }

        private void Start()
        {
            var authorityTransform = this.projectileGhostController.authorityTransform;
            // Without an authority transform, armingStateMachine stays null and the mine always
            // reads as unarmed.
            if (authorityTransform)
            {
                this.armingStateMachine = global::RoR2.EntityStateMachine.FindByCustomName(authorityTransform.gameObject, "Arming");
            }
        }

        private bool IsArmed()
        {
            // Armed means the current arming state is a BaseMineArmingState with damageScale above
            // 1. Any other state, or no machine, compares null > 1f, which is false.
            return ((this.armingStateMachine != null) ? this.armingStateMachine.state as global::TanksMod.SkillStates.Landmine.BaseMineArmingState : null)?.damageScale > 1f;
        }

        private void Update()
        {
            // Intensity eases between 0.1 and 1 with a two-second period.
            this.blinker.intensity = Mathf.SmoothStep(0.1f, 1, Mathf.PingPong(Time.time, 1));
        }

        private void FixedUpdate()
        {
            if (projectileGhostController == null) projectileGhostController = GetComponent<global::RoR2.Projectile.ProjectileGhostController>();

            bool armed = this.IsArmed();
            if (armed != this.cachedArmed)
            {
                this.cachedArmed = armed;
            }
        }
    }
}
