// Stand-in for BepInEx's plug-in base: BaseUnityPlugin, the plug-in attributes, PluginInfo, Paths and the Chainloader's plug-in list.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public Version Version { get; }
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; this.Name = Name; this.Version = new Version(Version); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        [Flags] public enum DependencyFlags { HardDependency = 1, SoftDependency = 2 }
        public string DependencyGUID { get; }
        public DependencyFlags Flags { get; }
        public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency) { this.DependencyGUID = DependencyGUID; this.Flags = Flags; }
    }

    public class PluginInfo
    {
        public BepInPlugin Metadata { get; set; }
        public BaseUnityPlugin Instance { get; set; }
        public IEnumerable<BepInDependency> Dependencies { get; set; } = Array.Empty<BepInDependency>();
        public string Location { get; set; }
        public override string ToString() => $"{Metadata?.Name} {Metadata?.Version}";
    }

    // Folders BepInEx uses; the host sets them.
    public static class Paths
    {
        public static string ConfigPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
        public static string PluginPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "plugins");
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public PluginInfo Info { get; }
        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            // Without a BepInPlugin attribute this stub makes metadata from the type's names and
            // version 1.0.0; BepInEx throws InvalidOperationException instead.
            var meta = (BepInPlugin)GetType().GetCustomAttributes(typeof(BepInPlugin), true).FirstOrDefault()
                ?? new BepInPlugin(GetType().FullName, GetType().Name, "1.0.0");
            if (!Bootstrap.Chainloader.PluginInfos.TryGetValue(meta.GUID, out var info) || (info.Instance != null && info.Instance != this))
            {
                info = new PluginInfo { Metadata = meta, Location = GetType().Assembly.Location,
                    Dependencies = GetType().GetCustomAttributes(typeof(BepInDependency), true).Cast<BepInDependency>().ToArray() };
                Bootstrap.Chainloader.PluginInfos[meta.GUID] = info;
            }
            info.Instance = this;
            Info = info;
            Logger = BepInEx.Logging.Logger.CreateLogSource(meta.Name);
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, meta.GUID + ".cfg"), false, meta);
        }
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        // The plug-ins the host has loaded, by GUID; adding a plug-in component registers it here.
        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();
    }
}
