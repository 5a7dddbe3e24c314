/*
 * Holds a name, an Animator and an animation type, None or Weapon, as serialized data with no
 * behaviour.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class AnimationIdentifier : MonoBehaviour
    {
        public enum AnimationType
        {
            None,
            Weapon,
        }

        public string name;
        public Animator animator;
        public AnimationType type;
    }
}
