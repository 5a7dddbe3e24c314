// Stand-in for RoR2's EntityState, BaseState and BaseSkillState: the state objects an EntityStateMachine runs.
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace EntityStates
{
    public enum InterruptPriority { Any, Skill, PrioritySkill, Death }

    public class EntityState
    {
        public EntityStateMachine outer;
        public float fixedAge { get; protected set; }
        public float age { get; protected set; }

        public GameObject gameObject => outer ? outer.gameObject : null;
        public Transform transform => outer ? outer.transform : null;
        /// <summary>
        /// This is always true here, unlike RoR2, where it reflects whether this object holds
        /// network authority.
        /// </summary>
        protected bool isAuthority => true;
        protected bool isServer => NetworkServer.active;

        T Get<T>() where T : Component => outer ? outer.GetComponent<T>() : null;
        protected CharacterBody characterBody => Get<CharacterBody>();
        protected CharacterMotor characterMotor => Get<CharacterMotor>();
        protected CharacterDirection characterDirection => Get<CharacterDirection>();
        protected InputBankTest inputBank => Get<InputBankTest>();
        protected HealthComponent healthComponent => Get<HealthComponent>();
        protected SkillLocator skillLocator => Get<SkillLocator>();
        protected ModelLocator modelLocator => Get<ModelLocator>();
        protected TeamComponent teamComponent => Get<TeamComponent>();
        protected CameraTargetParams cameraTargetParams => Get<CameraTargetParams>();
        protected RailMotor railMotor => Get<RailMotor>();
        protected ProjectileController projectileController => Get<ProjectileController>();

        public virtual void OnEnter() { }
        public virtual void OnExit() { }
        public virtual void FixedUpdate() { fixedAge += Time.fixedDeltaTime; }
        public virtual void Update() { age += Time.deltaTime; }
        public virtual InterruptPriority GetMinimumInterruptPriority() => InterruptPriority.Any;
        public virtual void ModifyNextState(EntityState nextState) { }

        protected T GetComponent<T>() where T : Component => Get<T>();
        public static void Destroy(UnityEngine.Object obj) => UnityEngine.Object.Destroy(obj);
        public static void Destroy(UnityEngine.Object obj, float t) => UnityEngine.Object.Destroy(obj, t);

        protected Transform GetModelTransform() { var ml = modelLocator; return ml ? ml.modelTransform : null; }
        protected Animator GetModelAnimator() { var t = GetModelTransform(); return t ? t.GetComponent<Animator>() : null; }
        protected ChildLocator GetModelChildLocator() { var t = GetModelTransform(); return t ? t.GetComponent<ChildLocator>() : null; }
        protected Transform FindModelChild(string childName) { var cl = GetModelChildLocator(); return cl ? cl.FindChild(childName) : null; }
        protected TeamIndex GetTeam() { var tc = teamComponent; return tc ? tc.teamIndex : TeamIndex.None; }
    }

    public class BaseState : EntityState
    {
        protected float attackSpeedStat = 1f, damageStat, critStat, moveSpeedStat;
        protected bool isGrounded => characterMotor && characterMotor.isGrounded;

        public override void OnEnter()
        {
            base.OnEnter();
            var b = characterBody;
            if (b) { attackSpeedStat = b.attackSpeed; damageStat = b.damage; critStat = b.crit; moveSpeedStat = b.moveSpeed; }
        }

        protected Ray GetAimRay()
        {
            var ib = inputBank;
            if (ib) return ib.GetAimRay();
            return new Ray(transform.position, transform.forward);
        }

        protected bool RollCrit() { var b = characterBody; return b && Util.CheckRoll(critStat, b.master); }
        /// <summary>
        /// The body is empty here, unlike RoR2, which hands the recoil to the camera's target
        /// params.
        /// </summary>
        protected void AddRecoil(float verticalMin, float verticalMax, float horizontalMin, float horizontalMax) { }
        protected void AttemptToStartSprint() { var b = characterBody; if (b) b.isSprinting = true; }
    }

    public class BaseSkillState : BaseState, ISkillState
    {
        public GenericSkill activatorSkillSlot { get; set; }

        public bool IsKeyDownAuthority()
        {
            var ib = inputBank; var sl = skillLocator;
            if (!ib || !sl || activatorSkillSlot == null) return false;
            if (activatorSkillSlot == sl.primary) return ib.skill1.down;
            if (activatorSkillSlot == sl.secondary) return ib.skill2.down;
            if (activatorSkillSlot == sl.utility) return ib.skill3.down;
            if (activatorSkillSlot == sl.special) return ib.skill4.down;
            return false;
        }
    }

    public interface ISkillState { GenericSkill activatorSkillSlot { get; set; } }

    public class Idle : EntityState { }

    public class Uninitialized : EntityState { }
}
