// Jobs 8-11 and 14-17: each skill pressed at a target ahead, asserting what it did.
using System.Collections.Generic;
using System.Linq;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    public class SkillTests : GameTest
    {
        public SkillTests(GameFixture f) : base(f) { }

        public class Use
        {
            public float lost, fuelBurnt, moved, risen, damage;
            public bool back;
            public List<string> states = new List<string>();
        }

        // Spawns the body with the skill, a target 12 m ahead, holds the slot's input for the frames given, then lets go.
        protected Use Press(string body, string slot, string skill, int held = 90, int after = 150, float fuel = -1f)
        {
            var b = Spawn(body, slot + "=" + skill);
            var target = Target(new Vector3(0f, 0f, 12f));
            var tank = b.GetComponent<TankController>();
            if (fuel >= 0f) tank.CurrentFuel() = fuel;
            float fuel0 = tank.CurrentFuel(), h0 = target.health, y = 0f;
            var p0 = b.transform.position;
            int fired = ProjectileManager.fired.Count;
            var machine = b.GetComponent<SkillLocator>().GetSkill(SlotOf(slot)).stateMachine;
            var use = new Use();
            use.states.Add(machine.state.GetType().Name);
            for (int i = 0; i < held + after; i++)
            {
                game.Step(1, i < held ? new[] { slot } : new string[0]);
                var s = machine.state.GetType().Name;
                if (use.states.Count == 0 || use.states[^1] != s) use.states.Add(s);
                y = Mathf.Max(y, b.transform.position.y - p0.y);
            }
            for (int i = 0; i < 600 && machine.state.GetType().Name != use.states[0]; i++) game.Step(1);
            use.back = machine.state.GetType().Name == use.states[0];
            use.lost = h0 - (target ? target.health : 0f);
            use.fuelBurnt = fuel0 - tank.CurrentFuel();
            use.moved = (b.transform.position - p0).magnitude;
            use.risen = y;
            use.damage = FiredSince(fired).Where(o => o.GetComponent<ProjectileController>()?.owner == b.gameObject).Sum(o => o.GetComponent<ProjectileDamage>()?.damage ?? 0f);
            return use;
        }

        static SkillSlot SlotOf(string slot) => (SkillSlot)System.Enum.Parse(typeof(SkillSlot), slot, true);

        [Theory]
        [InlineData("BasicTankBody", "primary", "Micro_Missle_Launcher")]
        [InlineData("BasicTankBody", "secondary", "Piercing_Cannon")]
        [InlineData("BasicTankBody", "secondary", "French_Gun")]
        [InlineData("BasicTankBody", "secondary", "Minigun")]
        [InlineData("BasicTankBody", "secondary", "Auto_Cannon")]
        [InlineData("BasicTankBody", "special", "PELMETIX_BASICTANK_BODY_SPECIAL_LANDMINE_NAME")]
        [InlineData("BasicTankBody", "special", "Self_Destruct")]
        [InlineData("BasicTankBody", "utility", "Trencher")]
        public void WeaponHitsTheTargetOrFiresADamagingProjectileAndReturnsToIdle(string body, string slot, string skill)
        {
            var use = Press(body, slot, skill);
            Assert.True(use.lost > 0f || use.damage > 0f, $"lost {use.lost}, projectile damage {use.damage}, states {string.Join(">", use.states)}");
            Assert.True(use.back, string.Join(">", use.states));
        }

        [Theory]
        [InlineData("Dash_Plow")]
        [InlineData("Dash_Spikes")]
        [InlineData("Turbo")]
        [InlineData("Bull_Dozer")]
        public void DashBurnsFuelToOutrunDriving(string skill)
        {
            var use = Press("BasicTankBody", "utility", skill, 60, 0);
            Assert.True(use.fuelBurnt > 5f, "fuel burnt " + use.fuelBurnt);
            Assert.True(use.moved > 8f, "moved " + use.moved);
        }

        [Fact]
        public void SuperJumpLaunchesUpward()
        {
            var use = Press("BasicTankBody", "utility", "Super_Jump", 30, 60);
            Assert.True(use.risen > 3f, "rose " + use.risen);
        }

        [Fact]
        public void DashWithoutFuelDoesNothing()
        {
            var use = Press("BasicTankBody", "utility", "Turbo", 60, 0, fuel: 0f);
            Assert.True(use.moved < 1f, "moved " + use.moved);
        }
    }
}
