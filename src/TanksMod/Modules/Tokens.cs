/*
 * Builds the display strings for the mod's tank survivors and registers them with R2API's
 * LanguageAPI, one Add call per token key. The small helpers at the top wrap text in Unity
 * rich-text color tags or the game's named style tags, and every description below is assembled
 * from them. AddTokens, AddXtraTokens, AddNemesisTokens and AddCarTokens each fill one body's key
 * prefix; the first two also walk the static hull and turret model lists and turn their numeric
 * fields and attached Perk components into stat sheets. SkillStats and the weight helpers append
 * an optional stats block. Whether that block appears depends on a config flag read when the
 * tokens are built, and part weights are found by object name in the loaded tank model.
 */
using UnityEngine;
using System;
using R2API;
using TanksMod.Modules.Survivors;
using TanksMod.Modules.Components;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.User.CustomPerks;

namespace TanksMod.Modules
{
    /// <summary>
    /// Keeps no fields of its own. Each method reads only its arguments, the config entries, the
    /// static model and value classes, and the loaded tank asset. Those sources must already be set
    /// up when the Add methods run, because the strings are built once and stored.
    /// </summary>
    internal static class Tokens
    {
        /// <summary>
        /// Wraps the keyword in a rich-text color tag without escaping it. Any tags already inside
        /// the keyword end up nested within this one.
        /// </summary>
        internal static string VeryGoodKeyword(string keyword)
        {
            return "<color=#03fcca>" + keyword + "</color>";
        }

        /// <summary>
        /// Marks positive effects, such as empty-slot stat gains and the Truck Kan ram bonus.
        /// GetPerkBonusAsString chooses between this and BadKeyword from the sign of a perk bonus.
        /// </summary>
        internal static string GoodKeyword(string keyword)
        {
            return "<color=#80fc80>" + keyword + "</color>";
        }
        /// <summary>
        /// Produces exactly the same markup as GoodKeyword. Descriptions call it wherever landing a
        /// stunt is mentioned, so changing this color leaves GoodKeyword text untouched.
        /// </summary>
        internal static string StuntIsGood(string keyword)
        {
            return "<color=#80fc80>" + keyword + "</color>";
        }
        /// <summary>
        /// Used for drawbacks that are only mild, such as knockback and losing control in the air.
        /// </summary>
        internal static string OKKeyword(string keyword)
        {
            return "<color=#ffff80>" + keyword + "</color>";
        }

        /// <summary>
        /// Marks drawbacks in descriptions. GetPerkBonusAsString also uses it for cooldown
        /// multipliers that go up, because there a larger value is worse.
        /// </summary>
        internal static string BadKeyword(string keyword)
        {
            return "<color=#fc8080>" + keyword + "</color>";
        }
        /// <summary>
        /// In this class it is applied only once, to the word ALL in the self-destruct description.
        /// </summary>
        internal static string ReallyBadKeyword(string keyword)
        {
            return "<color=#d40000>" + keyword + "</color>";
        }

        /// <summary>
        /// Colors fuel amounts wherever a description quotes fuel cost or gain. It also backs
        /// FuelKeyword and the Fuel Amount label in hull stat sheets.
        /// </summary>
        internal static string isFuel(string keyword)
        {
            return "<color=#ffc080>" + keyword + "</color>";
        }

        /// <summary>
        /// Gives a fixed label that fuel-driven weapons such as the flamethrower and the celestial
        /// cannon pass as the extra line of SkillStats. Their stats block therefore lists it under
        /// Skill Stats.
        /// </summary>
        internal static string FuelKeyword()
        {
            return isFuel("Fuel Powered");
        }
        /// <summary>
        /// Takes no argument and always returns the same colored bracket label.
        /// </summary>
        internal static string WorkInProgress()
        {
            return "<color=#fcf403>[WIP]</color>";
        }
        /// <summary>
        /// Like WorkInProgress, this returns one fixed colored label and needs no input.
        /// </summary>
        internal static string NeedsRework()
        {
            return "<color=#ff8800>[Needs Rework]</color>";
        }
        /// <summary>
        /// The only helper that adds bold as well as color; the bold tag sits inside the color tag.
        /// </summary>
        internal static string FrenchGun(string keyword)
        {
            return "<color=#ff0000><b>" + keyword + "</b></color>";
        }
        /// <summary>
        /// Uses the game's named cIsDamage style rather than a hex color, so its look comes from
        /// the game's style definitions and not from a value in this class.
        /// </summary>
        internal static string isDamage(string keyword)
        {
            return "<style=cIsDamage>"+keyword+"</style>";
        }
        /// <summary>
        /// A separate color from isDamage, used for crit-based damage figures such as the critical
        /// cannon and the nuke shell.
        /// </summary>
        internal static string isCritDamage(string keyword)
        {
            return "<color=#ff4d76>" + keyword + "</color>";
        }
        /// <summary>
        /// Also a named game style, cIsUtility. It is the most common highlight here, used for
        /// mechanics, key names and the Cooldown line in SkillStats.
        /// </summary>
        internal static string isUtility(string keyword)
        {
            return "<style=cIsUtility>" + keyword + "</style>";
        }
        /// <summary>
        /// Colors the bleed damage figures of the spike-type dash skills.
        /// </summary>
        internal static string isBleed(string keyword)
        {
            return "<color=#AA2B2A>" + keyword + "</color>";
        }
        /// <summary>
        /// Colors burning damage, fire effects and the celestial cannon's damage tiers.
        /// </summary>
        internal static string isFire(string keyword)
        {
            return "<color=#E85E31>" + keyword + "</color>";
        }
        /// <summary>
        /// Used only for the cryo cannon's damage figure.
        /// </summary>
        internal static string isCryo(string keyword)
        {
            return "<color=#75EAFF>" + keyword + "</color>";
        }

        /// <summary>
        /// Takes any keyword and returns it in its own fixed color, like the helpers above.
        /// </summary>
        internal static string isWeakness(string keyword)
        {
            return "<color=#D0E375>" + keyword + "</color>";
        }


        /// <summary>
        /// This and the next four helpers color the matching labels (health, armor, speed, engine
        /// power, thrust power) in the hull and turret stat sheets built by AddTokens and
        /// AddXtraTokens.
        /// </summary>
        internal static string isHealth(string keyword)
        {
            return "<color=#00FF00>" + keyword + "</color>";
        }
        internal static string isArmor(string keyword)
        {
            return "<color=#FF0000>" + keyword + "</color>";
        }
        internal static string isSpeed(string keyword)
        {
            return "<color=#00FFFF>" + keyword + "</color>";
        }
        internal static string isEnginePower(string keyword)
        {
            return "<color=#FFFF00>" + keyword + "</color>";
        }
        internal static string isThrustPower(string keyword)
        {
            return "<color=#AA00FF>" + keyword + "</color>";
        }

        /// <summary>
        /// Used by GetPerks for the coin amount of money-generating perks.
        /// </summary>
        internal static string isGold(string keyword)
        {
            return "<color=#fcdf03>" + keyword + "</color>";
        }


        /// <summary>
        /// Grays out secondary notes, such as the per-level coin increase and the empty secondary
        /// slot text.
        /// </summary>
        internal static string isDarkened(string keyword)
        {
            return "<color=#7a7a7a>" + keyword + "</color>";
        }
        /// <summary>
        /// ColorUtility.ToHtmlStringRGB gives six hex digits without a leading '#' and drops alpha,
        /// so the '#' is added here. For example, Color.red gives "FF0000", and the result is
        /// "&lt;color=#FF0000&gt;" + keyword + "&lt;/color&gt;".
        /// </summary>
        internal static string ColorKeyword(string keyword, Color color)
        {
            string colorString = ColorUtility.ToHtmlStringRGB(color);

            return "<color=#" + colorString + ">" + keyword + "</color>";
        }

        /// <summary>
        /// Used for the Power Ability mention in the shields description.
        /// </summary>
        internal static string isPowerAbility(string keyword)
        {
            return "<color=#03fcc2>" + keyword + "</color>";
        }

        /// <summary>
        /// Each short overload forwards to the four-argument version with zero for any missing
        /// number, an empty extra and an empty weight array. Because zero values are skipped,
        /// SkillStats(5f) yields only the header and a cooldown line, with no weight line.
        /// </summary>
        public static string SkillStats(float cooldown)
        {
            return SkillStats(cooldown, 0f, "", new string[0]);
        }
        public static string SkillStats(float cooldown, string extra)
        {
            return SkillStats(cooldown, 0f, extra, new string[0]);
        }
        /// <summary>
        /// Used by the xtra body's cannons, which pass no weight names, so their blocks never show
        /// a weight.
        /// </summary>
        public static string SkillStats(float cooldown, float blastRadius)
        {
            return SkillStats(cooldown, blastRadius, "", new string[0]);
        }
        public static string SkillStats(float cooldown, float blastRadius, string extra)
        {
            return SkillStats(cooldown, blastRadius, extra, new string[0]);
        }
        /// <summary>
        /// Both numbers are zero here, so with the flag on the block holds only the header and the
        /// extra line.
        /// </summary>
        public static string SkillStats(string extra)
        {
            return SkillStats(0f, 0f, extra , new string[0]);
        }
        /// <summary>
        /// Returns an empty string when the config flag is off, so descriptions then end right
        /// after their main text. When it is on, the result starts with two newlines and the
        /// header, then one "\n- " line per non-zero or non-empty item. For example, cooldown 3 and
        /// radius 5 with no extra or weights give "\n\nSkill Stats:\n- Cooldown: 3s\n- Blast
        /// Radius: 5m", with the two lines wrapped in the utility and damage styles.
        /// </summary>
        public static string SkillStats(float cooldown, float blastRadius, string extra, string[] skillWeights)
        {
            string skillTokenToAdd = "";
            // The flag is read when the description is built. The stored token keeps whatever the
            // flag was at that moment.
            if (Config.showExtraSkillInfo.Value)
            {
                skillTokenToAdd = "\n\nSkill Stats:";
                // A cooldown of exactly zero is treated as having none and gets no line. The
                // machine gun and flamethrower descriptions rely on this.
                if (cooldown != 0f) skillTokenToAdd += "\n- " + isUtility($"Cooldown: {cooldown}s");
                if (blastRadius != 0f) skillTokenToAdd += "\n- " + isDamage($"Blast Radius: {blastRadius}m");
                // The extra text is appended as given, so the caller must color it itself, as the
                // FuelKeyword and barrel zone-radius calls do.
                if (!string.IsNullOrEmpty(extra) && extra != "") skillTokenToAdd += "\n- " + extra;
                // The array must not be null, because Length is read directly. Every overload
                // above passes an empty array rather than null.
                if (skillWeights.Length > 0f)
                {
                    // The array overload of AddWeightToSkill returns only the summed number as
                    // text, so the "Weight:" label is written here. Its own config check always
                    // passes on this path, because this branch already required the flag.
                    skillTokenToAdd += "\n- Weight: " + TanksMod.Modules.Tokens.AddWeightToSkill(skillWeights);
                }
            }
            // Returns an empty string when the flag is off, and otherwise the header plus every
            // line that applied.
            return skillTokenToAdd;
        }
        /// <summary>
        /// Shortcut for ColorBoolean with the labels ON and OFF. For example, true gives
        /// "&lt;color=#00FF00&gt;ON&lt;/color&gt;".
        /// </summary>
        public static string SimplifyBoolean(bool targetBool)
        {
            return ColorBoolean("ON", "OFF", targetBool);
        }
        /// <summary>
        /// Starts from the false label and replaces it only when targetBool is true, so exactly one
        /// of the two labels is returned.
        /// </summary>
        public static string ColorBoolean(string trueBoolName, string falseBoolName, bool targetBool)
        {
            string boolText = "<color=#FF0000>" + falseBoolName + "</color>";
            if (targetBool)
            {
                boolText = "<color=#00FF00>" + trueBoolName + "</color>";
            }
            return boolText;
        }

        /// <summary>
        /// Registers every token of the base tank body under one prefix: name, description, lore,
        /// outros, skins, hull and turret sheets, glows, textures, passives, each skill slot,
        /// achievements and the monster name. It reads the config, StaticValues, the
        /// StaticBasicModels lists, StaticTextures.names and, through SkillStats weights,
        /// Assets.tankModel, so all of these must be ready first.
        /// </summary>
        internal static void AddTokens()
        {
            // Every key below is this prefix plus a suffix, for example prefix + "NAME". Skill and
            // skin definitions elsewhere must use the same full keys to find these strings.
            string prefix = TanksPlugin.DEVELOPER_PREFIX + "_BASICTANK_BODY_";

            // The description is built by repeated concatenation. Each tip ends in two
            // Environment.NewLine values, so tips are separated by a blank line.
            string desc = "This silly powerhouse can be customized and tuned to various strengths, while being capable of using its many, many weapons to deal with all sorts of foes." + Environment.NewLine + Environment.NewLine;
            // Opens a cSub style block that stays open across all the following tips until the
            // closing tag is appended after the last one.
            desc = desc + "<style=cSub>< ! > Customize your loadout to bring your style of play! Adjust base and unique stats to suit around the tank’s awful regeneration and vertical mobility." + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > Be careful of your limited fuel, which affects jump, utilities, and other miscellaneous. Mobility items can aid your fuel’s recharge and limit." + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > Tank can climb and ramp off odd terrain with ease. Using utilities can launch you further into the air, allowing you to perform tricks beyond the tank’s odds." + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > Tank crashes when landing upside down. However, landing flips grants you speed, fuel, recharges, and negates fall damage!" + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > Press 'T' to honk.  Configurable in mod settings." + Environment.NewLine + Environment.NewLine;
            // Closes the cSub block opened with the first tip. Tips added after this point would
            // fall outside the subdued style.
            desc = desc += "</style>";

            // The text is joined from literals, so it is never null here; the null-coalescing
            // fallbacks that follow do not change it. Both outro tokens get the same text.
            string escape = "Freed from the bag, and now freed from the world." + "\n" + "Now Billy wants to escape the rescue ship.";
            string outroFlavorText = escape ?? "";
            string outroFailureText = escape ?? "";

            // Display name of the body, looked up through prefix + "NAME".
            LanguageAPI.Add(prefix + "NAME", "Celestial War Tank");
            LanguageAPI.Add(prefix + "DESCRIPTION", desc);
            LanguageAPI.Add(prefix + "SUBTITLE", "Foreign Entity");
            // The lore is one long concatenation, with pairs of Environment.NewLine values
            // separating the paragraphs of dialogue.
            LanguageAPI.Add(prefix + "LORE", "We do not know where this thing originates from. We have only found them in the backpacks of the scavengers." 
                +System.Environment.NewLine + "This discovery was found by one man, who kept looping around teleporter after teleporter, fighting scavengers day and night. When one day, while he was scrounging through the big 'ol backpack, he found a tank!"
                +System.Environment.NewLine + System.Environment.NewLine + "\"This thing quickly gained sentience,\" he said. \"It was vicious! It tried to run me over! Thank goodness for its rather small size and slow speed. I tried to make it stop, but its armor was immaculate!\"" +System.Environment.NewLine + System.Environment.NewLine + "\"How did you get it to be your friend?\""
                +System.Environment.NewLine + System.Environment.NewLine + "\"Well, I eventually ruined its track.\"" + System.Environment.NewLine + System.Environment.NewLine + "\"Doesn't it have weapons, though?\"" + System.Environment.NewLine + System.Environment.NewLine + "\"It kind' a ran out of the bag, with a missing guns and parts. So, after catching my breath, I eventually scrounged the sack for anything else- and behold! All sorts of different barrels, guns, ammunition, and parts! That seems like it was made for it!\"" + System.Environment.NewLine + System.Environment.NewLine + "\"I'm assuming you put it on the tank, and it just... trusted you?\"" + System.Environment.NewLine + System.Environment.NewLine + "\"...Yeah, pretty much. I didn't have much to live for, anyway- so why not try and make at least some friend?\""
                +System.Environment.NewLine + System.Environment.NewLine + "\"I see. Well, what's that bomb that's been collecting dust, on your desk?\""
                + System.Environment.NewLine + System.Environment.NewLine + "\"Oh, something I never let silly 'ol billy touch. It looks like a rather violent device. Perhaps a nuclear device? Yeah, I won't let him touch that! Probably could kill him, too!\""
                +System.Environment.NewLine + System.Environment.NewLine + "\"Huh. It could probably be put to good use though, if your life is ever at stake.\"" + System.Environment.NewLine + System.Environment.NewLine + "\"I don't know, man. I don't know if I want to lose him. He's kind of a sweetheart, you know? And a nice little body shield.\" ");

            // The flavor and failure outros share one string, so editing the escape text changes
            // both.
            LanguageAPI.Add(prefix + "OUTRO_FLAVOR" , outroFlavorText);
            LanguageAPI.Add(prefix + "OUTRO_FAILURE", outroFailureText);

            //colors
            foreach (string s in System.Enum.GetNames(typeof(Components.StaticColors.BodyColors)))
            {
                // One skin-name token per BodyColors enum member. The key uses the raw member
                // name, and the shown name turns underscores into spaces, so a member named
                // DARK_GREEN would show as "DARK GREEN".
                LanguageAPI.Add(prefix + s + "_SKIN_NAME", s.Replace("_", " "));
            }
            LanguageAPI.Add(prefix + "SKINCOLOR_DESCRIPTION", "This changes the body color.  Does not affect gameplay.");

            //hull and weapons
            #region Basic Tank
            LanguageAPI.Add(prefix + "DEFAULT_SKIN_NAME", "MAIN");
            // Fixed skin names registered in addition to the enum-based ones, under numbered and
            // DEFAULT or MASTERY keys.
            LanguageAPI.Add(prefix + "DEFAULT_DIRTY_SKIN_NAME", "DIRTY YELLOW");
            LanguageAPI.Add(prefix + "2_SKIN_NAME", "GREEN");
            LanguageAPI.Add(prefix + "2_DIRTY_SKIN_NAME", "DIRTY GREEN");
            LanguageAPI.Add(prefix + "3_SKIN_NAME", "BLUE");
            LanguageAPI.Add(prefix + "3_DIRTY_SKIN_NAME", "DIRTY BLUE");
            LanguageAPI.Add(prefix + "4_SKIN_NAME", "RED");
            LanguageAPI.Add(prefix + "4_DIRTY_SKIN_NAME", "DIRTY RED");
            LanguageAPI.Add(prefix + "MASTERY_SKIN_NAME", "MASTERY");

            // Every hull in StaticBasicModels.hulls gets a name token and a stat-sheet description
            // token. A hull added to that list needs no change here.
            foreach (TankModel hull in StaticBasicModels.hulls)
            {
                // Removing "BODY_" and then adding it back before the hull name gives keys of the
                // form prefix + hullName + "_NAME". For example, prefix + "FOO_NAME" for a hull
                // whose converted name is FOO.
                string prefix2 = prefix.Replace("BODY_", "");
                // The converted name forms only the key. The shown name is built from the raw
                // hull.name, with underscores replaced and " Hull" appended.
                string hullName = Helpers.ConvertStringToPrefixReadable(hull.name);
                string name = prefix2 + "BODY_" + hullName + "_NAME";
                LanguageAPI.Add(name, hull.name.Replace("_", " ") + " Hull");

                string descriptionName = prefix2 + "BODY_" + hullName + "_DESCRIPTION";
                string hullDescription = "";

                // The sheet lists engine power, speed and traverse speed, then health and armor,
                // then thrust, fuel and weight. Groups are separated by blank lines, and every
                // value is printed with its default ToString.
                hullDescription += isEnginePower("Engine Power: ") + hull.enginePower.ToString() + "\n";
                hullDescription += isSpeed("Speed: ") + hull.maxForwardSpeed.ToString() + "\n";
                hullDescription += "Traverse Speed: " + hull.maxTurnSpeed.ToString() + "\n"; ;
                hullDescription += "\n";

                hullDescription += isHealth("Health: ") + hull.health.ToString() + "\n"; ;
                hullDescription += isArmor("Armor: ") + hull.armor.ToString() + "\n"; ;
                hullDescription += "\n";

                hullDescription += isThrustPower("Thrust Power: ") + hull.thrustPower.ToString() + "\n"; ;
                hullDescription += isFuel("Fuel Amount: ") + hull.baseMaxFuelAmount.ToString() + "\n"; ;
                // A hull with zero or negative weight shows health plus armor instead. For
                // example, health 500 and armor 20 with weight 0 print "Weight: 520".
                if (hull.weight <= 0f) hullDescription += $"Weight: {hull.health + hull.armor}" + "\n";
                else hullDescription += $"Weight: {hull.weight}" + "\n"; ;


                // The finished sheet is stored under the hull's DESCRIPTION key, the counterpart
                // of the NAME key above.
                LanguageAPI.Add(descriptionName, hullDescription);
            }
            // Same pattern for turrets, under a TURRET_ prefix in place of BODY_, giving keys such
            // as prefix-with-TURRET_ + nameToken + "_NAME".
            foreach (Turret turret in StaticBasicModels.turrets)
            {
                string prefix2 = prefix.Replace("BODY_", "TURRET_");
                string turretName;

                // Falls back to the GameObject's name when the turret's own name is null or empty,
                // so every turret still gets a key.
                if (!string.IsNullOrEmpty(turret.name))
                {
                    turretName = turret.name;
                }
                else
                {
                    turretName = turret.gameObject.name;
                }

                // The text " Turret" is removed before building the key, but kept in the shown
                // name. For example, "Heavy Turret" keys as the converted "Heavy", while its
                // display still reads "Heavy Turret".
                string nameToken = Helpers.ConvertStringToPrefixReadable(turretName.Replace(" Turret", ""));
                string name = prefix2 + nameToken + "_NAME";
                LanguageAPI.Add(name, turretName.Replace("_", " "));

                string descriptionName = prefix2 + nameToken + "_DESCRIPTION";
                string turretDescription = "";
                // The perk list comes first in the description. Each perk line ends with a
                // newline, and one more blank line separates the list from the stats.
                turretDescription += GetPerks(turret.gameObject);
                turretDescription += "\n";
                turretDescription += isHealth("Health: ") + turret.health.ToString() + "\n";
                turretDescription += isArmor("Armor: ") + turret.armor.ToString() + "\n";
                turretDescription += "\n";
                turretDescription += $"Rotation Speed: {turret.rotateSpeed}" + "\n";
                // The angle line appears only for limited turrets. A maxAngle of 360 or more is
                // treated as full rotation and omitted.
                if (turret.maxAngle < 360f) turretDescription += $"Angle Limit: {turret.maxAngle}" + "\n";
                turretDescription += "\n";
                // Same weight fallback as for hulls: health plus armor when weight is zero or
                // negative.
                if (turret.weight <= 0f) turretDescription += $"Weight: {turret.health + turret.armor}" + "\n";
                else turretDescription += $"Weight: {turret.weight}" + "\n";

                LanguageAPI.Add(descriptionName, turretDescription);
            }
            #endregion
            //glows
            foreach (string s in System.Enum.GetNames(typeof(Components.StaticColors.GlowColors)))
            {
                // Glow option names follow the same pattern as body colors, with keys built from
                // the GlowColors enum names under a GLOW_ infix.
                LanguageAPI.Add(prefix + "GLOW_" + s + "_NAME", s.Replace("_", " "));
            }
            LanguageAPI.Add(prefix + "GLOW_DESCRIPTION", "This changes the 'glowy' part of the vehicle to a different color.  Does not affect gameplay.");
            //mods
            #region Mods
            foreach (string s in StaticTextures.names)
            {
                // The key uses the texture name in upper case, and the shown text keeps the
                // original casing. All texture options share one empty description token.
                LanguageAPI.Add(prefix + "TEXTURE_" + s.ToUpper() + "_NAME", s);
            }
            LanguageAPI.Add(prefix + "TEXTURE_DESCRIPTION", "");
            #endregion

            #region Passive
            LanguageAPI.Add(prefix + "PASSIVE_NAME", "Engine Systems");
            // The passive text is fixed prose. Its only dynamic part is the BadKeyword call inside
            // it.
            LanguageAPI.Add(prefix + "PASSIVE_DESCRIPTION", "Utilities and thrust consume fuel. Fuel replenishment is affected by <style=cIsUtility>attack speed</style>; fuel capacity is affected by <style=cIsUtility>afterburners</style> and <style=cIsUtility>jump-induced items</style>. Tank can <style=cIsUtility>sprint in any direction</style>."
                + "\n\nThrust allows for versatile control in the air. However, "+BadKeyword("tank cannot normally jump")+".");
            LanguageAPI.Add(prefix + "PASSIVE2_NAME", "Super Armory");
            LanguageAPI.Add(prefix + "PASSIVE2_DESCRIPTION", "Hull and turret selections affect health, armor, speed, thrust, and mass. <style=cIsUtility>Heavier mass can help push heavier enemies</style>; else be more prone to "+OKKeyword("knockback")+"."
                + "\n\nArmor or speed can help assuage the tank’s " + BadKeyword("abysmal health regeneration") + ".");
            LanguageAPI.Add(prefix + "PASSIVE3_NAME", "Celestial Instability");
            LanguageAPI.Add(prefix + "PASSIVE3_DESCRIPTION", "Tank cannot re-balance itself in the air, "+OKKeyword("being prone to losing control") +". Landing on your head leaves you "+BadKeyword("immobilized and vulnerable for a short time") + ".");

            LanguageAPI.Add(prefix + "FLIGHT_PASSIVE_NAME", "Flight Thrusters");
            LanguageAPI.Add(prefix + "FLIGHT_PASSIVE_DESCRIPTION", "Hold " + isUtility("Jump") + " to begin flight. Direction of flight depends on the angle of your tank. " + isUtility("Most versatile flight") + ", but may be hard to use.");
            LanguageAPI.Add(prefix + "BURST_PASSIVE_NAME", "Pulse Thrusters");
            // The per-jump fuel cost is read from StaticValues, so the description follows that
            // constant whenever tokens are built.
            LanguageAPI.Add(prefix + "BURST_PASSIVE_DESCRIPTION", "Allows the tank to " + isUtility("jump") + " normally like other survivors. Tank tilt can be activated on 2nd jump. Each jump consumes " + isFuel(StaticValues.burstThrusters_Jump_FuelConsumption.ToString()) + " fuel.");
            LanguageAPI.Add(prefix + "HOVER_PASSIVE_NAME", "Hover Thrusters");
            // Shows the main key of the configured descend binding as its KeyCode name. It is read
            // once here, so rebinding afterwards leaves the stored text unchanged.
            LanguageAPI.Add(prefix + "HOVER_PASSIVE_DESCRIPTION", "Allows the tank to hover off the ground. Hold " + isUtility("Jump") + " to ascend; hold " + isUtility(Config.hoverMode_DescendKey.Value.MainKey.ToString()) + " to descend. Ascending consumes more fuel.");
            #endregion

            #region Primaries
            LanguageAPI.Add(prefix + "PRIMARY_MACHINEGUNS_NAME", "Machine Guns");
            // Cooldown and radius are zero, so with the flag on the stats block holds only the
            // weight of the part named MachineGun.
            LanguageAPI.Add(prefix + "PRIMARY_MACHINEGUNS_DESCRIPTION", "Constantly fire for " + isDamage("2x40% damage")+"." + TanksMod.Modules.Tokens.SkillStats(0f, 0f, "", new string[] { "MachineGun" }));

            LanguageAPI.Add(prefix + "PRIMARY_SHOTGUN_NAME", "Shotgun");
            // Each weight name must match a GameObject name inside the tank model exactly, or
            // GetWeightOfObject contributes 0 for it.
            LanguageAPI.Add(prefix + "PRIMARY_SHOTGUN_DESCRIPTION", "Fire for "+isDamage("12x75% damage")+".  "+isFuel("Burn fuel") + " to "+isUtility("gain extra stock") + "; "+StuntIsGood("land a stunt") + " to temporarily gain a power shot for " + isDamage("18x150% damage") + "." + TanksMod.Modules.Tokens.SkillStats(StaticValues.shotgun_Reload_Time, 0f, "", new string[] { "Shotgun" }));

            LanguageAPI.Add(prefix + "PRIMARY_GRENADELAUNCHER_NAME", "Grenade Launcher");
            LanguageAPI.Add(prefix + "PRIMARY_GRENADELAUNCHER_DESCRIPTION", "Fire inaccurate shells for "+isDamage("4x250% damage") + ".  Shells are explosive and heavy."+ TanksMod.Modules.Tokens.SkillStats(StaticValues.grenade_launcher_reload_time, StaticValues.grenade_launcher_blast_radius, "", new string[] { "GrenadeLauncher" }));

            LanguageAPI.Add(prefix + "PRIMARY_MICRO_MISSLE_NAME", "Missile Launcher");
            LanguageAPI.Add(prefix + "PRIMARY_MICRO_MISSLE_DESCRIPTION", "Fire accurate missiles for "+isDamage("1000% damage") + ". Missiles are not affected by gravity." + TanksMod.Modules.Tokens.SkillStats(StaticValues.micro_missle_launcher_reload_time, StaticValues.micro_missle_launcher_blast_radius, "", new string[] { "MicroMissleLauncher" }));

            // The flamethrower passes FuelKeyword as its extra line, so its stats block shows that
            // label and its weight but no cooldown or radius.
            LanguageAPI.Add(prefix + "PRIMARY_FLAMETHROWER_NAME", "Flamethrower");
            LanguageAPI.Add(prefix + "PRIMARY_FLAMETHROWER_DESCRIPTION", "Spew fire for "+isFire("25% burning damage") +" every " + isFuel("15 fuel per second") + ".  Damage increases with stacks; "+isUtility("Attack speed increases range")+"." + TanksMod.Modules.Tokens.SkillStats(0f, 0f, FuelKeyword(), new string[] { "Flamethrower" }));

            LanguageAPI.Add(prefix + "PRIMARY_ULTRANTENNA_NAME", "Ultrantenna");
            // Cooldown and blast radius come from StaticValues, like most primaries and
            // secondaries, so their numbers track those constants.
            LanguageAPI.Add(prefix + "PRIMARY_ULTRANTENNA_DESCRIPTION", BadKeyword("Electrocute yourself")+ " and "+isUtility("activate on-kill items") + ".  "+isUtility("Touching enemies also electrocutes them")+", and they recieve "+isDamage("250% damage")+ " per " +isUtility("on-kill") + " item." + TanksMod.Modules.Tokens.SkillStats(StaticValues.ultrantenna_ReloadTime, StaticValues.ultrantenna_BlastRadius, "", new string[] { "Ultrantenna" }));
            #endregion
            #region Secondaries
            LanguageAPI.Add(prefix + "SECONDARY_CANNON_NAME", "Critical Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_CANNON_DESCRIPTION", "Fire for " + isCritDamage("1200% crit damage")+". Critical chance increases damage of the cannon."+ TanksMod.Modules.Tokens.SkillStats(StaticValues.mainCannon_ReloadTime, StaticValues.mainCannon_BlastRadius, "", new string[] { "CritCannon" }));

            LanguageAPI.Add(prefix + "SECONDARY_HOWITZER_CANNON_NAME", "Howitzer Cannon");
            // The Howitzer entry follows the same form: the damage text is fixed in the string,
            // while cooldown and radius come from StaticValues.
            LanguageAPI.Add(prefix + "SECONDARY_HOWITZER_CANNON_DESCRIPTION", "Charge to fire for a splashy " + isDamage("7000% damage")+". " + isUtility("Can launch tank if in the air.") + TanksMod.Modules.Tokens.SkillStats(StaticValues.howitzerCannon_ReloadTime, StaticValues.howitzerCannon_BlastRadius, "", new string[] { "Howitzer" }));

            LanguageAPI.Add(prefix + "SECONDARY_CROMWELL_CANNON_NAME", "Knocker Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_CROMWELL_CANNON_DESCRIPTION", "Fire inaccurately for "+isDamage("1700% damage")+". "+isDamage("Damage decreases as it travels")+"; "+isDamage("Proc items instead increase damage")+"." + TanksMod.Modules.Tokens.SkillStats(StaticValues.cromwellCannon_ReloadTime, StaticValues.cromwellCannon_BlastRadius, "", new string[] { "KnockerCannon" }));

            LanguageAPI.Add(prefix + "SECONDARY_T62_CANNON_NAME", "Piercing Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_T62_CANNON_DESCRIPTION", "Fire for " + isDamage("2500% damage")+ ".  Hold to calibrate and deal " + isDamage("3500% damage") + ", capable of " + isUtility("hitting weak points") +".  When calibrated, " +BadKeyword("moving worsens accuracy")+"." + TanksMod.Modules.Tokens.SkillStats(StaticValues.tSixtyTwoCannon_ReloadTime, StaticValues.tSixtyTwoCannon_BlastRadius, "", new string[] { "PiercingCannon" }));

            LanguageAPI.Add(prefix + "SECONDARY_FRENCHGUN_NAME", "French Gun");
            // The French Gun passes a literal one-second cooldown rather than a StaticValues
            // entry.
            LanguageAPI.Add(prefix + "SECONDARY_FRENCHGUN_DESCRIPTION", "Fire for a measly " + isDamage("550% damage")+". For some reason, "+isUtility("has too much proc")+"." + TanksMod.Modules.Tokens.SkillStats(1f, 0f, "", new string[] { "FrenchGun" }));

            LanguageAPI.Add(prefix + "SECONDARY_MINIGUN_NAME", "Minigun");
            LanguageAPI.Add(prefix + "SECONDARY_MINIGUN_DESCRIPTION", "Spew for " + isDamage("50% damage")+". At 75% overheat deals "+ isFire("fire") +"; "+BadKeyword("overheating locks up the gun")+"." +" "+isUtility("Cooldown items increases cooldown rate")+"; "+isUtility("Backup magazines prevents overheat")+"." + TanksMod.Modules.Tokens.SkillStats(0f, 0f, "", new string[] { "Minigun" }));
            
            LanguageAPI.Add(prefix + "SECONDARY_MAUS_NAME", "Basic Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_MAUS_DESCRIPTION", "Fire a speedy shell for " + isDamage("5400% damage")+"." + TanksMod.Modules.Tokens.SkillStats(StaticValues.mausCannon_ReloadTime, StaticValues.mausCannon_BlastRadius, "", new string[] { "BasicCannon" }));
            
            LanguageAPI.Add(prefix + "SECONDARY_AA_NAME", "AA Cannon");
            // The blast multiplier is interpolated from StaticValues, so it is printed with that
            // value's default formatting.
            LanguageAPI.Add(prefix + "SECONDARY_AA_DESCRIPTION", "Fire for " + isDamage("300% damage")+".  Projectile detonates near air targets, dealing "+isDamage($"{StaticValues.aaCannon_Blast_Damage_Multiplier}x damage")+".  "+BadKeyword("Tank slows down to fire")+"." + TanksMod.Modules.Tokens.SkillStats(0f, StaticValues.aaCannon_blastRadius, "", new string[] { "AACannon" }));
            LanguageAPI.Add(prefix + "SECONDARY_CANNON_MKII_NAME", "Splash Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_CANNON_MKII_DESCRIPTION", "Fire for "+ isDamage("2200% damage") + " in a " + isUtility("great arc") + ", splashing for "+isDamage($"10x{4.9999995f}% total damage") + ".  Damage increases the further it travels, up to "+isDamage("5500% damage")+"."+ TanksMod.Modules.Tokens.SkillStats(StaticValues.cannonMKII_ReloadTime, StaticValues.cannonMKII_BlastRadius, "", new string[] { "ArtilleryCannon" }));

            LanguageAPI.Add(prefix + "SECONDARY_CELESTIAL_CANNON_NAME", "Celestial Cannon");
            // Lists three charge tiers. The first two fuel costs come from StaticValues, while the
            // third cost and all three damage numbers are literals.
            LanguageAPI.Add(prefix + "SECONDARY_CELESTIAL_CANNON_DESCRIPTION", "Consume " + isFuel(StaticValues.celestialCannon_Fuel_Min_Consumption.ToString()) + "/" + isFuel(StaticValues.celestialCannon_Fuel_Max_Consumption.ToString()) + "/" + isFuel(145f.ToString()) + 
                " fuel for " + isFire(1800f.ToString()+"%") + "/" + isFire(4500f.ToString()+"%") + "/" + isFire(9000f.ToString()+"%") + 
                " " + isFire("damage") + ".  Charged lasers pierce; " + BadKeyword("Insufficient fuel kills the weapon.") + TanksMod.Modules.Tokens.SkillStats(0f, 0f, TanksMod.Modules.Tokens.FuelKeyword(), new string[] { "CelestialCannon" }));
            LanguageAPI.Add(prefix + "SECONDARY_OBLITERATOR_CANNON_NAME", "Obliterator Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_OBLITERATOR_CANNON_DESCRIPTION", "Charge to auto-fire a " + isFire("kill-triggering shell") + " for " + isDamage("12000% damage") + ".  Afterward, " +BadKeyword("abilites are disabled for 4 seconds.  Shell may hurt allies") + "." + TanksMod.Modules.Tokens.SkillStats(StaticValues.obliteratorCannon_ReloadTime, StaticValues.obliteratorCannon_BlastRadius, "", new string[] { "ObliteratorCannon" }));

            LanguageAPI.Add(prefix + "SECONDARY_AUTO_CANNON_NAME", "Auto Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_AUTO_CANNON_DESCRIPTION", "Fire up to 4 shells that deal " + isDamage("2000% damage") +" each. Last shell deals "+ isDamage("2x damage") + " in a fixed point." + TanksMod.Modules.Tokens.SkillStats(StaticValues.autoCannon_ReloadTime, StaticValues.autoCannon_Projectile_BlastRadius, "", new string[] { "AutoCannon" }));
            #endregion
            #region Utilities
            LanguageAPI.Add(prefix + "UTILITY_DASHRAM_NAME", "Plow");
            // ToString("0") prints the minimum dash cost as a whole number, while the fuel gain
            // uses default formatting.
            LanguageAPI.Add(prefix + "UTILITY_DASHRAM_DESCRIPTION", "<style=cIsUtility>Dash a small distance</style> for " + isFuel(StaticValues.dashRam_FuelConsumption_Min.ToString("0")) + " fuel. Can knockback " + isUtility("any enemy") + " for " + isDamage("1000% damage") + " and replenish " +isFuel(StaticValues.dashRam_FuelGain.ToString()) + " fuel."+ TanksMod.Modules.Tokens.SkillStats(StaticValues.dashRam_Cooldown, 0f, "", new string[] { "Plow" }));

            LanguageAPI.Add(prefix + "UTILITY_DASHRAM_BLEED_NAME", "Spikes");
            LanguageAPI.Add(prefix + "UTILITY_DASHRAM_BLEED_DESCRIPTION", "<style=cIsUtility>Dash a great distance</style> for " + isFuel(50f.ToString()) + " fuel. Ram enemies for " + isBleed("550% bleed damage") + ".  "+isUtility("Has no cooldown") + "."+ TanksMod.Modules.Tokens.SkillStats(0f, 0f, "", new string[] { "Spikes" }));

            LanguageAPI.Add(prefix + "UTILITY_DASHRAM_CONSTANT_NAME", "Turbo");
            LanguageAPI.Add(prefix + "UTILITY_DASHRAM_CONSTANT_DESCRIPTION", $"<style=cIsUtility>Zoom</style> and consume {isFuel(StaticValues.dashRam_Constant_FuelConsumption_Drain.ToString())} fuel per second.  Can ram for <style=cIsDamage>250% damage</style>. Ramming adds {isFuel(StaticValues.dashRam_Constant_FuelConsumption_RamGain.ToString())} fuel." + TanksMod.Modules.Tokens.SkillStats(StaticValues.dashRam_Constant_Cooldown, 0f, "", new string[] { "BoostTank" }));

            LanguageAPI.Add(prefix + "UTILITY_SUPERJUMP_NAME", "Super Jump");
            // Super Jump calls no SkillStats, so it never shows a stats block, even when the flag
            // is on.
            LanguageAPI.Add(prefix + "UTILITY_SUPERJUMP_DESCRIPTION", "Launch up for " + isFuel(StaticValues.superJumpRam_FuelConsumption_Min.ToString()) + " fuel.  While sprinting, instead launch forward for " + isFuel(StaticValues.superJumpRam_FuelConsumption_Max.ToString()) + " fuel and flail your tank for " + isDamage("2500% damage")+".  Tank weight increases damage.");

            LanguageAPI.Add(prefix + "UTILITY_MA_NAME", "Bulldozer");
            // The weight line sums the Plow and BoostTank parts, because the array overload adds
            // every named weight.
            LanguageAPI.Add(prefix + "UTILITY_MA_DESCRIPTION", $"<style=cIsUtility>Boost</style> and consume {TanksMod.Modules.Tokens.isFuel(StaticValues.ma_FuelConsumption.ToString())} fuel per second.  Can plow <style=cIsUtility>any enemy</style> for constant <style=cIsDamage>200% damage</style>.  Deal <style=cIsDamage>350% damage</style> on impact." + TanksMod.Modules.Tokens.SkillStats(StaticValues.ma_Cooldown, 0f, "", new string[] { "Plow", "BoostTank" }));
            
            LanguageAPI.Add(prefix + "UTILITY_RIP_DOZER_NAME", "Ripdozer");
            // Ripdozer likewise sums two parts, Spikes and BoostTank, for its weight line.
            LanguageAPI.Add(prefix + "UTILITY_RIP_DOZER_DESCRIPTION", "Charge to "+isUtility("dash the greatest distance")+" for " + isFuel(StaticValues.rd_FuelConsumption.ToString()) + " fuel.  "+isUtility("Pierce crowds") + " for " + isBleed("4000% bleed damage") + " and "+isUtility("prolong dash") + "; Turn to end dash; "+StuntIsGood("land a stunt")+" to "+isUtility("skip the charge") +"."+ TanksMod.Modules.Tokens.SkillStats(StaticValues.rd_Cooldown, 0f, "", new string[] { "Spikes", "BoostTank" }));
            
            LanguageAPI.Add(prefix + "UTILITY_TRENCHER_NAME", "Trencher");
            LanguageAPI.Add(prefix + "UTILITY_TRENCHER_DESCRIPTION", isUtility("Hold to burrow")+", consuming " + isFuel(StaticValues.trench_FuelConsumptionPerSecond.ToString()) + " fuel per second, "+isUtility("protecting your tank while under")+".  Release to pop out and deal "+ isDamage("900% damage")+" to nearby enemies.  Cannot engage while under." + TanksMod.Modules.Tokens.SkillStats(0f, StaticValues.trench_BlastRadius, "", new string[] { "Trencher" }));
            #endregion
            #region Specials
            LanguageAPI.Add(prefix + "SPECIAL_LANDMINE_NAME", "King Mine");
            LanguageAPI.Add(prefix + "SPECIAL_LANDMINE_DESCRIPTION", "Drop a landmine that deals " + isDamage("3000% damage")+".  <style=cIsDamage>Proc items instead increase damage</style>." + TanksMod.Modules.Tokens.SkillStats(StaticValues.landmine_CooldownTime, StaticValues.landmine_Explosion_Radius, "", new string[] { "Landmine" }));
            
            LanguageAPI.Add(prefix + "SPECIAL_MINDFIELD_WALL_NAME", "Mini Mines");
            LanguageAPI.Add(prefix + "SPECIAL_MINDFIELD_WALL_DESCRIPTION", "Aim and expend all miniature landmines that deal " + isDamage("750% damage") + " each.  Stock and interactable-induced items increase max mines.  " + isFuel("Burn fuel") + " to " + isUtility("gain extra stock")+"." + TanksMod.Modules.Tokens.SkillStats(StaticValues.landmine_Mini_CooldownTime, 10f, "", new string[] { "MiniMineLauncher" }));

            LanguageAPI.Add(prefix + "SPECIAL_BARREL_NAME", "Barrelling");
            // string.Format fills placeholders {0} to {5} in order from the six arguments below.
            // The SkillStats call is appended after the formatted text, with the zone radius
            // passed as a damage-styled extra line.
            LanguageAPI.Add(prefix + "SPECIAL_BARREL_DESCRIPTION", string.Format("Launch a barrel for {0} fuel that ignites on collision for {1}, and leaves a {2}.  {3} causes this ability to be temporarily {4}, which {5}.", 
                isFuel(StaticValues.barrel_Fuel_Consumption.ToString()), 
                isDamage("6500% damage"), 
                isFire("burning puddle"), 
                StuntIsGood("Landing a stunt"), 
                BadKeyword("unstable"),
                isUtility("sends your tank flailing")) + TanksMod.Modules.Tokens.SkillStats(StaticValues.barrel_CooldownTime, StaticValues.barrel_Blast_Radius, isDamage(string.Format("Zone Radius: {0}", StaticValues.barrel_Zone_Radius)), new string[] { "BarrelLauncher" }));

            LanguageAPI.Add(prefix + "SPECIAL_SELF_DESTRUCT_NAME", "Self Destruct");
            // The damage range in the text is fixed at 35m, while the stats block's blast radius
            // comes from StaticValues.sd_Range.
            LanguageAPI.Add(prefix + "SPECIAL_SELF_DESTRUCT_DESCRIPTION", $"Annihilate {ReallyBadKeyword("ALL")} in a 35m for <style=cIsDamage>100000% damage</style>.  Start with a {GoodKeyword("Dio's Best Friend")} on new run." + TanksMod.Modules.Tokens.SkillStats(0f, StaticValues.sd_Range, "", new string[] { "SelfDestructBomb" }));

            LanguageAPI.Add(prefix + "SPECIAL_MISSLE_LAUNCHER_NAME", "REIGN");
            LanguageAPI.Add(prefix + "SPECIAL_MISSLE_LAUNCHER_DESCRIPTION", "Slow down and charge to fire a barrage of missiles.  Damage increases the further it travels, up to "+isDamage("12x3000% damage.") + TanksMod.Modules.Tokens.SkillStats(StaticValues.ml_CooldownTime, StaticValues.ml_Blast_Radius, "", new string[] { "MissleLauncher" }));

            LanguageAPI.Add(prefix + "SPECIAL_EVADE_NAME", "Evade");
            LanguageAPI.Add(prefix + "SPECIAL_EVADE_DESCRIPTION", "Emit smoke, stunning nearby enemies for "+isDamage("150% damage")+" and conceal.  "+isUtility("Become immune")+" to damage for 1 second." + TanksMod.Modules.Tokens.SkillStats(StaticValues.evade_CooldownTime, StaticValues.evade_BlastRadius, "", new string[] { "SmokeGrenadeLauncher" }));
            #endregion
            #region Empties
            // Texts for the empty-slot variants, with the stat bonuses written as literals.
            LanguageAPI.Add(prefix + "EMPTY_PRIMARY_NAME", "Passive: Berserk");
            LanguageAPI.Add(prefix + "EMPTY_PRIMARY_DESCRIPTION", "Removes this skill. Increases <style=cIsDamage>base attack speed by 0.5</style> and decreases <style=cIsUtility>cooldown by 10%</style>.");
            LanguageAPI.Add(prefix + "EMPTY_UTILITY_NAME", "Passive: Engines");
            LanguageAPI.Add(prefix + "EMPTY_UTILITY_DESCRIPTION", "Removes this skill. Increases <style=cIsUtility>base speed by 1m/s</style> and <style=cIsUtility>thrust power by 10%</style>.");
            LanguageAPI.Add(prefix + "EMPTY_SPECIAL_NAME", "Passive: Armor");
            LanguageAPI.Add(prefix + "EMPTY_SPECIAL_DESCRIPTION", "Removes this skill. Increases <style=cIsUtility>base armor by 30</style>.");
            LanguageAPI.Add(prefix + "DISABLED_NAME", "Disabled");
            // Shown for a slot locked while REIGN aims.
            LanguageAPI.Add(prefix + "DISABLED_DESCRIPTION", "Can't be used while REIGN aims.");

            #endregion
            #region Achievements
            //mastery
            LanguageAPI.Add(prefix + "MASTERY_ACHIEVEMENT_NAME", "Celestial War Tank: Mastery");
            // Each achievement needs NAME, DESC and UNLOCKABLE_NAME keys. The mastery and
            // celestial cannon sets are written out inline, while two others go through
            // CreateAchievementToken with the same layout.
            LanguageAPI.Add(prefix + "MASTERY_ACHIEVEMENT_DESC", "As Celestial War Tank, beat the game or obliterate on Monsoon.");
            LanguageAPI.Add(prefix + "MASTERY_UNLOCKABLE_NAME", "Celestial War Tank: Mastery");
            //celestial cannon
            LanguageAPI.Add(prefix + "CELESTIAL_CANNON_ACHIEVEMENT_NAME", "Celestial War Tank: Celestial Cannon");
            LanguageAPI.Add(prefix + "CELESTIAL_CANNON_ACHIEVEMENT_DESC", "As Celestial War Tank, go home");
            LanguageAPI.Add(prefix + "CELESTIAL_CANNON_UNLOCKABLE_NAME", "Celestial War Tank: Celestial Cannon");
            //obliterator cannon
            CreateAchievementToken(prefix, "OBLITERATOR", "Obliterator", "deal over 1,000,000 damage in one shot.");
            //ripdozer
            LanguageAPI.Add(prefix + "RIP_DOZER_ACHIEVEMENT_NAME", "Celestial War Tank: Ripdozer");
            // The Ripdozer achievement reuses the mastery wording word for word.
            LanguageAPI.Add(prefix + "RIP_DOZER_ACHIEVEMENT_DESC", "As Celestial War Tank, beat the game or obliterate on Monsoon.");
            LanguageAPI.Add(prefix + "RIP_DOZER_UNLOCKABLE_NAME", "Celestial War Tank: Ripdozer");
            //bunker
            CreateAchievementToken(prefix, "BUNKER_BODY", "Tanky", "Obtain 10000 HP.");
            #endregion
            #region Monster
            // The monster body uses a separate prefix and gets only a name token.
            string monsterPrefix = TanksPlugin.DEVELOPER_PREFIX + "_BASICTANK_MONSTER_BODY_";

            LanguageAPI.Add(monsterPrefix + "NAME", "BasicTankMonster");
            #endregion
        }

        /// <summary>
        /// Registers the tokens of the larger xtra tank under its own prefix. It uses the same
        /// skin, hull and turret loops as AddTokens, but reads StaticXtraModels, adds feature lines
        /// driven by per-hull and per-turret flags, and uses its own skill set. Its SkillStats
        /// calls pass no weight names, so its stats blocks never show a weight.
        /// </summary>
        internal static void AddXtraTokens()
        {
            string prefix = TanksPlugin.DEVELOPER_PREFIX + "_BASICTANK_XTRA_BODY_";

            string desc = "The ultimate tank of destruction. Resist all types of foes, running and crushing them with its mighty weight and weapons!" + Environment.NewLine + Environment.NewLine;
            desc = desc + "<style=cSub>< ! > Tank is huge, and heavily slow, making you susceptible to any form of damage. Playing either extremely defensive or aggressive will help mitigate the amount of damage you will take. Know that the tank has no healing." + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > The tank’s body can be used for damage- run your enemies over or use your weight to squish them all!" + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > When tank crashes, it’s heavier and it takes a while to get back up, susceptible to more fall damage. Tank cannot do stunts." + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > Healing factors are mitigated- tank has too much health!" + Environment.NewLine + Environment.NewLine;
            desc = desc + "< ! > Press 'T' to honk.  Configurable in mod settings." + Environment.NewLine + Environment.NewLine;
            // Closes the cSub block opened by the first tip, as in AddTokens.
            desc = desc += "</style>";

            // Unlike the base body's outro, the line break here is "\r\n".
            string escape = "And to think Dedee was finally freed, " + "\r\n" + "it was yet again captured by the UES.";
            string outroFlavorText = escape ?? "";
            string outroFailureText = escape ?? "";


            LanguageAPI.Add(prefix + "NAME", "Mega War Tank");
            LanguageAPI.Add(prefix + "DESCRIPTION", desc);
            LanguageAPI.Add(prefix + "SUBTITLE", "Foreign Entity");
            // The lore paragraphs are joined with "\n\n" literals rather than Environment.NewLine.
            LanguageAPI.Add(prefix + "LORE", "Upon further research, we have found some origin to these tanks- the hands of the scavengers. Crafted by quality scrap parts and items from the UES, they had successfully created these war tanks." + "\n\n" +

                                     "However, this leads to dangerous conclusions. After obtaining one of the enemy antennas, we have alerted this behemoth sized of a tank. It’s the size of beetle guards!" + "\n\n" +

                                    "Of course after a long-fought battle, we have finally taken it down. We hope to take further research and re-alter its mind, in hopes to get better answers. It’ll be a difficult task at that, for it IS alien technology." + "\n\n" +

                                    "One humongous note to take in, is that upon its defeat, it had summoned an emergency portal. The largest, most violent portal we have ever seen. As much as it might lead us straight into answers, I don’t think it’s going to be a cakewalk in the park. An average tank is far too deadly, and I’m not sure what other inventions made by the scavengers are out there.");

            #region Xtra Tank
            //colors

            foreach (string s in System.Enum.GetNames(typeof(Components.StaticColors.BodyColors)))
            {
                // Skin name tokens come from the same BodyColors enum, but under this body's
                // prefix.
                LanguageAPI.Add(prefix + s + "_SKIN_NAME", s.Replace("_", " "));
            }
            LanguageAPI.Add(prefix + "SKINCOLOR_DESCRIPTION", "This changes the body color.  Does not affect gameplay.");

            //hull and weapons
            #region Basic Tank
            LanguageAPI.Add(prefix + "DEFAULT_SKIN_NAME", "MAIN");
            LanguageAPI.Add(prefix + "DEFAULT_DIRTY_SKIN_NAME", "DIRTY YELLOW");
            LanguageAPI.Add(prefix + "2_SKIN_NAME", "GREEN");
            LanguageAPI.Add(prefix + "2_DIRTY_SKIN_NAME", "DIRTY GREEN");
            LanguageAPI.Add(prefix + "3_SKIN_NAME", "BLUE");
            LanguageAPI.Add(prefix + "3_DIRTY_SKIN_NAME", "DIRTY BLUE");
            LanguageAPI.Add(prefix + "4_SKIN_NAME", "RED");
            LanguageAPI.Add(prefix + "4_DIRTY_SKIN_NAME", "DIRTY RED");
            LanguageAPI.Add(prefix + "MASTERY_SKIN_NAME", "MASTERY");

            // Same key scheme as the base hull loop, applied to StaticXtraModels.hulls.
            foreach (TankModel hull in StaticXtraModels.hulls)
            {
                string prefix2 = prefix.Replace("BODY_", "");
                string hullName = Helpers.ConvertStringToPrefixReadable(hull.name);
                string name = prefix2 + "BODY_" + hullName + "_NAME";
                LanguageAPI.Add(name, hull.name.Replace("_", " ") + " Hull");

                string descriptionName = prefix2 + "BODY_" + hullName + "_DESCRIPTION";
                string hullDescription = "";

                // Matches the exact hull name, including case and spaces. A hull renamed in its
                // model no longer gets its special line and falls to the default branch.
                switch (hull.name)
                {
                    case "Bigfoot":
                        hullDescription = hullDescription + "Provides more " + isUtility("air control") + ".";
                        hullDescription += "\n";
                        hullDescription += "\n";
                        break;
                    case "TANKDOZER":
                        hullDescription = hullDescription + "Plow "+isUtility("blocks")+" all "+isDamage("incoming damage")+".";
                        hullDescription += "\n";
                        hullDescription += "\n";
                        break;
                    case "Truck Kan":
                        hullDescription = hullDescription + "Ram damage is increased by " + GoodKeyword(100f.ToString("0.0")+"%");
                        hullDescription += "\n";
                        hullDescription += "\n";
                        break;
                    default:
                        break;
                }
                // Flag-driven lines come after the name-specific text and before the stats. Each
                // ends in a newline, and one blank line follows all of them.
                if (hull.tankDestroyer)
                {
                    hullDescription = hullDescription + "- Tank Destroyer Mode: " + BadKeyword("Cannot mount turret")+".";
                    hullDescription += "\n";
                }
                // Only turretless hulls reach the inner check. It chooses between the cannot-mount
                // warning and the turret-compatible note.
                if (hull.turretless)
                {
                    if (hull.hasNoTurretOrPlacementReference)
                    {
                        hullDescription = hullDescription + BadKeyword("- Cannot mount turret along with primary and secondary skills")+".";
                        hullDescription += "\n";
                    }
                    else
                    {
                        hullDescription = hullDescription + GoodKeyword("- Turret compatible")+".";
                        hullDescription += "\n";
                    }
                }
                // Hulls whose speed ignores weight get this note.
                if (hull.masslessSpeed)
                {
                    hullDescription = hullDescription + isUtility("- Speed is not affected by weight")+".";
                    hullDescription += "\n";
                }
                // The blank line that separates the feature lines from the stat block.
                hullDescription += "\n";

                hullDescription += isEnginePower("Engine Power: ") + hull.enginePower.ToString() + "\n";
                hullDescription += isSpeed("Speed: ") + hull.maxForwardSpeed.ToString() + "\n";
                hullDescription += "Traverse Speed: " + hull.maxTurnSpeed.ToString() +"\n";
                hullDescription += "\n";

                hullDescription += isHealth("Health: ") + hull.health.ToString() + "\n"; ;
                hullDescription += isArmor("Armor: ") + hull.armor.ToString() + "\n"; ;
                hullDescription += "\n";

                hullDescription += isThrustPower("Thrust Power: ") + hull.thrustPower.ToString() + "\n"; ;
                hullDescription += isFuel("Fuel Amount: ") + hull.baseMaxFuelAmount.ToString() + "\n"; ;
                // Same weight fallback as the base hulls: health plus armor when weight is zero or
                // negative.
                if (hull.weight <= 0f) hullDescription += $"Weight: {hull.health + hull.armor}" + "\n";
                else hullDescription += $"Weight: {hull.weight}" + "\n"; ;


                LanguageAPI.Add(descriptionName, hullDescription);
            }
            // Same turret loop and keys as in AddTokens, applied to StaticXtraModels.turrets, with
            // the charges note added before the perks.
            foreach (Turret turret in StaticXtraModels.turrets)
            {
                string prefix2 = prefix.Replace("BODY_", "TURRET_");
                string turretName;

                if (!string.IsNullOrEmpty(turret.name))
                {
                    turretName = turret.name;
                }
                else
                {
                    turretName = turret.gameObject.name;
                }

                string nameToken = Helpers.ConvertStringToPrefixReadable(turretName.Replace(" Turret", ""));
                string name = prefix2 + nameToken + "_NAME";
                LanguageAPI.Add(name, turretName.Replace("_", " "));

                string descriptionName = prefix2 + nameToken + "_DESCRIPTION";
                string turretDescription = "";

                // Switches on turret.name, not on the fallback name, so a turret whose name is
                // empty always takes the default branch.
                switch (turret.name)
                {
                    case "Bigfoot":
                        turretDescription = turretDescription + isDamage("200% damage")+"?  I couldn't find the code where it increases damage for this specific turret.\n- Developer";
                        turretDescription += "\n";
                        turretDescription += "\n";
                        break;
                    default:
                        break;
                }
                if (turret.hasRounds)
                {
                    // The shown decrease reduces to (1 - 1/baseRounds) × 100 whenever baseDamage
                    // is non-zero. For example, baseRounds 4 gives (1 - 0.25) × 100, printed as
                    // "Cannon damage decreases by 75%".
                    turretDescription = turretDescription + "Adds " + isDamage($"{turret.baseRounds} charges") + " to the " + isUtility("secondary") + " skill.\n" + isUtility("Replenishes all charges") + " after cooldown." + $"\nCannon damage decreases by {(1f - (BasicXtraTank.baseDamage / turret.baseRounds) / BasicXtraTank.baseDamage) * 100}%";
                    turretDescription += "\n";
                }

                // Perk lines come after any name-specific or charges text, and before the health
                // and armor stats.
                turretDescription += GetPerks(turret.gameObject);

                turretDescription += "\n";
                turretDescription += isHealth("Health: ") + turret.health.ToString() + "\n";
                turretDescription += isArmor("Armor: ") + turret.armor.ToString() + "\n";
                turretDescription += "\n";
                turretDescription += $"Rotation Speed: {turret.rotateSpeed}" + "\n";
                if (turret.maxAngle < 360f) turretDescription += $"Angle Limit: {turret.maxAngle}" + "\n";
                turretDescription += "\n";
                if (turret.weight <= 0f) turretDescription += $"Weight: {turret.health + turret.armor}" + "\n";
                else turretDescription += $"Weight: {turret.weight}" + "\n";

                // Stored under the turret's DESCRIPTION key, matching the NAME key built above.
                LanguageAPI.Add(descriptionName, turretDescription);
            }
            #endregion

            LanguageAPI.Add(prefix + "PASSIVE_NAME", "Heavy Weight");
            LanguageAPI.Add(prefix + "PASSIVE_DESCRIPTION", "The tank can " + isUtility("run enemies over")+", with " + isDamage("damage dependent on speed") + ".  Falling 20 m/s or faster causes your weight to create a " + isUtility("shockwave") + ", harming foes nearby.");
            LanguageAPI.Add(prefix + "EMPTY_PRIMARY_NAME", "None");
            // Stat bonuses for the empty slots are written as literals in the text.
            LanguageAPI.Add(prefix + "EMPTY_PRIMARY_DESCRIPTION", "Removes this skill.  Increases the following stats:\n\nAttack Speed: "+GoodKeyword("+0.5"));
            LanguageAPI.Add(prefix + "EMPTY_SECONDARY_NAME", "None");
            LanguageAPI.Add(prefix + "EMPTY_SECONDARY_DESCRIPTION", isDarkened("Currently does nothing."));
            LanguageAPI.Add(prefix + "EMPTY_UTILITY_NAME", "None");
            LanguageAPI.Add(prefix + "EMPTY_UTILITY_DESCRIPTION", "Removes this skill.  Increases the following stats:\n\nSpeed: "+GoodKeyword("+1") +" m/s" + "\nThruster Power: "+GoodKeyword("+10%"));
            LanguageAPI.Add(prefix + "EMPTY_SPECIAL_NAME", "None");
            // Both numbers go through ToString("0"), so the fuel bonus from StaticValues is shown
            // rounded to a whole number.
            LanguageAPI.Add(prefix + "EMPTY_SPECIAL_DESCRIPTION", "Removes this skill.  Increases armor by "+GoodKeyword(30f.ToString("0")) + " and increases fuel capacity by "+GoodKeyword(StaticValues.SPECIAL_Empty_FuelBonus.ToString("0")));

            LanguageAPI.Add(prefix + "PRIMARY_BOBSEMPLETURRET_NAME", "Mini Cannon");
            LanguageAPI.Add(prefix + "PRIMARY_BOBSEMPLETURRET_DESCRIPTION", "Inaccurately fire for " + isDamage("200% damage."));

            LanguageAPI.Add(prefix + "PRIMARY_EMP_NAME", "EMP");
            LanguageAPI.Add(prefix + "PRIMARY_EMP_DESCRIPTION", $"Ignite your shield, and create an emp for {isDamage("2000% damage")}, that electrocutes enemies!");

            LanguageAPI.Add(prefix + "PRIMARY_CALLIOPE_NAME", "Calliope");
            LanguageAPI.Add(prefix + "PRIMARY_CALLIOPE_DESCRIPTION", $"Hold a massive stock of up to 22 missiles! Each one dealing {isDamage("1200% damage")} in a giant radius.");

            LanguageAPI.Add(prefix + "PRIMARY_AUTOCANNONTURRET_NAME", $"Rapid Auto Cannon");
            // The reload time is passed unformatted into placeholder {1}, so it prints with its
            // default formatting.
            LanguageAPI.Add(prefix + "PRIMARY_AUTOCANNONTURRET_DESCRIPTION", string.Format("Shoot explosive shells at enemies for {0}. " + "Must reload every {1} seconds.",
                    isDamage("500% damage"),
                    StaticValues.rapidAutoCannon_ReloadTime));

            //secondary
            LanguageAPI.Add(prefix + "SECONDARY_ROGUECANNON_NAME", "Mighty Cannon");
            // Uses the two-number overload, so the block can show cooldown and radius but no
            // weight.
            LanguageAPI.Add(prefix + "SECONDARY_ROGUECANNON_DESCRIPTION", "Fire for " + isDamage("7500% damage")+ ", knocking foes." + TanksMod.Modules.Tokens.SkillStats(StaticValues.rogueCannon_ReloadTime, StaticValues.rogueCannon_BlastRadius));

            LanguageAPI.Add(prefix + "SECONDARY_ARTCANNON_NAME", "Artillery Cannon");
            // The cooldown and radius shown here are literals rather than StaticValues entries.
            LanguageAPI.Add(prefix + "SECONDARY_ARTCANNON_DESCRIPTION", isUtility("Hold to aim")+", and release to fire a powerful shell for " + isDamage("7000% damage")+ ".  Damage increases the further it travels up to "+ isDamage("14000% damage") +"." + TanksMod.Modules.Tokens.SkillStats(16f, 12.5f));

            LanguageAPI.Add(prefix + "SECONDARY_CRYOCANNON_NAME", "Cryo Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_CRYOCANNON_DESCRIPTION", "Shoot a giant snowball for " + isCryo("1500% damage")+" and freeze enemies." + TanksMod.Modules.Tokens.SkillStats(StaticValues.cryoCannon_ReloadTime, StaticValues.cryoCannon_Blast_Radius));

            LanguageAPI.Add(prefix + "SECONDARY_DOUBLEBARREL_NAME", "Duo Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_DOUBLEBARREL_DESCRIPTION", "Fire for " + isDamage(5400f.ToString("0") + "% damage") + $". Hold to fire 2 shells, which {BadKeyword("increases skill cooldown")} afterward. Firing a double {GoodKeyword("greatly decreases")} the next charge time for 2 seconds.");

            LanguageAPI.Add(prefix + "SECONDARY_BRITCANNON_NAME", "British Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_BRITCANNON_DESCRIPTION", "Fire for " + isDamage("2400% damage")+".  "+BadKeyword("Cannot proc items") + ".");

            LanguageAPI.Add(prefix + "SECONDARY_GIGACANNON_NAME", "Big Bad Cannon");
            LanguageAPI.Add(prefix + "SECONDARY_GIGACANNON_DESCRIPTION", "Fire for "+isDamage("2000% damage")+".  "+isUtility("Hold to charge") +" and deal up to "+isDamage("11000% damage")+".  Max charge auto-fires the cannon for an additional "
                +isDamage("5500% laser damage")+" with "+isUtility("additional knockback")+".");

            LanguageAPI.Add(prefix + "SECONDARY_OPPENSNUKE_NAME", "Oppenheimer's Experimental");
            LanguageAPI.Add(prefix + "SECONDARY_OPPENSNUKE_DESCRIPTION", "Let your shell destroy your shield, and annihilate for "+isCritDamage("9000% crit damage")+"!");

            //util
            LanguageAPI.Add(prefix + "UTILITY_JETS_NAME", "Jets");
            LanguageAPI.Add(prefix + "UTILITY_JETS_DESCRIPTION", $"Ignite and conume {isFuel("70 fuel")} per second, allowing the tank to gain more and more speed over time.");

            LanguageAPI.Add(prefix + "UTILITY_POWERCYCLE_NAME", "Power Cycle");
            // The three mode texts also appear as separate PC_ tokens further down. Editing one
            // copy does not update the other.
            LanguageAPI.Add(prefix + "UTILITY_POWERCYCLE_DESCRIPTION", "Activate to swap between 3 modes- Evade, Offense, or Defense: " +
                $"\n\n{isUtility("Evade")}: Reduce attack speed by 50% and increase cooldown by 50% for a extra 50% speed, 10% thrust power, and 50% engine power!" +
                $"\n\n{GoodKeyword("Defense")}: Sacrifice 70% speed and 100% thrust power for 500 armor." +
                "\n\n"+isDamage("Offense")+": All weapons deal double damage. Decrease cooldowns by 33% and increase attack speed by 33%, but lose ALL armor and healing. Activating this mode shocks your tank for 2 seconds.");

            LanguageAPI.Add(prefix + "UTILITY_OVERCLOCK_NAME", "Overclock");
            LanguageAPI.Add(prefix + "UTILITY_OVERCLOCK_DESCRIPTION", "Let your velocity destroy your shield, and violently erupt your thrusters for "+isDamage("6000% damage")+" sending yourself in the air, "+isUtility("preventing fall damage") + "!");

            //special
            LanguageAPI.Add(prefix + "SPECIAL_SHEILDS_NAME", "Shields");
            LanguageAPI.Add(prefix + "SPECIAL_SHEILDS_DESCRIPTION", $"Activate to become {isUtility("immune to outside damage")} for 4 seconds.  Can be sacrificed for a one-time {isPowerAbility("Power Ability")}.");

            LanguageAPI.Add(prefix + "SPECIAL_BLAST_NAME", "Blasticular");
            LanguageAPI.Add(prefix + "SPECIAL_BLAST_DESCRIPTION", "Fire 4 cannons, each dealing "+isDamage("1500% damage")+" in a huge radius. Weapons "+BadKeyword("overheat")+" instead of reloading." + TanksMod.Modules.Tokens.SkillStats(0f, 12.5f));
            #region Powercycle
            // Mode names built from the same highlight helpers as the Power Cycle description.
            LanguageAPI.Add(prefix + "PC_MOBILITY_NAME", "Power Mode: "+isUtility("Evade"));
            LanguageAPI.Add(prefix + "PC_MOBILITY_DESCRIPTION", "Reduce attack speed by 50% and increase cooldown by 50% for a extra 50% speed, 10% thrust power, and 50% engine power.");
            LanguageAPI.Add(prefix + "PC_DEFENSE_NAME", "Power Mode: "+GoodKeyword("Defense"));
            LanguageAPI.Add(prefix + "PC_DEFENSE_DESCRIPTION", "Sacrifice 70% speed and 100% thrust power for 500 armor.");
            LanguageAPI.Add(prefix + "PC_OFFENSE_NAME", "Power Mode: "+isDamage("Offense"));
            LanguageAPI.Add(prefix + "PC_OFFENSE_DESCRIPTION", "All weapons deal double damage. Decrease cooldowns by 33% and increase attack speed by 33%, but lose ALL armor and healing. Activating this mode shocks your tank for 2 seconds.");
            #endregion

            // As in AddTokens, both outro tokens hold the same escape text.
            LanguageAPI.Add(prefix + "OUTRO_FLAVOR", outroFlavorText);
            LanguageAPI.Add(prefix + "OUTRO_FAILURE", outroFailureText);

            LanguageAPI.Add(prefix + "SECONDARY_TURRETLESS_NAME", "Turretless");
            // Describes the turretless secondary choice, which removes the turret.
            LanguageAPI.Add(prefix + "SECONDARY_TURRETLESS_DESCRIPTION", "Removes the turret.  "+isDamage("Increases all damage by 30%"));
            #endregion
        }
        /// <summary>
        /// Registers the nemesis body's tokens under BasicNemesisTank.BASICTANK_PREFIX. It adds
        /// skin names, one hull name and one turret name per StaticNemesisModels hull, and a few
        /// skill names.
        /// </summary>
        internal static void AddNemesisTokens()
        {
            string prefix = BasicNemesisTank.BASICTANK_PREFIX;

            LanguageAPI.Add(prefix + "NAME", "Nemesis Tank");
            LanguageAPI.Add(prefix + "DESCRIPTION", "A tank that fires freezing lasers.");
            LanguageAPI.Add(prefix + "SUBTITLE", "Foreign Entity");
            LanguageAPI.Add(prefix + "OUTRO_FLAVOR", "And so it left.");
            LanguageAPI.Add(prefix + "OUTRO_FAILURE", "And so it vanished.");

            foreach (string s in System.Enum.GetNames(typeof(Components.StaticColors.BodyColors)))
            {
                LanguageAPI.Add(prefix + s + "_SKIN_NAME", s.Replace("_", " "));
            }
            foreach (TankModel hull in StaticNemesisModels.hulls)
            {
                string hullName = Helpers.ConvertStringToPrefixReadable(hull.name);
                // Both keys are derived from the hull's converted name, "BODY_" being replaced
                // with NEMESIS_BODY_ or NEMESIS_TURRET_. Each hull's turret is therefore keyed by
                // its hull, and its shown name comes from hull.mainTurret.
                LanguageAPI.Add(prefix.Replace("BODY_", "NEMESIS_BODY_") + hullName + "_NAME", hull.name.Replace("_", " ") + " Hull");
                LanguageAPI.Add(prefix.Replace("BODY_", "NEMESIS_TURRET_") + hullName + "_NAME", hull.mainTurret.name.Replace("_", " "));
            }

            LanguageAPI.Add(prefix + "PASSIVE_NAME", "Engine Systems");
            // These skill keys are string literals rather than prefix-based, so they do not follow
            // a change to BASICTANK_PREFIX.
            LanguageAPI.Add("BASIC_NEMESIS_TANK_BODY_PRIMARY_LASERGUN_NAME", "Blaster");
            LanguageAPI.Add("BASIC_NEMESIS_TANK_BODY_PRIMARY_LASERGUN_DESCRIPTION", "Fire two lasers for 2x75% damage that freeze for 2 seconds.");
            LanguageAPI.Add("BASIC_NEMESIS_TANK_BODY_SECONDARY_LASERCANNON_NAME", "Laser Cannon");
            LanguageAPI.Add("BASIC_NEMESIS_TANK_BODY_UTILITY_HAZARDJUMP_NAME", "Haphazardly");
            LanguageAPI.Add("BASIC_NEMESIS_TANK_BODY_SPECIAL_BAITANDSWITCH_NAME", "Migitator");
        }

        /// <summary>
        /// The car body gets only name, description, subtitle and the two outro tokens, under
        /// BasicCar.BASICCAR_PREFIX.
        /// </summary>
        internal static void AddCarTokens()
        {
            string prefix = BasicCar.BASICCAR_PREFIX;

            LanguageAPI.Add(prefix + "NAME", "Scout Car");
            LanguageAPI.Add(prefix + "DESCRIPTION", "A car that drives and steers on its wheels.");
            LanguageAPI.Add(prefix + "SUBTITLE", "Foreign Entity");
            LanguageAPI.Add(prefix + "OUTRO_FLAVOR", "And so it left.");
            LanguageAPI.Add(prefix + "OUTRO_FAILURE", "And so it vanished.");
        }
        /// <summary>
        /// Builds one text line per Perk component on the object and its children, then one per
        /// MoneyGeneratePerk. Each line ends in a newline, and the result is empty when there are
        /// none. GetComponentsInChildren without an argument skips inactive children, so perks on
        /// disabled objects are not listed.
        /// </summary>
        private static string GetPerks(GameObject objectContainingPerks)
        {
            string perkString = "";
            foreach (Perk perk in objectContainingPerks.GetComponentsInChildren<Perk>())
            {
                // Skips entries that compare equal to null, such as components whose objects have
                // been destroyed.
                if (perk == null) { continue; }
                // Maps each stat to a label. Cooldown multipliers pass reverse = true, so their
                // increases show as bad and decreases as good.
                switch (perk.statToModify)
                {
                    case Perk.ModStat.HealthMulti:
                        perkString += GetPerkBonusAsString(perk, "Health");
                        break;
                    case Perk.ModStat.ShieldMulti:
                        perkString += GetPerkBonusAsString(perk, "Shield");
                        break;
                    case Perk.ModStat.HealthRegenMulti:
                        perkString += GetPerkBonusAsString(perk, "Health regeneration");
                        break;
                    case Perk.ModStat.MovementSpeedMulti:
                        perkString += GetPerkBonusAsString(perk, "Movement speed");
                        break;
                    case Perk.ModStat.JumpPowerMulti:
                        perkString += GetPerkBonusAsString(perk, "Jump power");
                        break;
                    case Perk.ModStat.DamageMulti:
                        perkString += GetPerkBonusAsString(perk, "Damage");
                        break;
                    case Perk.ModStat.AttackSpeedMulti:
                        perkString += GetPerkBonusAsString(perk, "Attack speed");
                        break;
                    case Perk.ModStat.CritChance:
                        perkString += GetPerkBonusAsString(perk, "Crit chance");
                        break;
                    case Perk.ModStat.Armor:
                        perkString += GetPerkBonusAsString(perk, "Armor");
                        break;
                    case Perk.ModStat.CooldownReduction:
                        perkString += GetPerkBonusAsString(perk, "Cooldown reduced");
                        break;
                    case Perk.ModStat.CooldownMulti:
                        perkString += GetPerkBonusAsString(perk, "Total cooldown", true);
                        break;
                    case Perk.ModStat.CooldownPrimaryMulti:
                        perkString += GetPerkBonusAsString(perk, "Primary cooldown", true);
                        break;
                    case Perk.ModStat.CooldownSecondaryMulti:
                        perkString += GetPerkBonusAsString(perk, "Secondary cooldown", true);
                        break;
                    case Perk.ModStat.CooldownUtilityMulti:
                        perkString += GetPerkBonusAsString(perk, "Utility cooldown", true);
                        break;
                    case Perk.ModStat.CooldownSpecialMulti:
                        perkString += GetPerkBonusAsString(perk, "Special cooldown", true);
                        break;
                    // A stat with no case adds no text, but the newline below still runs, leaving
                    // a blank line.
                    default:
                        break;
                }
                // Added after every Perk, whether or not its stat produced text.
                perkString += "\n";
            }
            foreach (MoneyGeneratePerk perk in objectContainingPerks.GetComponentsInChildren<MoneyGeneratePerk>())
            {
                if (perk == null) { continue; }
                // For example, moneyPerEndTime 5, generateTimer 10 and moneyIncreasePerLevel 1
                // give "+5 coins every 10 seconds (+1 per level)", with each part in its helper's
                // color.
                perkString = perkString + isGold($"+{perk.moneyPerEndTime} coins") + " every " + isUtility($"{perk.generateTimer}") + " seconds " + isDarkened($"(+{perk.moneyIncreasePerLevel} per level)");
                perkString += "\n";
            }
            return perkString;
        }
        /// <summary>
        /// The default, non-reversed form, used for stats where a higher value is better.
        /// </summary>
        private static string GetPerkBonusAsString(Perk perk, string statName)
        {
            return GetPerkBonusAsString(perk, statName, false);
        }
        /// <summary>
        /// The format depends on whether the enum name of statToModify contains "Multi". If it
        /// does, the number gets a '%' sign; CritChance, Armor and CooldownReduction do not. The
        /// sign is written by hand around Mathf.Abs, and the color comes from the sign, flipped
        /// when reverse is set. For example, HealthMulti with bonus 25 gives GoodKeyword("+25%
        /// Health"), while CooldownMulti with bonus -10 gives GoodKeyword("-10% Total cooldown").
        /// </summary>
        private static string GetPerkBonusAsString(Perk perk, string statName, bool reverse)
        {
            string bonusString = "";
            if (perk.statToModify.ToString().Contains("Multi"))
            {
                // A bonus of exactly zero matches neither sign check, so bonusString stays empty.
                if (perk.bonus > 0)
                {
                    if (reverse)
                    {
                        bonusString = BadKeyword($"+{Mathf.Abs(perk.bonus)}% {statName}");
                    }
                    else
                    {
                        bonusString = GoodKeyword($"+{Mathf.Abs(perk.bonus)}% {statName}");
                    }
                }
                if (perk.bonus < 0)
                {
                    if (reverse)
                    {
                        bonusString = GoodKeyword($"-{Mathf.Abs(perk.bonus)}% {statName}");
                    }
                    else
                    {
                        bonusString = BadKeyword($"-{Mathf.Abs(perk.bonus)}% {statName}");
                    }
                }
            }
            else
            {
                // Flat stats use the same sign and reverse logic, but with no percent sign. For
                // example, Armor with bonus 20 gives GoodKeyword("+20 Armor").
                if (perk.bonus > 0)
                {
                    if (reverse)
                    {
                        bonusString = BadKeyword($"+{Mathf.Abs(perk.bonus)} {statName}");
                    }
                    else
                    {
                        bonusString = GoodKeyword($"+{Mathf.Abs(perk.bonus)} {statName}");
                    }
                }
                if (perk.bonus < 0)
                {
                    if (reverse)
                    {
                        bonusString = GoodKeyword($"-{Mathf.Abs(perk.bonus)} {statName}");
                    }
                    else
                    {
                        bonusString = BadKeyword($"-{Mathf.Abs(perk.bonus)} {statName}");
                    }
                }
            }
            // The leading space is always added, so a zero bonus returns a single space.
            return " " + bonusString;
        }
        /// <summary>
        /// Writes the three keys one achievement needs from a shared key part and name. The shown
        /// text always starts with the Celestial War Tank wording.
        /// </summary>
        private static void CreateAchievementToken(string prefix, string nameToken, string name, string desc)
        {
            LanguageAPI.Add(prefix + nameToken + "_ACHIEVEMENT_NAME", "Celestial War Tank: " + name);
            LanguageAPI.Add(prefix + nameToken + "_ACHIEVEMENT_DESC", "As Celestial War Tank, " + desc);
            LanguageAPI.Add(prefix + nameToken + "_UNLOCKABLE_NAME", "Celestial War Tank: " + name);
        }
        /// <summary>
        /// Unlike the array overload, this one adds its own "\n- Weight: " label.
        /// </summary>
        private static string AddWeightToSkill(string name)
        {
            string skillTokenToAdd = "";
            if (Config.showExtraSkillInfo.Value)
            {
                skillTokenToAdd = "\n- Weight: " + GetWeightOfObject(name);
            }
            return skillTokenToAdd;
        }

        /// <summary>
        /// Sums the two parts before turning the total into text, so it shows one combined weight.
        /// </summary>
        private static string AddWeightToSkill(string name, string name2)
        {
            string skillTokenToAdd = "";
            if (Config.showExtraSkillInfo.Value)
            {
                skillTokenToAdd = "\n- Weight: " + (GetWeightOfObject(name) + GetWeightOfObject(name2));
            }
            return skillTokenToAdd;
        }

        /// <summary>
        /// Returns only the summed number as text, with no label. SkillStats adds the label before
        /// it, and the result is empty when the flag is off.
        /// </summary>
        private static string AddWeightToSkill(string[] names)
        {
            string skillTokenToAdd = "";
            if (Config.showExtraSkillInfo.Value)
            {
                float weight = 0f;
                // Names that match nothing add 0, so an array of unknown names yields "0".
                foreach (string name in names)
                {
                    weight += GetWeightOfObject(name);
                }
                skillTokenToAdd = "" + weight;
            }
            return skillTokenToAdd;
        }
        /// <summary>
        /// Looks up a part's weight by exact GameObject name inside the loaded tank model. It
        /// returns 0 when no matching object carries an ExtraWeight or Turret component.
        /// </summary>
        private static float GetWeightOfObject(string name)
        {
            float foundWeight = 0f;
            // Assets.tankModel must already be loaded when tokens are built, because its transform
            // is read right away.
            Transform objects = Assets.tankModel.transform;
            // Passing true includes inactive children, so parts that are disabled in the model are
            // still found. The search also covers the root object itself.
            foreach (Transform item in objects.GetComponentsInChildren<Transform>(true))
            {
                // The name must match exactly, including case.
                if (item.gameObject.name != name) { continue; }
                // A matching object without either component is skipped, and the search goes on to
                // later objects with the same name.
                if (item.GetComponent<ExtraWeight>() == null && item.GetComponent<Turret>() == null) continue;
                // On an object that has both, ExtraWeight wins over Turret. The first qualifying
                // match ends the search.
                if (item.GetComponent<ExtraWeight>())
                {
                    ExtraWeight wsettings = item.GetComponent<ExtraWeight>();
                    foundWeight = wsettings.weight;
                    break;
                }
                else if (item.GetComponent<Turret>())
                {
                    Turret wsettings = item.GetComponent<Turret>();
                    foundWeight = wsettings.weight;
                    break;
                }
            }
            // Returns the first found weight, or 0 when the loop ends without a match.
            return foundWeight;
        }
    }
}
