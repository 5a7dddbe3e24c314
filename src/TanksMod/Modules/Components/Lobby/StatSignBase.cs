/*
 * Groups the seven StatSignBar references of one sign; it has no behavior of its own.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.Lobby
{
    public class StatSignBase : MonoBehaviour
    {
        [Header("References")]
        public StatSignBar healthStat;
        public StatSignBar armorStat;
        public StatSignBar speedStat;
        public StatSignBar enginePowerStat;
        public StatSignBar thrustPowerStat;
        public StatSignBar fuelStat;
        public StatSignBar weightStat;
    }
}
