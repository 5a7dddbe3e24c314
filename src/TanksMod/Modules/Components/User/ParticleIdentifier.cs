/*
 * Tags a particle effect with a label, a ParticleType and the skill slot it belongs to, and holds
 * the ParticleSystem that other code drives.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class ParticleIdentifier : MonoBehaviour
    {
        /// <summary>
        /// Hidden from the inspector and never assigned in this class.
        /// </summary>
        [HideInInspector]
        public ColorRuntime color;

        public string name;
        public SkillType skillType;
        public ParticleType type;

        [Space(10)]
        public ParticleSystem particleSystem;

        void Start()
        {
            // A system assigned in the inspector takes priority; otherwise the one on this same
            // object is used.
            if (particleSystem == null) particleSystem = GetComponent<ParticleSystem>();
        }

        public enum ParticleType
        {
            ThrusterRear,
            ThrusterJump,
            ThrusterJumpSupport,
            Weapon,
            Moving,
            Thruster,
            UNASSIGNED,
        }

        public enum SkillType
        {
            None,
            Primary,
            Secondary,
            Utility,
            Special,
        }
    }
}
