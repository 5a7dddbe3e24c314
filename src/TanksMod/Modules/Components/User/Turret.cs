/*
 * Holds a turret's description and tuning values: main gun, type, secondary rounds, rotation speed
 * and angle, health, armor and weight. Only the name is acted on in this class.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class Turret : MonoBehaviour
    {
        [Header("Info")]
        [Tooltip("If the name is blank, 'gameObject.name' will be use.")]
        public string name;
        public Sprite icon;
        public Gun mainGun;
        public TurretType type;
        [Header("Options")]
        [Tooltip("Adds more charges to secondary skills with only 1 charge.")]
        public bool hasRounds;
        public int baseRounds;
        public float roundsInterReload = 1.5f;

        [Header("Rotation")]
        public float rotateSpeed = 20f;
        public float maxAngle = 360f;

        [Header("Health | Armor")]
        public float health = 100f;
        public float armor = 10f;

        [Header("Misc")]
        [Tooltip("If the weight is zero, automatically set weight based on health and armor.")]
        public float weight = 50f;

        private void Awake()
        {
            if (string.IsNullOrEmpty(name))
            {
                // The name field is separate from the GameObject's name, so a blank value is
                // filled from the object name.
                name = gameObject.name;
            }
        }

        /// <summary>
        /// TankModel's Awake looks for the Main type when it picks its main turret.
        /// </summary>
        public enum TurretType
        {
            None,
            Main,
            PrimarySkill,
        }
    }
}
