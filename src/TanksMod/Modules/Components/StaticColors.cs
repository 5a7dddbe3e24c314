/*
 * Defines the body and glow colour palettes and turns each into a loadout skill family. Each enum
 * is paired with a Hashtable from member to Color, read through ColorBodyValue or ColorGlowValue
 * with an unboxing cast. The Create methods walk the enum names, parse each back to its member,
 * look up its colour and add a skill whose icon is a recolour swatch of that colour, so skill
 * order follows enum order.
 */
using System.Collections;
using TanksMod.Modules.Components.BasicTank;
using RoR2.Skills;
using RoR2;
using Object = UnityEngine.Object;
using UnityEngine;
using RiskOfOptions.Options;
using RiskOfOptions;
using UnityEngine.Networking;
using TanksMod.Modules.Components.User;

namespace TanksMod.Modules.Components
{
    class StaticColors
    {
        [SerializeField]
        public enum BodyColors
        {
            ORIGINAL,
            WHITE,
            BLACK,
            RED,
            DARK_RED,
            GREEN,
            BLUE,
            CYAN,
            YELLOW,
            MAGENTA,
            PURPLE,
            ORANGE,
            BROWN,
            UNITED_STATES,
            GERMANY,
            UNITED_KINGDOM,
            RUSSIA,
            FRANCE
        }

        /// <summary>
        /// Colours are mixed by averaging Unity's named colours, e.g. RED = (red + white) / 2 = (1,
        /// 0.5, 0.5, 1) and DARK_RED = (red + white + black) / 3 = (0.67, 0.33, 0.33, 1); alpha
        /// stays 1 because every term has alpha 1. BLACK maps to Color.grey, (0.5, 0.5, 0.5).
        /// </summary>
        private static Hashtable hueBodyColorValues = new Hashtable()
        {
            { BodyColors.ORIGINAL, new Color(1f, 0.78f, 0f, 1f) },
            { BodyColors.WHITE, Color.white },
            { BodyColors.BLACK, Color.grey},
            { BodyColors.RED, (Color.red + Color.white) / 2 },
            { BodyColors.DARK_RED, (Color.red + Color.white + Color.black) / 3 },
            { BodyColors.GREEN, Color.green },
            { BodyColors.BLUE, (Color.blue + Color.white) / 2 },
            { BodyColors.CYAN, Color.cyan },
            { BodyColors.YELLOW, Color.yellow },
            { BodyColors.MAGENTA, Color.magenta},
            { BodyColors.PURPLE, new Color(0.64f, 0f, 0.92f, 1f) },
            { BodyColors.ORANGE, (Color.red + Color.yellow + Color.yellow) / 3 },
            { BodyColors.BROWN, (Color.red + Color.yellow + Color.yellow + Color.black) / 4 },
            { BodyColors.UNITED_STATES, (Color.yellow + Color.white + Color.grey + Color.black) / 4 },
            { BodyColors.GERMANY, (Color.grey + Color.white) / 2 },
            { BodyColors.UNITED_KINGDOM, (Color.yellow + Color.white + Color.grey) / 3 },
            { BodyColors.RUSSIA, (Color.green + Color.white + Color.grey) / 3 },
            { BodyColors.FRANCE, (Color.blue + Color.cyan + Color.white + Color.grey) / 4 }
        };

        public static Color ColorBodyValue(BodyColors color)
        {
            // A key missing from the table returns null, and unboxing that to Color throws a
            // NullReferenceException, so each enum member needs an entry.
            return (Color)hueBodyColorValues[color];
        }

        public static GenericSkill CreateBodyColorFamily(string prefix, GameObject prefab)
        {
            var genericSkill = Skills.CreateGenericSkillWithSkillFamily(prefab, "BodyColorFamily", true);
            // GetNames returns names sorted by value; with members 0 to 17, skill index i equals
            // BodyColors value i.
            foreach (var colorName in System.Enum.GetNames(typeof(BodyColors)))
            {
                var color = (BodyColors)System.Enum.Parse(typeof(BodyColors), colorName);
                var value = ColorBodyValue(color);
                var skillDef = CreateBodyColorSkillDef(prefix, colorName, value);
                Skills.AddSkillToFamily(genericSkill.skillFamily, skillDef);
            }
            // The body colour family is also registered with Content here, before it is returned.
            Content.AddSkillFamily(genericSkill.skillFamily);
            return genericSkill;
        }

        private static SkillDef CreateBodyColorSkillDef(string prefix, string colorName, Color color)
        {
            var info = new SkillDefInfo
            {
                skillName = prefix + "_BASICTANK_BODY_" + colorName + "_SKIN_NAME",
                skillNameToken = prefix + "_BASICTANK_BODY_" + colorName + "_SKIN_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_SKINCOLOR_DESCRIPTION",
                skillIcon = Skins.CreateRecolorIcon(color)
            };

            return Skills.CreateSkillDef(info);
        }

        [SerializeField]
        public enum GlowColors
        {
            ORIGINAL,
            RED,
            LIGHT_RED,
            GREEN,
            DARK_GREEN,
            BLUE,
            CYAN,
            PINK,
            MEGENTA,
            YELLOW,
            ORANGE,
            WHITE,
            BLACK,
        }


        private static Hashtable hueGlowColorValues = new Hashtable()
        {
            { GlowColors.ORIGINAL, (Color)new Color32(7,145,250,255) },
            { GlowColors.RED, Color.red },
            { GlowColors.LIGHT_RED, (Color.red + Color.red + Color.white) / 3 },
            { GlowColors.GREEN, Color.green },
            { GlowColors.DARK_GREEN, (Color.green + Color.grey) / 2 },
            { GlowColors.BLUE, Color.blue },
            { GlowColors.CYAN, Color.cyan },
            { GlowColors.PINK, (Color.magenta + Color.white) / 2 },
            { GlowColors.MEGENTA, Color.magenta },
            { GlowColors.YELLOW, Color.yellow },
            { GlowColors.ORANGE,  (Color.red + Color.yellow) / 2 },
            { GlowColors.WHITE, Color.white },
            { GlowColors.BLACK, Color.black },
        };

        public static Color ColorGlowValue(GlowColors color)
        {
            return (Color)hueGlowColorValues[color];
        }

        public static GenericSkill CreateGlowColorFamily(string prefix, GameObject prefab)
        {
            var genericSkill = Skills.CreateGenericSkillWithSkillFamily(prefab, "GlowColorFamily", true);
            // As with body colours, skill index i equals GlowColors value i, from 0 to 12.
            foreach (var colorName in System.Enum.GetNames(typeof(GlowColors)))
            {
                var color = (GlowColors)System.Enum.Parse(typeof(GlowColors), colorName);
                var value = ColorGlowValue(color);
                var skillDef = CreateGlowColorSkillDef(prefix, colorName, value);
                Skills.AddSkillToFamily(genericSkill.skillFamily, skillDef);
            }
            return genericSkill;
        }

        private static SkillDef CreateGlowColorSkillDef(string prefix, string colorName, Color color)
        {
            var info = new SkillDefInfo
            {
                skillName = prefix + "_BASICTANK_BODY_GLOW_" + colorName + "_NAME",
                skillNameToken = prefix + "_BASICTANK_BODY_GLOW_" + colorName + "_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_GLOW_DESCRIPTION",
                skillIcon = Skins.CreateRecolorIcon(color)
            };

            return Skills.CreateSkillDef(info);
        }
    }
}
