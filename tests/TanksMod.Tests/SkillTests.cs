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
            game.Step(30, "forward"); game.Step(30);
            var target = Target(new Vector3(b.transform.position.x, 0f, b.transform.position.z + 12f));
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
                use.damage += FiredSince(fired).Where(o => o.GetComponent<ProjectileController>()?.owner == b.gameObject).Sum(o => o.GetComponent<ProjectileDamage>()?.damage ?? 0f);
                fired = ProjectileManager.fired.Count;
                var s = machine.state.GetType().Name;
                if (use.states.Count == 0 || use.states[^1] != s) use.states.Add(s);
                y = Mathf.Max(y, b.transform.position.y - p0.y);
            }
            bool Back() => machine.state.GetType().Name == use.states[0] || machine.state.GetType().Name.StartsWith("Idle");
            for (int i = 0; i < 600 && !Back(); i++) game.Step(1);
            use.back = Back();
            use.lost = h0 - (target ? target.health : 0f);
            use.fuelBurnt = fuel0 - tank.CurrentFuel();
            use.moved = (b.transform.position - p0).magnitude;
            use.risen = y;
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
        [InlineData("BasicTankBody", "primary", "Machine_Gun")]
        [InlineData("BasicTankBody", "primary", "Grenade_Launcher")]
        [InlineData("BasicTankBody", "primary", "Flamethrower")]
        [InlineData("BasicTankBody", "secondary", "Crit_Cannon")]
        [InlineData("BasicTankBody", "secondary", "Basic_Cannon")]
        [InlineData("BasicTankBody", "secondary", "AA_Cannon")]
        [InlineData("BasicTankBody", "secondary", "Cannon_MK_II")]
        [InlineData("BasicTankBody", "secondary", "Celestial_Cannon")]
        [InlineData("BasicTankBody", "special", "MiniLandmines")]
        [InlineData("BasicTankBody", "special", "PELMETIX_BASICTANK_BODY_SPECIAL_BARREL_NAME")]
        [InlineData("BasicTankBody", "special", "Missle_Launcher")]
        [InlineData("BasicXtraTankBody", "primary", "Calliope")]
        [InlineData("BasicXtraTankBody", "primary", "Rapid_Auto_Cannon")]
        [InlineData("BasicXtraTankBody", "secondary", "Artillary_Cannon")]
        [InlineData("BasicXtraTankBody", "secondary", "Cryo_Cannon")]
        [InlineData("BasicXtraTankBody", "secondary", "Big_Bad_Cannon")]
        [InlineData("BasicXtraTankBody", "special", "Blasticular")]
        [InlineData("BasicNemesisTankBody", "primary", "Blaster")]
        [InlineData("BasicTankBody", "secondary", "Knocker_Cannon")]
        [InlineData("BasicTankBody", "secondary", "Howitzer", 150)]
        [InlineData("BasicTankBody", "secondary", "Obliterator", 150)]
        [InlineData("BasicXtraTankBody", "primary", "Bob_Semple_Turret")]
        [InlineData("BasicXtraTankBody", "secondary", "Rogue_Cannon")]
        [InlineData("BasicXtraTankBody", "secondary", "The_British_Cannon")]
        [InlineData("BasicXtraTankBody", "secondary", "Double_Barrel_Cannon", 5)]
        [InlineData("BasicXtraTankBody", "secondary", "Double_Barrel_Cannon", 170)]
        public void WeaponHitsTheTargetOrFiresADamagingProjectileAndReturnsToIdle(string body, string slot, string skill, int held = 90)
        {
            var use = Press(body, slot, skill, held);
            Assert.True(use.lost > 0f || use.damage > 0f, $"lost {use.lost}, projectile damage {use.damage}, states {string.Join(">", use.states)}");
            Assert.True(use.back, string.Join(">", use.states));
        }

        // The Splash Cannon's shell splashes, where it hits, into 10 pellets, each at the pellet share (5%) of its damage.
        [Fact]
        public void SplashCannonShellSplashesIntoTenPelletsAtTheirShareOfItsDamage()
        {
            var b = Spawn("BasicTankBody", "secondary=Cannon_MK_II");
            game.Step(30, "forward"); game.Step(30);
            Target(new Vector3(b.transform.position.x, 0f, b.transform.position.z + 12f));
            int fired = ProjectileManager.fired.Count;
            var shots = new List<(string name, float damage)>();
            for (int i = 0; i < 120; i++)
            {
                game.Step(1, i < 5 ? new[] { "secondary" } : new string[0]);
                shots.AddRange(FiredSince(fired).Select(o => (o.name, o.GetComponent<ProjectileDamage>().damage)));
                fired = ProjectileManager.fired.Count;
            }
            float shell = shots.Single(s => s.name.StartsWith("SplashCannonProjectile")).damage;
            var pellets = shots.Where(s => s.name.StartsWith("SplashCannonPellet")).ToList();
            Assert.Equal(10, pellets.Count);
            Assert.All(pellets, p => Assert.Equal(shell * 0.05f, p.damage, 2));
        }

        [Theory]
        [InlineData("Dash_Plow")]
        [InlineData("Dash_Spikes")]
        [InlineData("Turbo")]
        [InlineData("Bull_Dozer")]
        [InlineData("Rip_Dozer", "BasicTankBody", 90)]
        [InlineData("Jets", "BasicXtraTankBody")]
        public void DashBurnsFuelToOutrunDriving(string skill, string body = "BasicTankBody", int held = 60)
        {
            var use = Press(body, "utility", skill, held, 0);
            Assert.True(use.fuelBurnt > 5f, "fuel burnt " + use.fuelBurnt);
            Assert.True(use.moved > 8f, "moved " + use.moved);
        }

        [Theory]
        [InlineData("primary", "Ultrantenna", 2, 5f)]
        [InlineData("special", "Evade", 0, 1.5f)]
        public void ShockAroundTheTankHitsANearTarget(string slot, string skill, int onKillItems, float damageCoefficient)
        {
            var b = Spawn("BasicTankBody", slot + "=" + skill);
            b.inventory.GiveItem(RoR2Content.Items.Tooth, onKillItems);
            var target = Target(b.transform.position + new Vector3(0f, 0f, 4f));
            float h0 = target.health;
            game.Step(10, slot);
            Assert.True(h0 - target.health >= damageCoefficient * b.damage - 0.1f, $"lost {h0 - target.health}, damage {b.damage}");
        }

        [Fact]
        public void HowitzerReleasedBeforeChargedFiresNoDamageAndDelaysTheCooldown()
        {
            var use = Press("BasicTankBody", "secondary", "Howitzer", 30, 10);
            Assert.Equal(0f, use.lost + use.damage);
            Assert.True(game.Body.skillLocator.secondary.stock == 0, "stock " + game.Body.skillLocator.secondary.stock);
        }

        [Fact]
        public void SuperJumpLaunchesUpward()
        {
            var use = Press("BasicTankBody", "utility", "Super_Jump", 30, 60);
            Assert.True(use.risen > 3f, "rose " + use.risen);
        }

        [Fact]
        public void ShotgunShootsPullsBackAndReloads()
        {
            var use = Press("BasicTankBody", "primary", "Shotgun", 60, 180);
            Assert.True(use.lost > 0f, "lost " + use.lost);
            Assert.Equal(new[] { "Idle", "ShootShotgun", "PullBackShotgun", "IdleShotgun" }, use.states.Take(4));
            Assert.Contains("ReloadShotgun", use.states);
        }

        [Fact]
        public void FlamethrowerWithoutFuelDoesNotBurn()
        {
            var use = Press("BasicTankBody", "primary", "Flamethrower", 60, 0, fuel: 0f);
            Assert.Equal(0f, use.lost);
        }

        [Fact]
        public void DashWithoutFuelDoesNothing()
        {
            var use = Press("BasicTankBody", "utility", "Turbo", 60, 0, fuel: 0f);
            Assert.True(use.moved < 1f, "moved " + use.moved);
        }
    }
}
