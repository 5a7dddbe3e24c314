/*
 * Binds the mod's settings to a BepInEx config file and keeps the entries in static fields for
 * other code to read. ReadConfig binds survivor toggles, gameplay options, key bindings,
 * performance switches and a debug switch, each under a numbered section. When the Risk of Options
 * plugin is loaded, the same entries are also registered with its in-game menu. Two small helpers
 * turn a shortcut entry into a pressed-this-frame check or a held check.
 */
using BepInEx.Configuration;
using RiskOfOptions;
using RiskOfOptions.Options;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace TanksMod.Modules
{
    public static class Config
    {
        /// <summary>
        /// Must be assigned before ReadConfig runs, because every Bind goes through it.
        /// </summary>
        public static ConfigFile myConfig;

        public static ConfigEntry<bool> enableXtraTank;
        public static ConfigEntry<bool> enableNemesisTank;
        public static ConfigEntry<bool> enableScoutCar;
        public static ConfigEntry<bool> enableDebugging;
        public static ConfigEntry<bool> showExtraSkillInfo;
        public static ConfigEntry<bool> enableHardcore;
        public static ConfigEntry<bool> showGauges;
        public static ConfigEntry<bool> disableGroundVFX;
        public static ConfigEntry<bool> disableRaycastForTracks;
        public static ConfigEntry<bool> disableRaycastForWheels;

        public static ConfigEntry<KeyboardShortcut> hornKey;
        public static ConfigEntry<KeyboardShortcut> emoteKey;
        public static ConfigEntry<KeyboardShortcut> hoverMode_DescendKey;

        public static void ReadConfig()
        {
            // Bind returns the stored value when the file already has this section and key, and
            // otherwise writes the default given here. Renaming a section or key therefore drops a
            // player's saved choice.
            enableXtraTank = myConfig.Bind<bool>("01 - Survivors", "Enable Mega War Tank", true, "Adds the Mega War Tank survivor. Requires a restart.");
            enableNemesisTank = myConfig.Bind<bool>("01 - Survivors", "Enable Nemesis Tank", false, "Adds the Nemesis Tank survivor (work in progress). Requires a restart.");
            enableScoutCar = myConfig.Bind<bool>("01 - Survivors", "Enable Scout Car", false, "Adds the Scout Car survivor (work in progress). Requires a restart.");

            showExtraSkillInfo = myConfig.Bind<bool>("02 - Gameplay", "Show Extra Skill Info", false, "Adds the skill stats to the skill descriptions. Requires a restart.");
            enableHardcore = myConfig.Bind<bool>("02 - Gameplay", "Hardcore Aiming", false, "Weapons fire where the turret and gun point instead of where you aim.");
            showGauges = myConfig.Bind<bool>("02 - Gameplay", "Show Gauges", true, "Shows the tank's gauges on the HUD.");

            hornKey = myConfig.Bind<KeyboardShortcut>("03 - Keys", "Horn Key", new KeyboardShortcut(KeyCode.T), "Key to honk the horn.");
            emoteKey = myConfig.Bind<KeyboardShortcut>("03 - Keys", "Emote Key", new KeyboardShortcut(KeyCode.Alpha1), "Key to start and stop dancing.");
            hoverMode_DescendKey = myConfig.Bind<KeyboardShortcut>("03 - Keys", "Hover Descend Key", new KeyboardShortcut(KeyCode.LeftControl), "Key to hold to descend with the hover thrusters.");

            disableGroundVFX = myConfig.Bind<bool>("04 - Performance", "Disable Ground VFX", false, "Disables the dust and debris the tracks throw up.");
            disableRaycastForTracks = myConfig.Bind<bool>("04 - Performance", "Disable Raycast For Tracks", false, "Tracks no longer follow the ground.");
            disableRaycastForWheels = myConfig.Bind<bool>("04 - Performance", "Disable Raycast For Wheels", false, "Wheels no longer follow the ground.");

            enableDebugging = myConfig.Bind<bool>("05 - Debug", "Enable Debugging", false, "Writes the mod's log messages to the console.");

            // This check means AddRiskOfOptions, and every Risk of Options type it names, runs
            // only when that plugin is present.
            if (BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey("com.rune580.riskofoptions")) AddRiskOfOptions();
        }

        /// <summary>
        /// NoInlining keeps this body out of ReadConfig, so the Risk of Options types are resolved
        /// only when this method is actually called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private static void AddRiskOfOptions()
        {
            ModSettingsManager.SetModDescription("Settings for the Celestial War Tank and its friends.");
            // The true argument marks these four as needing a restart in the options menu,
            // matching their descriptions.
            foreach (ConfigEntry<bool> entry in new[] { enableXtraTank, enableNemesisTank, enableScoutCar, showExtraSkillInfo })
                ModSettingsManager.AddOption(new CheckBoxOption(entry, true));
            foreach (ConfigEntry<bool> entry in new[] { enableHardcore, showGauges, disableGroundVFX, disableRaycastForTracks, disableRaycastForWheels, enableDebugging })
                ModSettingsManager.AddOption(new CheckBoxOption(entry));
            foreach (ConfigEntry<KeyboardShortcut> entry in new[] { hornKey, emoteKey, hoverMode_DescendKey })
                ModSettingsManager.AddOption(new KeyBindOption(entry));
        }

        // Pressed this frame, with its modifiers held.
        public static bool GetKeyInput(ConfigEntry<KeyboardShortcut> entry)
        {
            // Suits one-shot actions such as honking or toggling the emote; holding the key does
            // not repeat it.
            return entry.Value.IsDown();
        }

        // Held, with its modifiers held.
        public static bool GetKeyHoldInput(ConfigEntry<KeyboardShortcut> entry)
        {
            // Stays true on every frame the keys stay down, which suits hold actions such as
            // descending while hovering.
            return entry.Value.IsPressed();
        }
    }
}
