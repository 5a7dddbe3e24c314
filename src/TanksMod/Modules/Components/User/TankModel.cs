/*
 * Holds a tank model's description and tuning values: identity, turret setup, movement, health and
 * armor, flight, collider, shield, fuel and weight, none of which this class uses itself. Awake
 * fills a blank name from the GameObject and, if no main turret was assigned, searches child
 * Turret components for one of type Main. The check and mark methods then let a model with no
 * turret be flagged, but only when it is explicitly turretless and that search found nothing.
 */
using System.Linq;
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class TankModel : MonoBehaviour
    {
        [Header("Info")]
        public string name;
        public Sprite icon;

        [Header("References")]
        public Turret mainTurret;

        [Header("Options")]
        public bool turretless;
        [Tooltip("Turretless but with a gun attached to the hull.")]
        public bool tankDestroyer;
        [Tooltip("TankDestroyer main gun.  Works only with 'tankDestroyer' enabled.")]
        public Gun tdGun;

        [Tooltip("Enabling this prevents this tank from being rebuild/built into the mod.")]
        public bool dontIncludeInRebuild;

        /// <summary>
        /// Do not modify, used for makin sure the tank does not call for a TurretLess or Turret that does not exist as an object in the hierarchy as a safety reference.
        /// </summary>
        public bool hasNoTurretOrPlacementReference;

        [Tooltip("Removes mass calculations from speed.  This is for certain scenarios where speed and mass are not calculated correctly resulting in slow speed or negative speed.  ")]
        public bool masslessSpeed;

        [Header("Movement")]
        public float enginePower = 1000f;
        public float maxForwardSpeed = 10f;
        public float maxReverseSpeed = 5f;
        public float maxTurnSpeed = 10f;
        public float beginMoveWithinTurnAngle = 360f;

        [Header("Health | Armor")]
        public float health = 100f;
        public float armor = 10f;

        [Header("Flight | Jumping")]
        public float thrustPower = 40f;
        public float rotatePower = 5f;
        public float inputRotationMultiplier = 1f;

        [Header("Collider")]
        public float capsuleRadius = 0.9f;
        public float capsuleHeight = 1.6f;
        public float capsuleYOffset = 0f;
        public RoR2.HullClassification hullClass = RoR2.HullClassification.Human;

        [Header("Shield")]
        public float shieldSize = 8f;

        [Header("Misc")]
        public int baseMaxFuelAmount = 100;

        [Tooltip("If the weight is zero, automatically set weight based on health and armor.")]
        public float weight = 0f;

        // Use this for initialization
        void Awake()
        {
            // Grabs the last main turret in the model and applies a reference to this.
            if (string.IsNullOrEmpty(name))
            {
                // The name field is declared in this class, so it is separate from the
                // GameObject's own name. A blank value falls back to the object name.
                name = gameObject.name;
            }

            if (mainTurret == null)
            {
                // This overload searches only active children, so a main turret on an inactive
                // child is not found.
                Turret[] turrets = GetComponentsInChildren<Turret>();
                foreach (var item in turrets)
                {
                    if (item.type == Turret.TurretType.Main)
                    {
                        mainTurret = item;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the object has no ChildLocator.
        /// </summary>
        public ChildLocator GetChildLocator()
        {
            return GetComponent<ChildLocator>();
        }

        /// <summary>
        /// Sets the flag when the check passes and never clears it.
        /// </summary>
        public void MarkFor_NoTurretObj_Or_Turretless_Reference()
        {
            if (CheckFor_NoEmptyTurretObj_Or_Turretless_Requirements())
            {
                hasNoTurretOrPlacementReference = true;
            }
        }

        public bool CheckFor_NoEmptyTurretObj_Or_Turretless_Requirements()
        {
            bool requirementsMet = false;

            // Both conditions are required. A turretless model whose Awake search still found a
            // Main turret fails, and so does any model not marked turretless. Each failure logs a
            // warning that names the model.
            if (turretless && mainTurret == null)
            {
                requirementsMet = true;
            }
            else
            {
                Log.Warning("Tank Model: " + name + " does not have a unassigned main turret or marked for turretless.  Skipping!");
            }

            return requirementsMet;
        }
    }
}
