// The mod's buffs: the tanks use only the game's own (RoR2Content.Buffs), so nothing new is registered.
namespace TanksMod.Modules
{
    public static class Buffs
    {
        internal static void RegisterBuffs()
        {
        }
    }
}
