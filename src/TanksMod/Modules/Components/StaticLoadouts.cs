/*
 * Fixed row indices, 0 through 9, one per loadout row from primary skill to paint, shared as
 * static ints.
 */
namespace TanksMod.Modules.Components
{
    class StaticLoadouts
    {
        internal static int primaryRowId = 0,
        secondaryRowId = 1,
        utilityRowId = 2,
        specialRowId = 3,
        enginePassiveRowId = 4,
        bodyRowId = 5,
        turretRowId = 6,
        glowRowId = 7,
        textureRowId = 8,
        paintRowId = 9;
    }
}
