/*
 * Holds references to three dropdowns, for hull, turret and cannon options, and an apply button.
 * The class has no logic of its own.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TanksMod.Modules.Components.UI
{
    public class TankParameters : MonoBehaviour
    {
        public TMP_Dropdown hullOptions;
        public TMP_Dropdown turretOptions;
        public TMP_Dropdown cannonOptions;
        public Button applyButton;
    }
}
