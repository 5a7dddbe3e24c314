/*
 * Marks a transform as a named point of a given PointType, such as a light or muzzle, tied to a
 * skill slot. It holds data only and has no behaviour.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class PointIdentifier : MonoBehaviour
    {
        public string name;
        public PointType type;
        public SkillType skill;

        public enum PointType
        {
            None,
            Other,
            Light,
            Muzzle,
            Weapon,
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
