// Stand-in for the Risk of Options mod: its plug-in, the settings manager keeping the options handed to it, and the option and option-config types.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using RiskOfOptions.OptionConfigs;
using RiskOfOptions.Options;

namespace RiskOfOptions
{
    [BepInPlugin("com.rune580.riskofoptions", "RiskOfOptions", "2.8.2")]
    public class RiskOfOptionsPlugin : BaseUnityPlugin { }

    public static class ModSettingsManager
    {
        /// <summary>
        /// This stub only lists the options here; Risk of Options also builds an entry in the
        /// game's settings menu for each one.
        /// </summary>
        public static readonly List<BaseOption> Options = new List<BaseOption>();
        public static readonly Dictionary<string, string> ModDescriptions = new Dictionary<string, string>();

        private static (string guid, string name) Caller(Assembly assembly)
        {
            var info = BepInEx.Bootstrap.Chainloader.PluginInfos.Values.FirstOrDefault(p => p.Instance != null && p.Instance.GetType().Assembly == assembly);
            return (info?.Metadata.GUID ?? assembly.GetName().Name, info?.Metadata.Name ?? assembly.GetName().Name);
        }

        public static void AddOption(BaseOption option) { var (g, n) = Caller(Assembly.GetCallingAssembly()); AddOption(option, g, n); }
        public static void AddOption(BaseOption option, string modGuid, string modName) { option.ModGuid = modGuid; option.ModName = modName; Options.Add(option); }
        public static void SetModDescription(string description) { var (g, n) = Caller(Assembly.GetCallingAssembly()); SetModDescription(description, g, n); }
        public static void SetModDescription(string description, string modGuid, string modName) => ModDescriptions[modGuid] = description;
    }
}

namespace RiskOfOptions.OptionConfigs
{
    public class BaseOptionConfig
    {
        public string name = "", description = "", category = "";
        public bool restartRequired;
    }
    public class CheckBoxConfig : BaseOptionConfig { }
    public class KeyBindConfig : BaseOptionConfig { }
}

namespace RiskOfOptions.Options
{
    public abstract class BaseOption
    {
        public string ModGuid { get; internal set; }
        public string ModName { get; internal set; }
        public abstract ConfigEntryBase ConfigEntry { get; }
        public abstract BaseOptionConfig Config { get; }
        public string Category => string.IsNullOrEmpty(Config.category) ? ConfigEntry.Definition.Section : Config.category;
        public string Name => string.IsNullOrEmpty(Config.name) ? ConfigEntry.Definition.Key : Config.name;
    }

    public abstract class ConfigOption<T, TConfig> : BaseOption where TConfig : BaseOptionConfig, new()
    {
        public ConfigEntry<T> Entry { get; }
        public TConfig OptionConfig { get; }
        protected ConfigOption(ConfigEntry<T> entry, TConfig config) { Entry = entry; OptionConfig = config ?? new TConfig(); }
        public override ConfigEntryBase ConfigEntry => Entry;
        public override BaseOptionConfig Config => OptionConfig;
    }

    public class CheckBoxOption : ConfigOption<bool, CheckBoxConfig>
    {
        public CheckBoxOption(ConfigEntry<bool> configEntry) : this(configEntry, (CheckBoxConfig)null) { }
        public CheckBoxOption(ConfigEntry<bool> configEntry, bool restartRequired) : this(configEntry, new CheckBoxConfig { restartRequired = restartRequired }) { }
        public CheckBoxOption(ConfigEntry<bool> configEntry, CheckBoxConfig config) : base(configEntry, config) { }
    }

    public class KeyBindOption : ConfigOption<KeyboardShortcut, KeyBindConfig>
    {
        public KeyBindOption(ConfigEntry<KeyboardShortcut> configEntry) : this(configEntry, (KeyBindConfig)null) { }
        public KeyBindOption(ConfigEntry<KeyboardShortcut> configEntry, KeyBindConfig config) : base(configEntry, config) { }
    }
}
