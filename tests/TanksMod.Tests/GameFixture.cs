// Loads the plug-in once per test run, as the start does, and gives each test a fresh loadout, survivor and targets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RoR2;
using RoR2.Projectile;
using TanksMod.Example;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    public class GameFixture
    {
        /// <summary>
        /// A fresh folder per test run keeps config files from other runs out. The scepter test
        /// puts its own config in a subfolder of it.
        /// </summary>
        public static readonly string ConfigDir = Path.Combine(Path.GetTempPath(), "TanksModTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each entry is section/key=value.
        /// </summary>
        public static readonly string[] Settings =
        {
            "01 - Survivors/Enable Nemesis Tank=true", "01 - Survivors/Enable Scout Car=true",
            "02 - Gameplay/Show Extra Skill Info=true", "03 - Keys/Horn Key=H",
        };
        /// <summary>
        /// Built once and shared through the game collection. xUnit runs the tests of one
        /// collection one after another, so they never step the same game at once.
        /// </summary>
        public Game Game { get; } = Game.LoadPlugin(ConfigDir, Settings);
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    [Collection("game")]
    public abstract class GameTest : IDisposable
    {
        protected readonly Game game;
        readonly List<GameObject> made = new List<GameObject>();

        readonly List<string> thrown = new List<string>();

        // A throw that the host caught and logged while the test ran fails the test.
        protected GameTest(GameFixture fixture)
        {
            game = fixture.Game;
            // A fresh loadout per test keeps one test's choices out of the next.
            LocalUserManager.GetFirstLocalUser().userProfile.loadout = new Loadout();
            Application.logMessageReceived += OnLog;
        }

        void OnLog(string condition, string trace, LogType type) { if (type == LogType.Exception) thrown.Add(condition + "\n" + trace); }

        protected CharacterBody Spawn(string body, params string[] choices) => Made(game.Spawn(body, choices));

        // A survivor the game spawned: it and its master go after the test; one frame is stepped.
        protected CharacterBody Made(CharacterBody b)
        {
            // game.Master is the master of the latest spawn, so Made must run right after the body
            // was spawned.
            made.Add(b.gameObject); made.Add(game.Master.gameObject);
            game.Step(1);
            return b;
        }

        // The example's target, the given distance in front of the survivor.
        protected HealthComponent Target(float distance, float health = 10000f)
        {
            var target = game.SpawnTarget(distance, health);
            made.Add(target.gameObject);
            return target;
        }

        protected EntityStateMachine Machine(string name) => EntityStateMachine.FindByCustomName(game.Body.gameObject, name);

        protected string TankState => Machine("Tank").state.GetType().Name;

        // Steps up to the frames given, holding the inputs, until the Tank machine reaches the state; returns the states seen.
        protected List<string> StepUntil(string state, int frames, params string[] held)
        {
            var seen = new List<string> { TankState };
            // A state is added only when it differs from the last one seen, so repeats over frames
            // are recorded once.
            for (int i = 0; i < frames && TankState != state; i++) { game.Step(1, held); if (seen[^1] != TankState) seen.Add(TankState); }
            return seen;
        }

        /// <summary>
        /// Destroyed projectiles are dropped from the list.
        /// </summary>
        protected List<GameObject> FiredSince(int count) => ProjectileManager.fired.Skip(count).Where(o => o).ToList();

        public void Dispose()
        {
            game.Step(0);
            foreach (var go in made.Concat(ProjectileManager.fired)) if (go) UnityEngine.Object.Destroy(go);
            // Unity's Destroy is deferred, so a frame runs to finish it before the next test.
            game.Step(1);
            Application.logMessageReceived -= OnLog;
            // Checked after the log handler is removed, so a failure here still unhooks it.
            Assert.True(thrown.Count == 0, "the mod threw:\n" + string.Join("\n", thrown));
        }
    }
}
