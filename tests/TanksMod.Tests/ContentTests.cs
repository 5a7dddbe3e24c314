// Jobs 26-29 and 32: item displays, unlockables, turret perks, the tank AI and the on-screen tank editor.
using System.Linq;
using BepInEx.Bootstrap;
using R2API;
using RoR2;
using RoR2.Skills;
using TanksMod.Example;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    public class ContentTests : GameTest
    {
        public ContentTests(GameFixture f) : base(f) { }

        /// <summary>
        /// Skill names and turret tokens are built from this prefix. Bunker's unlock is looked up
        /// by Prefix + "BODY_BUNKER_NAME", so that string is a variant's skillName here.
        /// </summary>
        const string Prefix = "PELMETIX_BASICTANK_";

        [Fact]
        public void ItemHeldShowsItsDisplayUnderTheNamedHullChild()
        {
            var body = Spawn("BasicTankBody");
            var model = body.GetComponent<ModelLocator>().modelTransform;
            var hull = model.GetComponent<ChildLocator>().FindChild("Bruiser_Hull");
            Assert.DoesNotContain(hull.GetComponentsInChildren<Transform>(true), t => t.name.StartsWith("DisplayGasoline"));
            // Give's result must name the display and the child it went under, as
            // "DisplayGasoline@" plus the hull's name. The display itself only appears under the
            // hull after the next step.
            Assert.Contains("DisplayGasoline@" + hull.name, game.Give("IgniteOnKill"));
            game.Step(1);
            var shown = hull.GetComponentsInChildren<Transform>(true).Single(t => t.name.StartsWith("DisplayGasoline"));
            Assert.Equal(new Vector3(-0.94709f, 0.7405f, -0.8012f), shown.localPosition);
            body.inventory.RemoveItem(RoR2Content.Items.IgniteOnKill);
            game.Step(1);
            // After RemoveItem and one step the display must be gone. The t && check lets a
            // destroyed Transform, which tests false, count as absent.
            Assert.DoesNotContain(hull.GetComponentsInChildren<Transform>(true), t => t && t.name.StartsWith("DisplayGasoline"));
            game.Step(10);
            body.inventory.GiveItem(RoR2Content.Items.Syringe);
            game.Step(1);
            var gun = model.GetComponent<ChildLocator>().FindChild("MachineGun");
            Assert.Equal("MachineGun", gun.parent.name);
            // The Syringe display must sit directly under the MachineGun child, not just somewhere
            // in the model.
            Assert.Same(gun, model.GetComponentsInChildren<Transform>(true).Single(t => t.name.StartsWith("DisplaySyringeCluster")).parent);
        }

        /// <summary>
        /// Searches the variants of every GenericSkill on the body and takes the first whose
        /// skillDef has that skillName. First throws when no variant matches, which fails the test.
        /// </summary>
        static UnlockableDef Unlockable(CharacterBody body, string skillName) => body.GetComponents<GenericSkill>()
            .SelectMany(s => s.skillFamily.variants).First(v => v.skillDef.skillName == skillName).unlockableDef;

        void EndRun(string difficulty, string ending)
        {
            Game.StartRun(difficulty);
            game.EndRun(ending);
        }

        [Fact]
        public void UnlockablesAreLockedUntilTheirAchievementsAreMet()
        {
            var profile = LocalUserManager.GetFirstLocalUser().userProfile;
            // The fixture and its profile are shared by every test in the collection. Every
            // achievement and its reward are revoked here so no earlier test or run leaves one
            // unlocked.
            foreach (var a in AchievementManager.achievementDefs) { profile.RevokeAchievement(a.identifier); profile.RevokeUnlockable(UnlockableCatalog.GetUnlockableDef(a.unlockableRewardIdentifier)); }
            var body = Spawn("BasicTankBody", "secondary=Celestial_Cannon");
            // Asking for a locked variant gives a different secondary.
            Assert.NotEqual("Celestial_Cannon", body.skillLocator.secondary.baseSkill.skillName);
            var bunker = Unlockable(body, Prefix + "BODY_BUNKER_NAME");
            var celestial = Unlockable(body, "Celestial_Cannon");
            var obliterator = Unlockable(body, "Obliterator");
            var ripDozer = Unlockable(body, "Rip_Dozer");
            Assert.All(new[] { bunker, celestial, obliterator, ripDozer }, u => Assert.False(profile.HasUnlockable(u), u.cachedName));

            // A Rainstorm win unlocks the Celestial Cannon only. The status line must report it,
            // and Rip_Dozer stays locked until a Monsoon obliterate ending.
            EndRun("Rainstorm", "win");
            Assert.True(profile.HasUnlockable(celestial));
            Assert.Contains(" unlocked=" + celestial.cachedName, game.Status());
            Assert.False(profile.HasUnlockable(ripDozer));
            EndRun("Monsoon", "obliterate");
            Assert.True(profile.HasUnlockable(ripDozer));

            var target = Target(10f, 2000000f);
            // The target has 2,000,000 health, so neither hit kills it: 999,000 leaves 1,001,000,
            // and the next 1,000,000 leaves 1,000. Only the second, larger single hit earns the
            // Obliterator, so its threshold lies between the two amounts.
            target.TakeDamage(new DamageInfo { attacker = body.gameObject, damage = 999000f, position = target.transform.position });
            Assert.False(profile.HasUnlockable(obliterator));
            target.TakeDamage(new DamageInfo { attacker = body.gameObject, damage = 1000000f, position = target.transform.position });
            Assert.True(profile.HasUnlockable(obliterator));

            game.Step(2);
            Assert.False(profile.HasUnlockable(bunker));
            // Raising base max health to 10,000 only counts once RecalculateStats applies it. The
            // Bunker unlock must then follow within two steps.
            body.baseMaxHealth = 10000f;
            body.RecalculateStats();
            game.Step(2);
            Assert.True(profile.HasUnlockable(bunker));
            // The character select keeps the earned choice, and its Ready carries it into the next run.
            game.EnterLobby("BasicTankBody", "secondary=Celestial_Cannon");
            Assert.Equal("Celestial_Cannon", Made(game.Ready()).skillLocator.secondary.baseSkill.skillName);
        }

        // A tank with that turret, its stats recalculated as the game does when they change.
        CharacterBody WithTurret(string turret)
        {
            // Eight steps let the turret take effect before stats are recalculated. Each call
            // spawns a new survivor, which GameTest removes at the end.
            var body = Spawn("BasicTankBody", "TurretModelFamily=" + Prefix + "TURRET_" + turret + "_NAME");
            game.Step(8);
            body.RecalculateStats();
            return body;
        }

        [Fact]
        public void TurretPerksChangeStatsAndCooldownsAndGenerateMoney()
        {
            var plain = WithTurret("BRUISER");
            float damage = plain.damage, armor = plain.armor, cooldown = plain.skillLocator.secondary.finalRechargeInterval;
            Assert.Equal(damage * 1.1f, WithTurret("TIGER_I").damage, 3);
            Assert.Equal(armor + 20f, WithTurret("BUNKER").armor, 3);
            Assert.Equal(cooldown * 0.85f, WithTurret("T_34_85").skillLocator.secondary.finalRechargeInterval, 3);

            WithTurret("STAGHOUND");
            uint money = game.Master.money;
            game.Step(200);
            // The Staghound pays nothing within its first 200 frames. By frame 330 the master must
            // have gained exactly 3 money.
            Assert.Equal(money, game.Master.money);
            game.Step(130);
            Assert.Contains($" money={money + 3}", game.Status());
        }

        /// <summary>
        /// The component is found by its type name, as a string.
        /// </summary>
        static bool HasAI(GameObject master) => master.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name == "TankAIMaster");

        [Fact]
        public void DoppelgangersCarryTankAIAndAMonsterTankFromTheSpawnCardDrivesAtTheSurvivorAndHurtsIt()
        {
            var masters = MasterCatalog.masterPrefabs.Where(m => m.GetComponent<CharacterMaster>().bodyPrefab.name.StartsWith("Basic")).ToList();
            // Exactly four master prefabs have a body whose name starts with "Basic", and each
            // must carry the tank AI.
            Assert.Equal(4, masters.Count);
            Assert.All(masters, m => Assert.True(HasAI(m), m.name));
            var card = DirectorAPI.AddedMonsters.Select(m => m.Card).Single(c => c.spawnCard.name == "cscTankSpawnCard");
            Assert.Contains(DirectorAPI.AddedMonsters, m => m.Card == card && m.MonsterCategory == DirectorAPI.MonsterCategory.Minibosses);
            // The card must be in category 3 of dccsMixEnemy as well as registered with
            // DirectorAPI as a miniboss.
            Assert.Contains(card, UnityEngine.AddressableAssets.Addressables.LoadAssetAsync<DirectorCardCategorySelection>("RoR2/Base/MixEnemy/dccsMixEnemy.asset").WaitForCompletion().categories[3].cards);
            var survivor = Spawn("BasicTankBody");
            Random.InitState(2); // TankAIMaster draws the monster's loadout: with this seed it has the Machine Gun
            var master = game.SpawnMonster(30f);
            try
            {
                Assert.True(HasAI(master.gameObject));
                game.Step(2);
                var body = master.GetBody();
                Assert.Equal(TeamIndex.Monster, body.teamComponent.teamIndex);
                Assert.Equal("Celestial War Tank", body.baseNameToken);
                game.Step(120);
                // After 120 steps the monster must be within 25 units of the survivor and have
                // hurt it.
                Assert.InRange((body.transform.position - survivor.transform.position).magnitude, 0f, 25f);
                Assert.True(survivor.healthComponent.health < survivor.healthComponent.fullHealth, "the monster tank hurts the survivor");
            }
            finally { Object.Destroy(master.GetBody()?.gameObject); Object.Destroy(master.gameObject); }
        }

        [Fact]
        public void ItemDisplayEditorOpensTheTankEditorAndAppliesHullAndTurret()
        {
            // Adding the helper's plugin component makes the editor call find it. The finally
            // block destroys it and its hud and drops its Chainloader entry, so later tests in the
            // shared run don't see that mod.
            var idph = new GameObject("idph").AddComponent<ItemDisplayPlacementHelper.ItemDisplayPlacementHelperPlugin>();
            try
            {
                var text = Game.OpenItemDisplayEditor("BasicTankBody");
                // The editor offers the model's hulls and main turrets and applies the last of each.
                var model = BodyCatalog.FindBodyPrefab("BasicTankBody").GetComponent<ModelLocator>().modelTransform;
                // The expected names come from the body prefab's model: the last TankModel, and
                // the last turret of Main type.
                var hull = model.GetComponentsInChildren<TankModel>(true).Last().name;
                var turret = model.GetComponentsInChildren<Turret>(true).Last(t => t.type == Turret.TurretType.Main).name;
                Assert.Matches(@"editor: \d+ hulls, \d+ turrets, \d+ cannons; applied ", text);
                Assert.EndsWith($"applied {hull} with {turret}", text);
            }
            finally
            {
                Object.Destroy(idph.gameObject);
                Object.Destroy(ItemDisplayPlacementHelper.ItemDisplayPlacementHelperPlugin.hud);
                Chainloader.PluginInfos.Remove("com.KingEnderBrine.ItemDisplayPlacementHelper");
            }
        }
    }
}
