// Jobs 1-3: the plug-in's start, its config and its tokens.
using System.IO;
using System.Linq;
using BepInEx;
using R2API.Networking;
using RoR2;
using RoR2.ContentManagement;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    /// <summary>
    /// Checks what the plug-in leaves in the game once it has started: survivor, expansion, skill
    /// and entity state entries, its registered network messages, a handler on the player prefab,
    /// the config file it wrote, and the strings its language tokens give. Each test only reads
    /// this state, except for stepping three frames before the player prefab is inspected.
    /// </summary>
    public class StartTests : GameTest
    {
        public StartTests(GameFixture f) : base(f) { }

        [Fact]
        public void PluginStartRegistersContentAndPutsCheeseHandlerOnPlayerOnce()
        {
            var bodies = SurvivorCatalog.orderedSurvivorDefs.Select(s => s.bodyPrefab.name).ToList();
            Assert.Contains("BasicTankBody", bodies);
            Assert.Contains("BasicXtraTankBody", bodies);
            Assert.Contains(ExpansionCatalog.expansionDefs, e => Language.GetString(e.nameToken) == "Celestial Tanks");
            // Exactly 15 message types; one more or one fewer fails.
            Assert.Equal(15, NetworkingAPI.RegisteredMessageTypes.Count());
            // The names of entity state types gathered from every loaded content pack, flattened
            // into one list.
            var pack = ContentManager.allLoadedContentPacks.Select(p => p.entityStateTypes.Select(t => t.Name)).SelectMany(n => n).ToList();
            Assert.Contains("Normal", pack); Assert.Contains("Flight", pack); Assert.Contains("ShootShotgun", pack);
            Assert.Contains(SkillCatalog.allSkillDefs, s => s.skillNameToken == "PELMETIX_BASICTANK_BODY_SECONDARY_CANNON_NAME");
            // Three frames pass before the player prefab's components are read.
            game.Step(3);
            var player = Object.FindObjectOfType<RoR2.Networking.NetworkManagerConfiguration>().PlayerPrefab;
            // Assert.Single fails if the handler was added more than once as well as if it is
            // missing.
            Assert.Single(player.GetComponents<MonoBehaviour>(), c => c.GetType().Name == "CheesePlayerHandler");
        }

        [Fact]
        public void ConfigIsBoundInFileAndReadBack()
        {
            var cfg = File.ReadAllText(Path.Combine(Paths.ConfigPath, "com.pelmetix.TanksMod.cfg"));
            // Each key must appear followed by " = ", as an entry written into the file.
            foreach (var key in new[] { "Enable Mega War Tank", "Enable Nemesis Tank", "Enable Scout Car", "Enable Debugging", "Show Extra Skill Info", "Hardcore Aiming", "Show Gauges",
                "Disable Ground VFX", "Disable Raycast For Tracks", "Disable Raycast For Wheels", "Horn Key", "Emote Key", "Hover Descend Key" })
                Assert.Contains(key + " = ", cfg);
            // The horn key is read back through the bound entry, and H is expected.
            Assert.Equal(KeyCode.H, Modules.Config.hornKey.Value.MainKey);
        }

        [Fact]
        public void TokensGiveNamesSkillStatsHullSheetsAchievementsAndExpansion()
        {
            Assert.Equal("Celestial War Tank", Language.GetString("PELMETIX_BASICTANK_BODY_NAME"));
            Assert.Equal("Mega War Tank", Language.GetString("PELMETIX_BASICTANK_XTRA_BODY_NAME"));
            var cannon = Language.GetString("PELMETIX_BASICTANK_BODY_SECONDARY_CANNON_DESCRIPTION");
            // The description must carry its stats block, with these cooldown, radius and weight
            // values.
            Assert.Contains("Skill Stats:", cannon); Assert.Contains("Cooldown: 7s", cannon); Assert.Contains("Blast Radius: 10m", cannon);
            Assert.Contains("Weight: 10", cannon);
            Assert.Contains("LeftControl", Language.GetString("PELMETIX_BASICTANK_BODY_HOVER_PASSIVE_DESCRIPTION"));
            // At least one skill's description must mention engine power; skills without a
            // description token are skipped.
            Assert.Contains(SkillCatalog.allSkillDefs, s => s.skillDescriptionToken != null && Language.GetString(s.skillDescriptionToken).Contains("Engine Power: "));
            Assert.Equal("As Celestial War Tank, Obtain 10000 HP.", Language.GetString("PELMETIX_BASICTANK_BODY_BUNKER_BODY_ACHIEVEMENT_DESC"));
            Assert.Equal("Adds content from the mod 'Celestial War Tank' to the game.", Language.GetString("PELMETIX_TANK_EXPANSION_DESCRIPTION"));
            var survivors = SurvivorCatalog.orderedSurvivorDefs.Select(s => Language.GetString(s.displayNameToken)).ToList();
            Assert.Contains("Nemesis Tank", survivors); Assert.Contains("Scout Car", survivors);
            Assert.Contains(SkillCatalog.allSkillDefs, s => s.skillName == "Blaster" && Language.GetString(s.skillNameToken) == "Blaster");
        }
    }
}
