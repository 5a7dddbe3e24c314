/*
 * Empty marker component for the indicator objects that PowerSwitcherModel toggles and tints.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.Visuals
{
    public class PowerSwitchIndicatorModel : MonoBehaviour
    {
    }
}
