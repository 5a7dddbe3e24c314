/*
 * Decides whether a body is one of the mod's tanks by looking up body indexes by name in
 * BodyCatalog on every call, and adds small loadout and string helpers. FindBodyIndex gives
 * BodyIndex.None for a name that is not registered. IsBody treats None as no match, so before the
 * catalog is built no body counts as a tank.
 */
using RoR2;
using RoR2.Skills;
using System.Linq;

namespace TanksMod.Modules
{
    internal static class Helpers
    {
        public static BodyIndex TankBodyIndex()
        {
            return BodyCatalog.FindBodyIndex("BasicTankBody");
        }

        public static BodyIndex GetBasicTankIndex()
        {
            return TankBodyIndex();
        }

        public static BodyIndex XtraTankBodyIndex()
        {
            return BodyCatalog.FindBodyIndex("BasicXtraTankBody");
        }

        public static BodyIndex GetBasicXtraTankIndex()
        {
            return XtraTankBodyIndex();
        }

        private static BodyIndex NemesisTankBodyIndex()
        {
            return BodyCatalog.FindBodyIndex("BasicNemesisTankBody");
        }

        private static bool IsBody(CharacterBody body, BodyIndex index)
        {
            // The None check stops an unregistered tank name from matching a body whose own index
            // is None.
            return body && index != BodyIndex.None && body.bodyIndex == index;
        }

        public static bool HasRequiredTankBody(CharacterBody body)
        {
            return IsBody(body, TankBodyIndex());
        }

        public static bool HasRequiredXtraTankBody(CharacterBody body)
        {
            return IsBody(body, XtraTankBodyIndex());
        }

        // Any of the tanks.
        public static bool HasRequiredTankBodyType(CharacterBody body)
        {
            return HasRequiredTankBody(body) || HasRequiredXtraTankBody(body) || IsBody(body, NemesisTankBodyIndex());
        }

        // The body's own index when it is a tank, else BodyIndex.None.
        public static BodyIndex HasRequiredTankBodyTypeIndex(CharacterBody body)
        {
            return HasRequiredTankBodyType(body) ? body.bodyIndex : BodyIndex.None;
        }

        // The preferred body when it is a tank, else BodyIndex.None.
        public static BodyIndex GetTankIndex(BodyIndex preference)
        {
            // Accepts only the basic and Xtra tanks, so a Nemesis tank index returns None here
            // even though HasRequiredTankBodyType counts it.
            if (preference != BodyIndex.None && (preference == TankBodyIndex() || preference == XtraTankBodyIndex())) return preference;
            return BodyIndex.None;
        }

        // The Basic Tank's skill in loadout row rowId at variant variantId.
        public static SkillDef GetSkillFromLoadoutById(Loadout loadout, int rowId, int variantId)
        {
            // The slots always come from the basic tank prefab, whatever body the loadout belongs
            // to.
            GenericSkill[] slots = BodyCatalog.GetBodyPrefabSkillSlots(TankBodyIndex());
            if (slots == null || rowId < 0 || rowId >= slots.Length) return null;
            SkillFamily.Variant[] variants = slots[rowId].skillFamily.variants;
            // An out-of-range variantId falls back to the loadout's own pick for that row, so -1
            // reads the player's choice.
            if (variantId < 0 || variantId >= variants.Length) variantId = (int)loadout.bodyLoadoutManager.GetSkillVariant(TankBodyIndex(), rowId);
            // Even the fallback can exceed the variant count, in which case null is returned.
            return variantId < variants.Length ? variants[variantId].skillDef : null;
        }

        // Upper case, every character that is not a letter or digit turned into '_' ("Tiger I" -> "TIGER_I").
        public static string ConvertStringToPrefixReadable(string text)
        {
            // Trim runs first, so outer spaces vanish while inner ones become '_' (" Mk 2 " gives
            // "MK_2"). A null text throws.
            return new string(text.Trim().ToUpperInvariant().Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
        }

        public static string CheckAndReplaceText(string current, string replacement)
        {
            return current == replacement ? current : replacement;
        }
    }
}
