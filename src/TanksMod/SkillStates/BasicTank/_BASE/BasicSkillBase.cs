/*
 * Base entity state for tank skills. On entry it finds the "Tank" and "PowerCycle" state machines,
 * the TankController and the model's "ROOT" child. On entry and on every fixed update it sends the
 * state back to main when the tank is crashed, dead or frozen. While the utility skill is running
 * Burrow, it also resets the primary, secondary and special machines to main. Every other method
 * is a helper for subclasses: it reads the controller's configuration (active hull, turret, gun),
 * its visual, color and sound runtimes, and the shield object stored on the controller. Muzzle
 * lookups match a model child by prefix plus index and fall back to other transforms. The
 * direction helpers blend a muzzle's forward vector with the aim ray unless hardcore mode is on.
 */
using EntityStates;
using System;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using BepInEx;
using RoR2.UI;
using RoR2.Skills;
using TanksMod.SkillStates.BasicTank._UTILITY.Trencher;

using TanksMod.Modules;
using TanksMod.Modules.Components;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Content;

namespace TanksMod.SkillStates.BasicTank._BASE
{
    public class BasicSkillBase : BaseSkillState
    {
        /// <summary>
        /// Set in OnEnter from the machines with these custom names on this body; not read anywhere
        /// else in this class.
        /// </summary>
        protected EntityStateMachine stateMachine;
        protected EntityStateMachine powerCycleMachine;
        protected Transform root;
        /// <summary>
        /// Set once in OnEnter. Almost every helper below dereferences it, so they only work after
        /// OnEnter has run.
        /// </summary>
        protected TankController controller { get; private set; }
        protected Animator animator { get; private set; }

        public RoR2.CameraTargetParams.CameraParamsOverride basicCameraData = null;

        #region methods
        public override void OnEnter()
        {
            stateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");
            powerCycleMachine = EntityStateMachine.FindByCustomName(gameObject, "PowerCycle");
            
            base.OnEnter();
            
            controller = characterBody.GetComponent<TankController>();
            root = FindModelChild("ROOT");

            // Running the check on entry means a skill entered while crashed, dead or frozen is
            // sent back to main before its first fixed update.
            StopSkillConditioned();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            StopSkillConditioned();
        }

        /// <summary>
        /// Returns early when there is no TankController or skill locator, so such bodies are never
        /// interrupted here. The conditions are checked independently, and several may request main
        /// in the same tick, which just sets the same next state again.
        /// </summary>
        void StopSkillConditioned()
        {
            if (!controller || !skillLocator) return;

            if (!controller.IsNotCrashed())
            {
                // A crashed tank cannot keep any skill state that uses this base.
                outer.SetNextStateToMain();
            }

            //trencher
            if (GetGenericSkillStateType(skillLocator.utility) == typeof(Burrow))
            {
                // While the utility machine's current state is Burrow, all three other skill
                // machines are reset every fixed update. No primary, secondary or special skill
                // can keep running while burrowed, including this one if it lives on one of those
                // machines.
                skillLocator.primary.stateMachine.SetNextStateToMain();
                skillLocator.secondary.stateMachine.SetNextStateToMain();
                skillLocator.special.stateMachine.SetNextStateToMain();
            }

            if(characterBody)
            {
                // healthComponent is dereferenced without its own check; only characterBody is
                // tested above.
                if (!characterBody.healthComponent.alive) outer.SetNextStateToMain();
                if (characterBody.healthComponent.isInFrozenState) outer.SetNextStateToMain();
            }
        }
        #endregion
        //------------------------TANK FUNCTIONS--------------------------

        #region getter functions
        public TankConfiguration GetTankConfig()
        {
            return controller.config;
        }
        public TankModel GetActiveHull()
        {
            return GetTankConfig().currentActiveHull;
        }

        public Turret GetActiveMainTurret()
        {
            return GetTankConfig().currentActiveTurret;
        }

        /// <summary>
        /// Scans every HitBoxGroup on the active hull. With duplicate names the last match wins,
        /// and with no match the result is null.
        /// </summary>
        public HitBoxGroup GetActiveHullHitBoxGroupByName(string name)
        {
            HitBoxGroup boxGr = null;
            foreach (HitBoxGroup hitBoxGroup in GetActiveHull().GetComponents<HitBoxGroup>())
            {
                if (!hitBoxGroup) continue;
                if (hitBoxGroup.groupName != name) continue;
                if (hitBoxGroup.groupName == name)
                    boxGr = hitBoxGroup;
            }

            return boxGr;
        }
        #endregion

        /// <summary>
        /// Throws if the body has no inventory, because the result of characterBody.inventory is
        /// used directly.
        /// </summary>
        protected int GetItemCount(ItemDef item)
        {
            return characterBody.inventory.GetItemCount(item);
        }

        #region shield
        /// <summary>
        /// The first call only creates the shield at the body's position and stores it on the
        /// controller. Color, size and repositioning are applied only on later calls, so a new
        /// shield keeps the prefab's tint and scale until SummonShield runs again.
        /// </summary>
        public void SummonShield()
        {
            if (GetSummonedShield() == null)
                controller.summonedShield = UnityEngine.Object.Instantiate(TankShield.tankShieldPrefab, transform.position, Quaternion.identity);
            else
            {
                SetShieldColor(controller.color.currentGlowColor);
                SetShieldSize(GetTankConfig().GetCurrentHull().shieldSize);
                GetSummonedShield().transform.position = transform.position;
            }
        }

        public GameObject GetSummonedShield()
        {
            return controller.summonedShield;
        }

        public void SetShieldColor(Color color)
        {
            // Going through .material gives this renderer its own material instance, so the tint
            // changes only this shield.
            GetSummonedShield().GetComponent<ChildLocator>().FindChild("OuterModel").GetComponent<MeshRenderer>().material.SetColor("_TintColor", color);
        }

        public void SetShieldSize(float size)
        {
            // Scales uniformly, e.g. a size of 3 gives a local scale of (3,3,3).
            GetSummonedShield().transform.localScale = Vector3.one * size;
        }

        protected void DestroyShield()
        {
            // Unity destroys the object at the end of the frame. The controller field keeps the
            // destroyed reference, but Unity's overloaded null check then treats it as null, so a
            // later SummonShield creates a new shield.
            if (GetSummonedShield())
                Destroy(controller.summonedShield);
        }
        #endregion

        #region visual runtime
        public MeshRuntime GetMeshRuntime()
        {
            return GetVisualRuntime().mesh;
        }

        public VisualRuntime GetVisualRuntime()
        {
            return controller.visual;
        }

        public ColorRuntime GetColorRuntime()
        {
            return controller.color;
        }

        public SoundRuntime GetSoundRuntime()
        {
            return controller.sound;
        }

        public void SetRootPosition(Vector3 newPos)
        {
            // Only stored on the visual runtime; nothing here moves the transform directly.
            controller.visual.rootPosition = newPos;
        }

        public void SetRootScale(Vector3 newScale)
        {
            controller.visual.rootScale = newScale;
        }

        public void SetRootExtraRotation(Vector3 newRot)
        {
            // Unlike position and scale, the rotation is written straight to the rootExtra
            // transform.
            controller.visual.rootExtra.transform.localRotation = Quaternion.Euler(newRot);
        }

        public Transform GetMuzzle(string name)
        {
            return GetMuzzle(name, 0);
        }

        /// <summary>
        /// The child name is the prefix plus the index, e.g. ("CannonMuzzle", 2) looks for
        /// "CannonMuzzle2". If that child is missing, it uses the main gun, and if there is no gun,
        /// the body transform.
        /// </summary>
        public Transform GetMuzzle(string name, int id)
        {
            //tries to get the exact muzzle in the transforms first. if it does, it sets it to that
            var muzzle = FindModelChild($"{name}{id}");
            //if the model doesnt have that model, set it to barrel ending, or to the tank itself if it doesnt have a gun at all
            if (muzzle == null)
            {
                muzzle = GetMainGun() ? GetMainGun().transform : transform;
            }

            return muzzle;
        }

        public Transform GetPrimaryMuzzle()
        {
            return GetPrimaryMuzzle(0);
        }

        /// <summary>
        /// Same fallback chain as GetMuzzle, with the fixed prefix "SmallGunMuzzle".
        /// </summary>
        public Transform GetPrimaryMuzzle(int id)
        {
            //tries to get the exact muzzle in the transforms first. if it does, it sets it to that
            var muzzle = FindModelChild($"SmallGunMuzzle{id}");
            //if the model doesnt have that model, set it to barrel ending, or to the tank itself if it doesnt have a gun at all
            if (muzzle == null)
            {
                muzzle = GetMainGun() ? GetMainGun().transform : transform;
            }

            return muzzle;
        }

        public Vector3 GetPrimaryMuzzleForwardDirection(Ray aimRay)
        {
            return GetPrimaryMuzzleForwardDirection(aimRay, 0);
        }

        public Vector3 GetPrimaryMuzzleForwardDirection(Ray aimRay, int id)
        {
            // The result is not normalized. With forward (0,0,1), aim direction (0,1,0) and factor
            // f, it is (0,f,1), so a larger factor lets the shot follow the aim ray more. Callers
            // that only use it as a look direction are unaffected by its length.
            Vector3 dir = GetPrimaryMuzzle(id).forward + aimRay.direction * StaticValues.primaryForwardDirectionGraceConeFactor;
            // Hardcore mode drops the aim contribution, so shots go exactly where the muzzle
            // points.
            if (Config.enableHardcore.Value) dir = GetPrimaryMuzzle(id).forward;

            return dir;
        }

        public Transform GetSecondaryMuzzle()
        {
            return GetSecondaryMuzzle(0);
        }

        public Transform GetSecondaryMuzzle(int id)
        {
            //tries to get the exact muzzle in the transforms first. if it does, it sets it to that
            var muzzle = FindModelChild($"CannonMuzzle{id}");
            if (muzzle == null)
            {
                // Secondary and special muzzles fall back straight to the body transform without
                // trying the gun, unlike GetMuzzle and GetPrimaryMuzzle.
                muzzle = transform; //use entire model transform if not found
            }

            return muzzle;
        }

        public Transform GetSpecialMuzzle()
        {
            return GetSpecialMuzzle(0);
        }

        public Transform GetSpecialMuzzle(int id)
        {
            //tries to get the exact muzzle in the transforms first. if it does, it sets it to that
            var muzzle = FindModelChild($"SpecialMuzzle{id}");
            if (muzzle == null)
            {
                muzzle = transform; //use entire model transform if not found
            }

            return muzzle;
        }

        public Vector3 GetSpecialMuzzleForwardDirection(Ray aimRay)
        {
            return GetSpecialMuzzleForwardDirection(aimRay, 0);
        }

        public Vector3 GetSpecialMuzzleForwardDirection(Ray aimRay, int id)
        {
            Vector3 dir = GetSpecialMuzzle(id).forward + aimRay.direction * StaticValues.specialForwardDirectionGraceConeFactor;
            if (Config.enableHardcore.Value) dir = GetSpecialMuzzle(id).forward;

            return dir;
        }

        public Turret GetMainTurret()
        {
            return controller.config.currentActiveTurret;
        }

        public Transform GetMainTurretTransform()
        {
            return controller.config.currentActiveTurret.transform;
        }

        public Vector3 GetMainTurretDirection(Ray aimRay)
        {
            // Same unnormalized blend as the muzzle helpers, using the turret's forward vector and
            // its own factor. It throws if no turret is active.
            Vector3 dir = GetMainTurret().transform.forward + aimRay.direction * StaticValues.mainTurretDirectionGraceConeFactor;
            if (Config.enableHardcore.Value) dir = GetMainTurret().transform.forward;

            return dir;
        }

        /// <summary>
        /// Tank-destroyer hulls carry the gun on the hull itself; other hulls take it from the
        /// active turret. It returns null when neither has one.
        /// </summary>
        public Gun GetMainGun()
        {
            Gun mainGun = null;
            if (GetActiveHull().tankDestroyer)
            {
                if (GetActiveHull().tdGun) mainGun = GetActiveHull().tdGun;
            }
            else
            {
                if (GetActiveMainTurret() && GetActiveMainTurret().mainGun) mainGun = GetActiveMainTurret().mainGun;
            }

            return mainGun;
        }

        public Vector3 GetMainGunDirection(Ray aimRay)
        {
            // Dereferences GetMainGun() without a check, so it throws on a body with no gun.
            Vector3 dir = GetMainGun().transform.forward + aimRay.direction * StaticValues.mainGunDirectionGraceConeFactor;
            if (Config.enableHardcore.Value) dir = GetMainGun().transform.forward;//stop looking up/down
            
            return dir;
        }

        public void SetAnimator(string name, AnimationIdentifier.AnimationType type)
        {
            // Replaces the protected animator property with the visual runtime's lookup result.
            animator = controller.visual.FindAnimator(name, type);
        }

        public void ResetModelPosition()
        {
            // Restores the neutral values: zero offset, unit scale and no extra rotation.
            SetRootPosition(Vector3.zero);
            SetRootScale(Vector3.one);
            SetRootExtraRotation(Vector3.zero);
        }

        public Type GetGenericSkillStateType(GenericSkill skill)
        {
            Type type = null;

            // Returns null when the skill has no state machine or the machine has no current
            // state. The skill argument itself must not be null.
            if (skill.stateMachine != null && skill.stateMachine.state != null && skill.stateMachine.state.GetType() != null)
            {
                type = skill.stateMachine.state.GetType();
            }

            return type;
        }
        #endregion

        /// <summary>
        /// Spawns one lightning burst for each mesh and skinned-mesh renderer under the model. Each
        /// burst emits from its own renderer's surface, is tinted with the current glow color, runs
        /// for the given duration and is destroyed when it stops. The 5-second Destroy removes it
        /// even if it never stops. The sound plays once, not once per renderer.
        /// </summary>
        public void ShockSelfEffect(float duration = 0.5f)
        {
            foreach (var mesh in characterBody.modelLocator.modelTransform.GetComponentsInChildren<MeshRenderer>())
            {
                var effect = UnityEngine.Object.Instantiate(Assets.lightningBurstEffect, transform.position, transform.rotation);
                var main = effect.GetComponent<ParticleSystem>();

                var m = main.main;
                m.duration = duration;
                m.stopAction = ParticleSystemStopAction.Destroy;

                var trails = main.trails;
                trails.colorOverLifetime = GetColorRuntime().currentGlowColor;
                trails.colorOverTrail = GetColorRuntime().currentGlowColor;

                var sh = main.shape;
                sh.meshRenderer = mesh;

                UnityEngine.Object.Destroy(effect, 5f);
            }

            foreach (var mesh in characterBody.modelLocator.modelTransform.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                var effect = UnityEngine.Object.Instantiate(Assets.lightningBurstEffect, transform.position, transform.rotation);
                var main = effect.GetComponent<ParticleSystem>();

                var m = main.main;
                m.duration = duration;
                m.stopAction = ParticleSystemStopAction.Destroy;

                var trails = main.trails;
                trails.colorOverLifetime = GetColorRuntime().currentGlowColor;
                trails.colorOverTrail = GetColorRuntime().currentGlowColor;

                var sh = main.shape;
                // Only the skinned branch sets the shape type; the MeshRenderer branch keeps the
                // prefab's shape type.
                sh.shapeType = ParticleSystemShapeType.SkinnedMeshRenderer;
                sh.skinnedMeshRenderer = mesh;

                UnityEngine.Object.Destroy(effect, 5f);
            }

            RoR2.Util.PlaySound("Play_Ultrantenna", gameObject);
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            // Only Death-priority states can interrupt these skills.
            return InterruptPriority.Death;
        }
    }
}
