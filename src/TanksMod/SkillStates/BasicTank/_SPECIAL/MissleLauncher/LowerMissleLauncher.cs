/*
 * Brings both missile pods back toward the turret's forward direction each tick for just over a
 * second, then returns to the main state.
 */
using EntityStates;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SPECIAL.MissleLauncher
{
    class LowerMissleLauncher : BaseState
    {
        private TanksMod.Modules.Components.BasicTank.VisualRuntime visual;
        public override void OnEnter()
        {
            base.OnEnter();
            visual = GetComponent<TanksMod.Modules.Components.BasicTank.VisualRuntime>();
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            GameObject Turrets = this.FindModelChild("Turrets").gameObject;
            // Turret forward, not the aim ray, is the rest pose the pods turn back to.
            Vector3 mainTurretDir = Turrets.transform.forward;

            GameObject missleRotLeft = this.visual.missileLauncherLeft.gameObject;
            GameObject missleRotRight = this.visual.missileLauncherRight.gameObject;

            this.visual.RotateTowardVectorDirection(missleRotLeft.transform.position + mainTurretDir, Turrets, missleRotLeft, new Vector3(0f, 1f, 1f), new Vector3(45f, 0f, 0f), "Right", 10f, false, false);
            this.visual.RotateTowardVectorDirection(missleRotRight.transform.position + mainTurretDir, Turrets, missleRotRight, new Vector3(0f, 1f, 1f), new Vector3(45f, 0f, 0f), "Right", 10f, false, false);
            // About 1 s gives the pods time to settle before control returns.
            if(fixedAge > 1f)
            {
                outer.SetNextStateToMain();
            }
        }
    }
}
