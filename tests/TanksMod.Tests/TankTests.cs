// Jobs 4, 6, 12, 19, 20, 22-25: the Basic Tank survivor, the air states, empty slots, the Scout Car, customisation, HUD, sounds, emote and death.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RoR2;
using TanksMod.Modules.Components;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.UI;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    public class TankTests : GameTest
    {
        public TankTests(GameFixture f) : base(f) { }

        string TankState => Machine("Tank").state.GetType().Name;

        // Steps up to the frames given, holding the inputs, until the Tank machine reaches the state; returns the states seen.
        List<string> StepUntil(string state, int frames, params string[] held)
        {
            var seen = new List<string> { TankState };
            for (int i = 0; i < frames && TankState != state; i++) { game.Step(1, held); if (seen[^1] != TankState) seen.Add(TankState); }
            return seen;
        }

        [Fact]
        public void BasicTankIsSelectableWithItsMachinesSkillRowsAndSkins()
        {
            var def = SurvivorCatalog.orderedSurvivorDefs.Single(s => s.bodyPrefab.name == "BasicTankBody");
            Assert.Equal("Celestial War Tank", Language.GetString(def.displayNameToken));
            Assert.False(def.hidden);
            var body = Spawn("BasicTankBody");
            Assert.Equal(new[] { "Body=GenericTankMain", "Dash=Idle", "Tank=Normal", "Weapon=Idle", "Weapon2=Idle", "Weapon3=Idle" },
                body.GetComponents<EntityStateMachine>().Select(m => m.customName + "=" + m.state.GetType().Name).OrderBy(s => s));
            Assert.True(body.skillLocator.passiveSkill.enabled);
            Assert.Equal("Machine_Gun", body.skillLocator.primary.skillDef.skillName);
            Assert.Equal("Crit_Cannon", body.skillLocator.secondary.skillDef.skillName);
            var rows = body.GetComponents<GenericSkill>().Select(s => s.skillFamily.variants.Length).ToArray();
            Assert.Equal(9, rows.Length);
            Assert.All(rows, n => Assert.True(n > 1));
            Assert.Equal(18, body.modelLocator.modelTransform.GetComponent<ModelSkinController>().skins.Length);
        }

        [Fact]
        public void DrivingOffAHeightFlipsTheTankWhichCrashesOnItsRoofAndRecovers()
        {
            var body = Spawn("BasicTankBody");
            var sound = body.GetComponent<SoundRuntime>();
            int fx = EffectManager.requested.Count;
            body.transform.position = new Vector3(0f, 30f, 0f);
            var seen = StepUntil("CrashRecover", 400, "forward");
            Assert.Equal(new[] { "Normal", "InAir", "Crash", "CrashRecover" }, seen);
            Assert.Contains("sound#" + (int)sound.crashImpactSFX.index, EffectManager.requested.Skip(fx));
            StepUntil("Normal", 600);
            Assert.Equal("Normal", TankState);
            Assert.True(Vector3.Angle(body.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").up, Vector3.up) < 30f);
        }

        [Fact]
        public void ALandedFlipRefundsCooldownsAndFuel()
        {
            var body = Spawn("BasicTankBody");
            var tank = body.GetComponent<TankController>();
            game.Step(5, "secondary");
            float cooldown = body.skillLocator.secondary.cooldownRemaining;
            Assert.True(cooldown > 5f, "cooldown " + cooldown);
            tank.CurrentFuel() = 0f;
            body.transform.position = new Vector3(0f, 68f, 0f);
            game.Step(1, "forward");
            var seen = StepUntil("Normal", 600, "forward");
            Assert.DoesNotContain("Crash", seen);
            Assert.True(tank.CurrentFuel() >= tank.GetNewFuelAmount() / 2, "fuel " + tank.CurrentFuel());
            game.Step(1);
            Assert.Equal(body.skillLocator.secondary.maxStock, body.skillLocator.secondary.stock);
        }

        [Fact]
        public void AHeavyHitInFlightLosesControlUntilLanding()
        {
            var body = Spawn("BasicTankBody");
            var attacker = Target(new Vector3(0f, 0f, 20f));
            game.Step(30, "jump");
            Assert.Equal("Flight", TankState);
            body.healthComponent.TakeDamage(new DamageInfo { damage = body.healthComponent.fullCombinedHealth * 0.05f, attacker = attacker.gameObject, position = body.transform.position });
            game.Step(2, "jump");
            Assert.Equal("Flight", TankState);
            body.healthComponent.TakeDamage(new DamageInfo { damage = body.healthComponent.fullCombinedHealth * 0.2f, attacker = attacker.gameObject, position = body.transform.position });
            game.Step(2, "jump");
            Assert.Equal("ControlLoss", TankState);
            var seen = StepUntil("Normal", 600);
            Assert.True(seen.Last() == "Normal" && seen.Contains("ControlLoss"), string.Join(">", seen));
        }
    }
}
