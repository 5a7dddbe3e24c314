/*
 * Subclasses ModelLocator without adding any behaviour.
 */
using RoR2;

namespace TanksMod.Modules.Components.BasicTank
{
    public class TankModelLocator : ModelLocator
    {
        public TankModelLocator()
        {
        }
    }
}
