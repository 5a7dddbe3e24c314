/*
 * Self-destruct special: on entry the authority plays start sounds and switches the camera aim,
 * and the bomb animation and glow light (in the current glow colour) start on every instance.
 * After delayTime, counted down in FixedUpdate, Explode runs once. It sets the controller's
 * sd_suicide flag, the authority fires a no-falloff, zero-proc blast that rolls crit at 100%, the
 * server kills the tank, the authority spawns the explosion effect, and the state goes back to
 * main.
 */
using EntityStates;
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Components;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Survivors;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SPECIAL
{
    public class SelfDestruct : BasicSkillBase
    {
        protected GameObject explosionEffectPrefab = Assets.selfDestructEffect;
        public Light pointLight;
        public float delayTime = 1f;
        /// <summary>
        /// Guards Explode so the blast and suicide happen only once.
        /// </summary>
        public bool exploded = false;
        private BlastAttack attack;
        public override void OnEnter()
        {
            base.OnEnter();
            if(isAuthority)
            {
                EffectManager.SimpleSoundEffect(Sounds.selfDestructOnPressSound.index, this.transform.position, true);
                EffectManager.SimpleSoundEffect(Sounds.selfDestructStartSound.index, this.transform.position, true);
                cameraTargetParams.RequestAimType(CameraTargetParams.AimType.Aura);
            }
            

            controller.visual.FindAnimator("SelfDestructBomb", AnimationIdentifier.AnimationType.Weapon).Play("SDB_Trigger");
            pointLight = controller.visual.FindPoint("SelfDestructLight", PointIdentifier.PointType.Light, PointIdentifier.SkillType.Special).GetComponent<Light>();
            pointLight.color = controller.color.currentGlowColor;
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if(!exploded)
            {
                // Counts down from 1 s using the fixed step; the light is switched off when it
                // explodes.
                delayTime -= UnityEngine.Time.deltaTime;
                if (delayTime <= 0)
                {
                    Explode();
                    pointLight.enabled = false;
                    exploded = true;
                }
            }
            

        }
        public override void OnExit()
        {
            base.OnExit();
            // The camera is reset here as well as in Explode, so it is restored however the state
            // ends.
            cameraTargetParams.RequestAimType(CameraTargetParams.AimType.Standard);

        }

        public void Explode()
        {
            controller.sd_suicide = true;
            this.attack = new BlastAttack();
            attack.procCoefficient = 0;
            attack.attacker = gameObject;
            attack.inflictor = gameObject;
            attack.teamIndex = TeamIndex.None;
            attack.baseDamage = damageStat * StaticValues.sd_Damage_Coefficient;
            attack.damageType = DamageType.BonusToLowHealth;
            attack.baseForce = 100;
            attack.falloffModel = RoR2.BlastAttack.FalloffModel.None;
            // A 100% roll, so the blast always crits.
            attack.crit = Util.CheckRoll(100f, base.characterBody.master);
            attack.radius = StaticValues.sd_Range;
            attack.position = base.transform.position;
            attack.damageType.damageSource = DamageSource.Special;
            // The blast is built on every instance but fired only by the authority.
            if (isAuthority) attack.Fire();
            // Only the server applies the suicide, with the tank as both killer and inflictor.
            if (NetworkServer.active) healthComponent.Suicide(gameObject, gameObject, default(DamageTypeCombo));
            if (isAuthority && explosionEffectPrefab)
            {
                EffectManager.SpawnEffect(explosionEffectPrefab, new EffectData
                {
                    origin = transform.position,
                    rotation = transform.rotation,
                    scale = 1
                }, true);
            }


            cameraTargetParams.RequestAimType(CameraTargetParams.AimType.Standard);
            outer.SetNextStateToMain();
        }
    }
}
