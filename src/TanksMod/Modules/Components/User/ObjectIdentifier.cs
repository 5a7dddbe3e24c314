/*
 * Tags an object with a label and an ObjectType. The name field is its own string, separate from
 * the GameObject's name.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class ObjectIdentifier : MonoBehaviour
    {
        public string name;
        public ObjectType type;

        public enum ObjectType
        {
            None,
            JumpBoostSupport,
            TreadVisual,
            WheelVisual,
        }
    }
}
