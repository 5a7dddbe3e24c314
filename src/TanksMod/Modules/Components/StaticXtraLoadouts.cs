/*
 * Names the fixed indexes of nine loadout rows, from primary 0 through paint 8.
 */
namespace TanksMod.Modules.Components
{
    class StaticXtraLoadouts
    {
        internal static int primaryRowId = 0,
        secondaryRowId = 1,
        utilityRowId = 2,
        specialRowId = 3,
        bodyRowId = 4,
        turretRowId = 5,
        glowRowId = 6,
        textureRowId = 7,
        paintRowId = 8;
    }
}
