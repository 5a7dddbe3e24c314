// Jobs 8-11 and 14-17: each skill pressed at a target ahead, asserting what it did.
using System.Collections.Generic;
using System.Linq;
using RoR2;
using RoR2.ContentManagement;
using RoR2.Projectile;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    /// <summary>
    /// Presses each tank skill in the running game and checks what it did: projectiles fired,
    /// damage dealt, fuel burnt, distance moved, height gained and the sequence of states its skill
    /// machine passes through. Most tests go through Press. Each frame, Press compares the
    /// projectile list and the target's health with the previous frame, fills a Use with what
    /// changed, and then waits for the skill's machine to come back to where it started. The
    /// remaining tests step the game themselves when they need what Press does not gather, such as
    /// every projectile fired by anyone, or a target moved partway through the skill.
    /// </summary>
    public class SkillTests : GameTest
    {
        public SkillTests(GameFixture f) : base(f) { }

        public class Use
        {
            /// <summary>
            /// lost is the target's health lost over the whole press, and fuelBurnt and moved
            /// compare the end with the start. risen is the highest point reached above the start
            /// height. damage sums every owned projectile's damage, while projectile and
            /// projectileDamage describe only the first one. firstHit is the target's first drop in
            /// health.
            /// </summary>
            public float lost, fuelBurnt, moved, risen, damage, projectileDamage, firstHit;
            public string projectile;
            public bool back;
            /// <summary>
            /// Each distinct state in the order it was entered; a state held for many frames is
            /// listed once, and one entered again after another state is listed again.
            /// </summary>
            public List<string> states = new List<string>();
        }

        // Spawns the body with the skill, a sturdy target 12 m ahead, holds the slot's input for the frames given, then lets go.
        protected Use Press(string body, string slot, string skill, int held = 90, int after = 150, float fuel = -1f)
        {
            // Every unlockable is granted to the first local user's profile, so that skills behind
            // unlocks can also be chosen by the "slot=skill" string passed to Spawn.
            foreach (var u in UnlockableCatalog.unlockableDefs) LocalUserManager.GetFirstLocalUser().userProfile.GrantUnlockable(u);
            var b = Spawn(body, slot + "=" + skill);
            // Thirty frames driving forward, then thirty with no input, before the target is
            // placed, so its distance is taken from where the body ends up.
            game.Step(30, "forward"); game.Step(30);
            var target = Target(12f, 1e6f);
            var tank = b.GetComponent<TankController>();
            // A fuel of -1 (the default) keeps the spawned amount. Any value of 0 or more,
            // including 0, is written through the reference that CurrentFuel() returns.
            if (fuel >= 0f) tank.CurrentFuel() = fuel;
            float fuel0 = tank.CurrentFuel(), h0 = target.health, y = 0f;
            var p0 = b.transform.position;
            // This marks how long the fired list was, so that FiredSince yields only projectiles
            // spawned after it; it is moved forward every frame.
            int fired = ProjectileManager.fired.Count;
            var machine = b.GetComponent<SkillLocator>().GetSkill(SlotOf(slot)).stateMachine;
            var use = new Use();
            // The state before the press comes first, because Back treats a return to it as the
            // skill being over.
            use.states.Add(machine.state.GetType().Name);
            Random.InitState(0); // the same crit rolls whatever ran before
            // The slot is held for `held` frames and then released for `after` frames; with the
            // defaults of 90 and 150 this loop runs 240 frames.
            for (int i = 0; i < held + after; i++)
            {
                game.Step(1, i < held ? new[] { slot } : new string[0]);
                // Only projectiles whose ProjectileController owner is this body count. One
                // without a controller gives a null owner and is dropped.
                var own = FiredSince(fired).Where(o => o.GetComponent<ProjectileController>()?.owner == b.gameObject).ToList();
                // The first owned projectile fixes the name, with Unity's "(Clone)" suffix
                // removed, and the damage compared by the theory. Later projectiles only add to
                // damage.
                if (use.projectile == null && own.Count > 0) { use.projectile = own[0].name.Replace("(Clone)", ""); use.projectileDamage = own[0].GetComponent<ProjectileDamage>().damage; }
                // A projectile without ProjectileDamage adds 0.
                use.damage += own.Sum(o => o.GetComponent<ProjectileDamage>()?.damage ?? 0f);
                // Only the first frame in which health drops is recorded. The target check also
                // stops a destroyed target from being read.
                if (use.firstHit == 0f && target && target.health < h0) use.firstHit = h0 - target.health;
                fired = ProjectileManager.fired.Count;
                var s = machine.state.GetType().Name;
                if (use.states.Count == 0 || use.states[^1] != s) use.states.Add(s);
                y = Mathf.Max(y, b.transform.position.y - p0.y);
            }
            // The skill counts as over once its machine is back in its first recorded state, or in
            // any state whose name starts with "Idle", such as IdleShotgun.
            bool Back() => machine.state.GetType().Name == use.states[0] || machine.state.GetType().Name.StartsWith("Idle");
            // At most 600 more frames with no input. If the machine has not come back by then,
            // back stays false and the caller can print the path in states.
            for (int i = 0; i < 600 && !Back(); i++) game.Step(1);
            use.back = Back();
            // A destroyed target counts as 0 health, so lost becomes its whole starting health.
            use.lost = h0 - (target ? target.health : 0f);
            use.fuelBurnt = fuel0 - tank.CurrentFuel();
            use.moved = (b.transform.position - p0).magnitude;
            use.risen = y;
            return use;
        }

        /// <summary>
        /// The parse ignores case, so "primary" gives SkillSlot.Primary; a name that is not a slot
        /// throws.
        /// </summary>
        static SkillSlot SlotOf(string slot) => (SkillSlot)System.Enum.Parse(typeof(SkillSlot), slot, true);

        // Each weapon's first projectile and its damage coefficient, or with none (hitscan) the coefficient of its first hit on the target.
        [Theory]
        [InlineData("BasicTankBody", "primary", "Micro_Missle_Launcher", "BasicSmallTankMissile", 10f)]
        [InlineData("BasicTankBody", "secondary", "Piercing_Cannon", null, 35f)]
        [InlineData("BasicTankBody", "secondary", "French_Gun", null, 5.5f)]
        [InlineData("BasicTankBody", "secondary", "Minigun", null, 0.5f)]
        [InlineData("BasicTankBody", "secondary", "Auto_Cannon", "AutoCannonProjectile", 20f)]
        [InlineData("BasicTankBody", "special", "PELMETIX_BASICTANK_BODY_SPECIAL_LANDMINE_NAME", "BasicTankLandmine", 30f)]
        [InlineData("BasicTankBody", "special", "Self_Destruct", null, 2000f)] // 1000, always a crit
        [InlineData("BasicTankBody", "utility", "Trencher", null, 9f, 90, 0.1f)] // the emerging blast falls off with distance
        [InlineData("BasicTankBody", "primary", "Machine_Gun", null, 0.8f)]
        [InlineData("BasicTankBody", "primary", "Grenade_Launcher", "GrenadeLauncherPellet", 2.5f)]
        [InlineData("BasicTankBody", "primary", "Flamethrower", "BasicFlameThrowerPellet", 0.25f)]
        [InlineData("BasicTankBody", "secondary", "Crit_Cannon", "BasicTankCannonProjectile", 12f)]
        [InlineData("BasicTankBody", "secondary", "Basic_Cannon", "MausCannonProjectile", 54f)]
        [InlineData("BasicTankBody", "secondary", "AA_Cannon", "BasicAAProjectile", 3f)]
        [InlineData("BasicTankBody", "secondary", "Cannon_MK_II", "SplashCannonProjectile", 22f)]
        [InlineData("BasicTankBody", "secondary", "Celestial_Cannon", null, 18f)]
        [InlineData("BasicTankBody", "special", "MiniLandmines", "BasicTankMiniLandmine", 7.5f)]
        [InlineData("BasicTankBody", "special", "PELMETIX_BASICTANK_BODY_SPECIAL_BARREL_NAME", "FireBarrel", 65f)]
        [InlineData("BasicTankBody", "special", "Missle_Launcher", "BasicLargeTankMissile", 9f)]
        [InlineData("BasicXtraTankBody", "primary", "Calliope", "BasicTank_CalliopeMissile_Projectile", 12f)]
        [InlineData("BasicXtraTankBody", "primary", "Rapid_Auto_Cannon", "BasicTank_RapidAutoCannon_Projectile", 5f)]
        [InlineData("BasicXtraTankBody", "secondary", "Artillary_Cannon", "BasicTank_ArtilleryCannon_Projectile", 70f)]
        [InlineData("BasicXtraTankBody", "secondary", "Cryo_Cannon", "BasicTank_CryoCannon_Projectile", 15f)]
        [InlineData("BasicXtraTankBody", "secondary", "Big_Bad_Cannon", "BasicTank_BigBadCannon_Projectile", 20f, 5)]
        [InlineData("BasicXtraTankBody", "special", "Blasticular", "BasicTank_BlasticularCannon_Projectile", 15f)]
        [InlineData("BasicNemesisTankBody", "primary", "Blaster", "BasicTank_LaserProjectile_Projectile", 0.75f)]
        [InlineData("BasicTankBody", "secondary", "Knocker_Cannon", "KnockerCannonProjectile", 17f)]
        [InlineData("BasicTankBody", "secondary", "Howitzer", "HowitzerCannonProjectile", 70f, 150)]
        [InlineData("BasicTankBody", "secondary", "Obliterator", "ObliteratorCannonProjectile", 120f, 150)]
        [InlineData("BasicXtraTankBody", "primary", "Bob_Semple_Turret", null, 2f)]
        [InlineData("BasicXtraTankBody", "secondary", "Rogue_Cannon", "BasicTank_RogueCannon_Projectile", 75f)]
        [InlineData("BasicXtraTankBody", "secondary", "The_British_Cannon", "BasicTank_BritCannon_Projectile", 24f)]
        public void WeaponHitsTheTargetOrFiresADamagingProjectileAndReturnsToIdle(string body, string slot, string skill, string projectile, float coefficient, int held = 90, float within = 0.01f)
        {
            var use = Press(body, slot, skill, held);
            Assert.Equal(projectile, use.projectile);
            // The measured damage divided by the body's damage must equal the coefficient within
            // coefficient × within. For example, 10 with the default 0.01 accepts 9.9 to 10.1, and
            // Trencher's 9 with 0.1 accepts 8.1 to 9.9. A projectile row compares the first
            // projectile's damage, while a row with no projectile compares the first drop in the
            // target's health. A sixth value in a row sets held instead, such as 5 frames for
            // Big_Bad_Cannon or 150 for Howitzer and Obliterator.
            Assert.Equal(coefficient, (projectile != null ? use.projectileDamage : use.firstHit) / game.Body.damage, coefficient * within);
            // On failure the message shows the state path joined by ">".
            Assert.True(use.back, string.Join(">", use.states));
        }

        // With Self Destruct, each ally the tank summons gets a Dio's Best Friend.
        [Fact]
        public void SelfDestructGivesTheAlliesTheTankSummonsAnExtraLife()
        {
            var body = Spawn("BasicTankBody", "special=Self_Destruct");
            var prefab = LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterMasters/BeetleGuardAllyMaster");
            // The master prefab is given the ally body before Perform spawns from it.
            prefab.GetComponent<CharacterMaster>().bodyPrefab = LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterBodies/BeetleGuardAllyBody");
            var ally = new MasterSummon { masterPrefab = prefab, position = body.transform.position + Vector3.right * 5f, rotation = Quaternion.identity, summonerBodyObject = body.gameObject }.Perform();
            // Exactly one ExtraLife is expected. The finally block destroys both the ally's body
            // and its master, so neither is left in the game for later tests.
            try { Assert.Equal(1, ally.inventory.GetItemCount(RoR2Content.Items.ExtraLife)); }
            finally { Object.Destroy(ally.GetBodyObject()); Object.Destroy(ally.gameObject); }
        }

        // The Splash Cannon's shell splashes, where it hits, into 10 pellets, each at the pellet share (5%) of its damage.
        [Fact]
        public void SplashCannonShellSplashesIntoTenPelletsAtTheirShareOfItsDamage()
        {
            var b = Spawn("BasicTankBody", "secondary=Cannon_MK_II");
            game.Step(30, "forward"); game.Step(30);
            Target(12f);
            int fired = ProjectileManager.fired.Count;
            var shots = new List<(string name, float damage)>();
            for (int i = 0; i < 120; i++)
            {
                // Secondary is held for the first 5 frames only; the remaining 115 frames leave
                // time for the shell to fly, hit and burst.
                game.Step(1, i < 5 ? new[] { "secondary" } : new string[0]);
                // Every projectile fired is kept, whoever owns it, because the pellets come from
                // the shell rather than from the body.
                shots.AddRange(FiredSince(fired).Select(o => (o.name, o.GetComponent<ProjectileDamage>().damage)));
                fired = ProjectileManager.fired.Count;
            }
            // Single throws if there is no shell or more than one, so a second shot also fails
            // this.
            float shell = shots.Single(s => s.name.StartsWith("SplashCannonProjectile")).damage;
            var pellets = shots.Where(s => s.name.StartsWith("SplashCannonPellet")).ToList();
            Assert.Equal(10, pellets.Count);
            // Precision is 2 decimal places; for example, a shell of 100 damage needs every pellet
            // to have 5.00.
            Assert.All(pellets, p => Assert.Equal(shell * 0.05f, p.damage, 2));
        }

        // The fire barrel bursts where it lands into its fire zone; each is a projectile that the content pack hands to the game.
        [Fact]
        public void FireBarrelBurstsIntoAFireZoneThatTheContentPackRegisters()
        {
            Spawn("BasicTankBody", "special=PELMETIX_BASICTANK_BODY_SPECIAL_BARREL_NAME");
            game.Step(30);
            Target(12f);
            int fired = ProjectileManager.fired.Count;
            var shots = new List<string>();
            for (int i = 0; i < 120; i++)
            {
                game.Step(1, i < 5 ? new[] { "special" } : new string[0]);
                // The "(Clone)" suffix is removed so the names can be compared with prefab names.
                shots.AddRange(FiredSince(fired).Select(o => o.name.Replace("(Clone)", "")));
                fired = ProjectileManager.fired.Count;
            }
            var registered = ContentManager.allLoadedContentPacks.SelectMany(p => p.projectilePrefabs).Select(p => p.name).ToList();
            Assert.Contains("FireBarrelZoneProjectile", shots);
            // Each fired projectile, not only the fire zone, must have a prefab of the same name
            // in some loaded content pack.
            Assert.All(shots, s => Assert.Contains(s, registered));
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
            // after is 0, so the skill runs only for the frames it is held, plus the wait for its
            // machine to come back.
            var use = Press(body, "utility", skill, held, 0);
            // Above 5 fuel burnt and above 8 m moved, measured as straight-line distance from
            // start to end.
            Assert.True(use.fuelBurnt > 5f, "fuel burnt " + use.fuelBurnt);
            Assert.True(use.moved > 8f, "moved " + use.moved);
        }

        [Theory]
        [InlineData("primary", "Ultrantenna", 2, 5f)]
        [InlineData("special", "Evade", 0, 1.5f)]
        public void ShockAroundTheTankHitsANearTarget(string slot, string skill, int onKillItems, float damageCoefficient)
        {
            var b = Spawn("BasicTankBody", slot + "=" + skill);
            // The theory's onKillItems value, 2 or 0, is the number of Tooth items given.
            b.inventory.GiveItem(RoR2Content.Items.Tooth, onKillItems);
            var target = Target(4f);
            float h0 = target.health;
            game.Step(10, slot);
            // Each frame in the ten holds the slot. The 0.1 slack allows for float rounding in the
            // health comparison.
            Assert.True(h0 - target.health >= damageCoefficient * b.damage - 0.1f, $"lost {h0 - target.health}, damage {b.damage}");
        }

        [Fact]
        public void HowitzerReleasedBeforeChargedFiresNoDamageAndDelaysTheCooldown()
        {
            // Released after 30 frames, well short of the 150 frames the theory holds it to fire.
            var use = Press("BasicTankBody", "secondary", "Howitzer", 30, 10);
            // Both the target's loss and the damage on owned projectiles must be zero, so neither
            // a hit nor any shell counts.
            Assert.Equal(0f, use.lost + use.damage);
            // A stock of 0 after the release means the charge still used up the skill's charge.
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
            // The first four states must match exactly and in this order; reloading may come at
            // any point after them.
            Assert.Equal(new[] { "Idle", "ShootShotgun", "PullBackShotgun", "IdleShotgun" }, use.states.Take(4));
            Assert.Contains("ReloadShotgun", use.states);
        }

        [Fact]
        public void FlamethrowerWithoutFuelDoesNotBurn()
        {
            // With after at 0, the only frames are the 60 held with an empty tank.
            var use = Press("BasicTankBody", "primary", "Flamethrower", 60, 0, fuel: 0f);
            Assert.Equal(0f, use.lost);
        }

        [Fact]
        public void DashWithoutFuelDoesNothing()
        {
            var use = Press("BasicTankBody", "utility", "Turbo", 60, 0, fuel: 0f);
            Assert.True(use.moved < 1f, "moved " + use.moved);
        }

        // A burrow that fails for want of fuel rams nothing.
        [Fact]
        public void TrencherWithoutFuelDoesNotRamWhatIsInFront()
        {
            var b = Spawn("BasicTankBody", "utility=Trencher");
            game.Step(30);
            var target = Target(3f);
            game.Step(5);
            // Fuel is emptied only after the target is placed and five frames have passed, just
            // before utility is held for 30 frames.
            b.GetComponent<TankController>().CurrentFuel() = 0f;
            game.Step(30, "utility");
            // Any drop from full health would mean the burrow rammed the target.
            Assert.Equal(target.fullHealth, target.health);
        }

        // A victim of an earlier push, now far from the tank, is not pushed again when the bulldozer strikes another.
        [Fact]
        public void BulldozerPushesOnlyWhatItStrikes()
        {
            var b = Spawn("BasicTankBody", "utility=Bull_Dozer");
            game.Step(30);
            var first = Target(4f);
            Target(14f);
            Vector3 left = default;
            for (int i = 0; i < 120; i++)
            {
                game.Step(1, "utility");
                // Checking left against default lets this run only once: the first frame the near
                // target has lost more than 40 health.
                if (left == default && first.health < first.fullHealth - 40f) // rammed, then pushed
                {
                    // The rammed target is moved 30 units to the side and 20 behind the tank, and
                    // its velocity is zeroed so it stays put unless something pushes it.
                    first.transform.position = left = new Vector3(b.transform.position.x + 30f, first.transform.position.y, b.transform.position.z - 20f);
                    first.GetComponent<CharacterMotor>().velocity = Vector3.zero;
                }
            }
            Assert.True(left != default, "not pushed");
            // Only horizontal drift counts, so the target settling onto the ground does not. More
            // than 0.1 means it was pushed a second time.
            Assert.True(Vector3.ProjectOnPlane(first.transform.position - left, Vector3.up).magnitude < 0.1f, "moved to " + first.transform.position);
        }
    }
}
