/*
 * Keeps a shared static list of hull-variant skill definitions under Skills.XTRA. Adding checks
 * the list first, so each SkillDef appears in it at most once, in the order first added.
 */
using RoR2.Skills;
using System.Collections.Generic;

namespace TanksMod.Modules
{
    internal static class Catalog
    {
        internal static class Skills
        {
            internal static class XTRA
            {
                public static List<SkillDef> hullVariants = new List<SkillDef>();

                public static void AddHullVariant(SkillDef skillDef)
                {
                    if (!hullVariants.Contains(skillDef)) hullVariants.Add(skillDef);
                }
            }
        }
    }
}
