/*
 * Skill state that adds no behaviour of its own: entering, each fixed update and exiting only pass
 * through to BasicSkillBase.
 */
using RoR2;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine.Networking;
using UnityEngine;

namespace TanksMod.SkillStates.BasicXtraTank._POWERCYCLE
{
    public class Mobility : BasicSkillBase {
		public override void OnEnter() {
			base.OnEnter();
		}

		public override void FixedUpdate() {
			base.FixedUpdate();
		}

		public override void OnExit() {
			base.OnExit();
		}
	}
}
