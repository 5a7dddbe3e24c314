// Jobs 13-17: the Xtra Tank's Heavy Weight passive, Power Cycle modes and the power abilities the Shields grant.
using System.Linq;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    public class XtraTests : GameTest
    {
        public XtraTests(GameFixture f) : base(f) { }

        /// <summary>
        /// Holds forward for 30 steps and then idles for 30, so every test starts from a tank that
        /// has already driven forward and come to rest, before any loadout skill is pressed.
        /// </summary>
        CharacterBody SpawnFacingForward(params string[] choices)
        {
            var b = Spawn("BasicXtraTankBody", choices);
            game.Step(30, "forward"); game.Step(30);
            return b;
        }

        /// <summary>
        /// Tests compare the type name of the current state, so a renamed state class breaks these
        /// assertions.
        /// </summary>
        string State(string machine) => Machine(machine).state.GetType().Name;

        [Fact]
        public void HeavyWeightRamsWhatItDrivesInto()
        {
            var b = SpawnFacingForward();
            var target = Target(6f, 100000f);
            target.GetComponentInChildren<HurtBox>().transform.localPosition = Vector3.up * 0.5f;
            float h0 = target.health;
            game.Step(90, "forward");
            Assert.Equal("XtraPassive", State("XTRA"));
            // The ram must cost the target more than a quarter of the tank's own damage stat; with
            // a damage of 12, more than 3 health.
            Assert.True(h0 - target.health > 0.25f * b.damage, $"lost {h0 - target.health}");
        }

        [Fact]
        public void HeavyWeightExplodesOnAHardLanding()
        {
            var b = SpawnFacingForward();
            var target = Target(8f, 100000f);
            float h0 = target.health;
            // Lifting the spawned tank 20 units makes it fall, so the landing is hard enough to
            // trigger the impact state.
            b.transform.position += Vector3.up * 20f;
            var seen = new System.Collections.Generic.List<string>();
            // Each step's XTRA state is recorded once, because the impact state can pass within a
            // few frames and a single check at the end would miss it.
            for (int i = 0; i < 160; i++) { game.Step(1); if (!seen.Contains(State("XTRA"))) seen.Add(State("XTRA")); }
            Assert.Contains("ExplodeOnImpact", seen);
            // After 160 steps the machine must have left the impact state and gone back to the
            // passive.
            Assert.Equal("XtraPassive", State("XTRA"));
            Assert.True(h0 - target.health > 10f * b.damage, $"lost {h0 - target.health}");
        }

        // Duo Cannon: a tap fires one barrel, a full charge both, and a release mid-charge fires nothing.
        [Theory]
        [InlineData(5, "DoubleBarrelCannonFireOnce")]
        [InlineData(170, "DoubleBarrelCannonFireDouble")]
        [InlineData(60, null)]
        public void DuoCannonFiresOnceOnTapTwiceWhenChargedAndNotWhenReleasedEarly(int held, string fired)
        {
            SpawnFacingForward("secondary=Double_Barrel_Cannon");
            // The fired list is never cleared here, so shells are counted as the difference from
            // this baseline.
            int shells = ProjectileManager.fired.Count;
            var seen = new System.Collections.Generic.List<string>();
            // Secondary is held for the first `held` steps, then 60 idle steps let the release
            // play out; with held 5 that is 65 steps in all.
            for (int i = 0; i < held + 60; i++) { game.Step(1, i < held ? new[] { "secondary" } : new string[0]); seen.Add(State("Weapon2")); }
            Assert.Equal(fired != null, seen.Any(n => n.StartsWith("DoubleBarrelCannonFire")));
            if (fired != null) Assert.Equal(fired, seen.First(n => n.StartsWith("DoubleBarrelCannonFire")));
            // The expected shell count is 0 when nothing should fire, 2 for the double state and 1
            // otherwise.
            Assert.Equal(fired == null ? 0 : fired.EndsWith("Double") ? 2 : 1, ProjectileManager.fired.Count - shells);
            Assert.Equal("Idle", State("Weapon2"));
        }

        // Each mode's secondary cooldown (factor of the base, -1 none), armor (the base is 100) and damage against the starting mode, Mobility.
        [Theory]
        [InlineData("primary", "Mobility", 1.5f, 100f, 1f)]
        [InlineData("secondary", "Defense", -1f, 600f, 1f)]
        [InlineData("special", "Offense", 0.5f, 0f, 2f)]
        public void PowerCycleSetsTheChosenModesCooldownsArmorAndDamage(string key, string mode, float cooldownFactor, float armor, float damageFactor)
        {
            var b = SpawnFacingForward("utility=Power_Cycle");
            // Damage is read in the starting mode, Mobility, so a factor of 1 expects no change.
            float damage = b.damage;
            // Opens Power Cycle, releases it, then presses the key that picks the mode, and waits
            // 70 steps for the mode to apply.
            game.Step(5, "utility"); game.Step(5); game.Step(5, key); game.Step(70);
            Assert.Equal(mode, State("PowerCycle"));
            var s = b.skillLocator.secondary;
            // A factor of -1 expects an override of -1; otherwise the base recharge is scaled, so
            // a 4 second base under Mobility's 1.5 gives 6.
            Assert.Equal(cooldownFactor < 0f ? -1f : s.baseSkill.baseRechargeInterval * cooldownFactor, s.cooldownOverride, 3);
            Assert.Equal(armor, b.armor, 3);
            Assert.Equal(damage * damageFactor, b.damage, 3);
        }

        [Theory]
        [InlineData("primary", "PA_EMP")]
        [InlineData("secondary", "PA_OppensNuke")]
        [InlineData("utility", "PA_Overclock")]
        public void ShieldsGrantAPowerAbilityThatEndsThem(string slot, string state)
        {
            var b = SpawnFacingForward("special=Shields");
            var target = Target(8f, 100000f);
            float h0 = target.health;
            int fired = ProjectileManager.fired.Count;
            game.Step(5, "special"); game.Step(30);
            Assert.Equal("Shields", b.skillLocator.special.stateMachine.state.GetType().Name);
            Assert.True(b.HasBuff(RoR2Content.Buffs.HiddenInvincibility));
            // The slot name is parsed case-insensitively, so "primary" matches SkillSlot.Primary.
            var machine = b.skillLocator.GetSkill((SkillSlot)System.Enum.Parse(typeof(SkillSlot), slot, true)).stateMachine;
            bool entered = false;
            float damage = 0f;
            for (int i = 0; i < 60; i++)
            {
                game.Step(1, i < 5 ? new[] { slot } : new string[0]);
                entered |= machine.state.GetType().Name == state;
                // Only projectiles spawned since the previous step are summed, and the baseline
                // then moves on, so each one counts once; a projectile without ProjectileDamage
                // adds 0.
                damage += FiredSince(fired).Sum(o => o.GetComponent<ProjectileDamage>()?.damage ?? 0f);
                fired = ProjectileManager.fired.Count;
            }
            Assert.True(entered, state + " not entered");
            // Either health lost or projectile damage is accepted, since projectiles may still be
            // in flight after 60 steps.
            Assert.True(h0 - target.health > 0f || damage > 0f, $"lost {h0 - target.health} projectile damage {damage}");
            // Using the granted ability must end Shields and take away its invincibility buff.
            Assert.NotEqual("Shields", b.skillLocator.special.stateMachine.state.GetType().Name);
            Assert.False(b.HasBuff(RoR2Content.Buffs.HiddenInvincibility));
        }
    }
}
