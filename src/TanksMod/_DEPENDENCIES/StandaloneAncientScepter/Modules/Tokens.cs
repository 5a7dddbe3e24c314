/*
 * Registers the display name and description text for the scepter-upgraded secondary skills
 * through LanguageAPI.Add. Each key is a shared body prefix plus a skill-specific suffix ending in
 * _NAME or _DESCRIPTION. The values are rich text that use <style> tags for highlighting and
 * keyword helpers from TanksMod.Modules.Tokens for special phrases. Damage figures are written
 * into the strings as literals, except the G/A blast multiplier, which is read from StaticValues.
 * The text exists only after AddTokens has been called.
 */
using R2API;
using TanksMod.Modules;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.Modules
{
    internal static class Tokens
    {
        internal static void AddTokens()
        {
            // Every key begins with this prefix, and a key that differs from the one a skill
            // requests will not resolve to this text.
            string prefix = "PELMETIX_BASICTANK_BODY_";

            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_CANNON_NAME", "Doctor's Cannon");
            // ToString("0") prints the float with no decimals, giving "2100"; the interpolated
            // strings below use the float's default formatting instead.
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_CANNON_DESCRIPTION", "Fire the main gun for <style=cIsDamage>" + 2100f.ToString("0") + "% damage</style> with <style=cIsDamage>unfaltering critical chance</style>. Critical chance increases damage of the cannon.");

            //upgrade based ones
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_HOWITZER_CANNON_NAME", "Fatman's Cannon");
            // The keyword helper wraps the phrase in whatever markup TanksMod.Modules.Tokens
            // defines, and its result is placed straight into the description.
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_HOWITZER_CANNON_DESCRIPTION", $"Charge, and fire the Howitzer for <style=cIsDamage>{9100f}% damage</style>. <style=cIsUtility>Stuns and slows enemies</style>. Has an {TanksMod.Modules.Tokens.ReallyBadKeyword("extra excessive knockback")}, and is risky to fire in-air.");

            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_CROMWELL_CANNON_NAME", "Boxer's Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_CROMWELL_CANNON_DESCRIPTION", $"Fire the gun for <style=cIsDamage>{2975f}% damage</style>.  <style=cIsDamage>Damage decreases as it travels</style>;  <style=cIsDamage>Proc items instead increase damage</style>.");

            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_FRENCHGUN_NAME", "French Fries");
            // The "5x" and "proc of 10" parts are fixed text and are not taken from any skill
            // data.
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_FRENCHGUN_DESCRIPTION", $"Now shoots <style=cIsDamage>5x{550f} damage</style>, with proc of 10.");

            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_MINIGUN_NAME", "Laser Minigun");
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_MINIGUN_DESCRIPTION", $"Fire the minigun for <style=cIsDamage>{50f}% damage</style>. Near overheat deals <style=cIsDamage>x2 base damage</style>.  Complete overheat {TanksMod.Modules.Tokens.BadKeyword("penalizes cooldown")}. <style=cIsUtility>Attack speed only affects cooldown</style>; {TanksMod.Modules.Tokens.GoodKeyword("Backup Magazines")} increases time to overheat.");

            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_T62_CANNON_NAME", "Billy's Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_T62_CANNON_DESCRIPTION", $"Fire the laser gun for <style=cIsDamage>{3750f}% damage</style>. Hitting weak points deals <style=cIsDamage>extra damage</style>.");

            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_MAUS_NAME", "Fractured Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_MAUS_DESCRIPTION", $"Fire the gun for <style=cIsDamage>{8100f}% damage</style>.  Hitting a enemy deals {TanksMod.Modules.Tokens.isFire("fire")}, {TanksMod.Modules.Tokens.isBleed("bleed")}, and {TanksMod.Modules.Tokens.isWeakness("weakness")}.  Possesses the <style=cIsUtility>fastest projectile</style>, allowing for ease of use.");

            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_AA_NAME", "G/A Cannon");
            // StaticValues.aaCannon_Blast_Damage_Multiplier is read when AddTokens runs, so a
            // later change to it does not update this text; 5.5f is formatted with the current
            // culture.
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_AA_DESCRIPTION", $"Fire the gun for <style=cIsDamage>{405f}% damage</style>. Projectile detonates <style=cIsDamage>{5.5f}m</style> near <style=cIsUtility>any</style> targets for an extra <style=cIsDamage>{StaticValues.aaCannon_Blast_Damage_Multiplier}x</style> base damage.  While firing, {TanksMod.Modules.Tokens.BadKeyword("speed is penalized")}.");

            //montron
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_CANNON_MKII_NAME", "RAIN");
            // The "\n" escapes start new lines in the description, and the cooldown and blast
            // radius shown are fixed text.
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_CANNON_MKII_DESCRIPTION", $"Fire the gun for <style=cIsDamage>7x{2200f}% damage</style> in a <style=cIsUtility>great arc</style>.  Damage increases the further it travels, up to <style=cIsDamage>12x{5500f}% damage</style>.\n\nCooldown: 30s\nBlast Radius: 13m/bullet");

            //Obliterator
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_OBLITERATOR_CANNON_NAME", "Oppenheimer’s Unreleased Experimental");
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_OBLITERATOR_CANNON_DESCRIPTION", $"Annihilate {TanksMod.Modules.Tokens.ReallyBadKeyword("ALL")} in a {35f}m for <style=cIsDamage>{24000f}% damage</style>.");

            //Celestial
            LanguageAPI.Add(prefix + "SECONDARY_SCEPTER_CELESTIAL_CANNON_NAME", "Super Laser Cannon");
            // The inner interpolated string "{1925f}% damage" is built first and then passed whole
            // to isFire, so the number and its label share one highlight.
            LanguageAPI.Add(prefix + "SCEPTER_SECONDARY_CELESTIAL_CANNON_DESCRIPTION", $"Charge for 2 seconds with {TanksMod.Modules.Tokens.isFuel("100")} fuel, then hold a continuous laser for {TanksMod.Modules.Tokens.isFire($"{1925f}% damage")} that {TanksMod.Modules.Tokens.isFire("ignites")}.");
        }
    }
}
