/*
 * Holds an empty buff registration step, so calling it adds no buffs.
 */
namespace TanksMod.Modules
{
    public static class Buffs
    {
        internal static void RegisterBuffs()
        {
        }
    }
}
