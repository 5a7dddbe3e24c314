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
    /// <summary>
    /// Spawns the tank survivors and the Scout Car in the stepped game and checks their state
    /// machines, falls, flights and crashes, stat bonuses, driving, HUD, sounds, emote and death.
    /// Falling and flying tests compare the sequence of tank states returned by StepUntil, and read
    /// TankState and Machine for the current state. Sounds are checked through the game's status
    /// text and AkSoundEngine's posted and playing records, taking only entries added since a count
    /// saved before the action. The last test starts the example game as a separate dotnet process
    /// with its own config folder, so the survivor setting it changes is in force from start-up.
    /// </summary>
    public class TankTests : GameTest
    {
        public TankTests(GameFixture f) : base(f) { }

        [Fact]
        public void BasicTankIsSelectableWithItsMachinesSkillRowsAndSkins()
        {
            var def = SurvivorCatalog.orderedSurvivorDefs.Single(s => s.bodyPrefab.name == "BasicTankBody");
            Assert.Equal("Celestial War Tank", Language.GetString(def.displayNameToken));
            Assert.False(def.hidden);
            var body = Spawn("BasicTankBody");
            // Each machine is written as "name=state" and the list is sorted, so component order
            // does not matter. Six machines are expected, all in these states at spawn.
            Assert.Equal(new[] { "Body=GenericTankMain", "Dash=Idle", "Tank=Normal", "Weapon=Idle", "Weapon2=Idle", "Weapon3=Idle" },
                body.GetComponents<EntityStateMachine>().Select(m => m.customName + "=" + m.state.GetType().Name).OrderBy(s => s));
            Assert.True(body.skillLocator.passiveSkill.enabled);
            Assert.Equal("Machine_Gun", body.skillLocator.primary.skillDef.skillName);
            Assert.Equal("Crit_Cannon", body.skillLocator.secondary.skillDef.skillName);
            var rows = body.GetComponents<GenericSkill>().Select(s => s.skillFamily.variants.Length).ToArray();
            // Nine skill rows, and every row must offer more than one variant.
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
            // The body is placed 30 units up while driving forward, so it leaves the ground.
            body.transform.position = new Vector3(0f, 30f, 0f);
            var seen = StepUntil("CrashRecover", 400, "forward");
            Assert.Equal(new[] { "Normal", "InAir", "Crash", "CrashRecover" }, seen);
            // The crash impact sound must be among the effects requested after the saved count,
            // written as "sound#" followed by its index.
            Assert.Contains("sound#" + (int)sound.crashImpactSFX.index, EffectManager.requested.Skip(fx));
            StepUntil("Normal", 600);
            Assert.Equal("Normal", TankState);
            // The model's ROOT must point within 30° of world up, so the tank is upright again.
            Assert.True(Vector3.Angle(body.modelLocator.modelTransform.GetComponent<ChildLocator>().FindChild("ROOT").up, Vector3.up) < 30f);
        }

        [Fact]
        public void ALandedFlipRefundsCooldownsAndFuel()
        {
            var body = Spawn("BasicTankBody");
            var tank = body.GetComponent<TankController>();
            game.Step(5, "secondary");
            float cooldown = body.skillLocator.secondary.cooldownRemaining;
            // Five frames of secondary must leave more than 5 s of cooldown, or the refund below
            // would prove nothing.
            Assert.True(cooldown > 5f, "cooldown " + cooldown);
            tank.CurrentFuel() = 0f;
            // Fuel is emptied and the body is dropped from 68 units up. The landing must not crash
            // and must bring fuel back to at least half of GetNewFuelAmount().
            body.transform.position = new Vector3(0f, 68f, 0f);
            game.Step(1, "forward");
            var seen = StepUntil("Normal", 600, "forward");
            Assert.DoesNotContain("Crash", seen);
            Assert.True(tank.CurrentFuel() >= tank.GetNewFuelAmount() / 2, "fuel " + tank.CurrentFuel());
            // One more frame passes before stock is compared with maxStock.
            game.Step(1);
            Assert.Equal(body.skillLocator.secondary.maxStock, body.skillLocator.secondary.stock);
        }

        [Fact]
        public void AHeavyHitInFlightLosesControlUntilLanding()
        {
            var body = Spawn("BasicTankBody");
            Target(20f);
            game.Step(30, "jump");
            Assert.Equal("Flight", TankState);
            // A hit of 5% of full combined health leaves the tank flying, while 20% puts it into
            // ControlLoss.
            game.Hit(body.healthComponent.fullCombinedHealth * 0.05f);
            game.Step(2, "jump");
            Assert.Equal("Flight", TankState);
            game.Hit(body.healthComponent.fullCombinedHealth * 0.2f);
            game.Step(2, "jump");
            Assert.Equal("ControlLoss", TankState);
            var seen = StepUntil("Normal", 600);
            Assert.True(seen.Last() == "Normal" && seen.Contains("ControlLoss"), string.Join(">", seen));
        }

        [Fact]
        public void EmptySlotsGiveTheirStatBonuses()
        {
            var plain = Spawn("BasicTankBody");
            game.Step(30);
            float armor = plain.armor, attackSpeed = plain.attackSpeed, engine = plain.GetComponent<TankController>().speedBonus;
            // The presses that take the skills out of Idle leave the Empty slots' machine in it.
            game.Step(10, "primary", "special");
            // In the plain tank the same presses must take the Weapon machine out of Idle;
            // otherwise the final check would prove nothing.
            Assert.NotEqual("Idle", Machine("Weapon").state.GetType().Name);
            var empty = Spawn("BasicTankBody", "primary=Empty", "utility=Empty", "special=Empty");
            game.Step(30);
            // Against the plain tank, the Empty choices must add 30 armor, 0.5 attack speed (to 3
            // decimals) and 1 engine speed bonus.
            Assert.Equal(armor + 30f, empty.armor);
            Assert.Equal(attackSpeed + 0.5f, empty.attackSpeed, 3);
            Assert.Equal(engine + 1f, empty.GetComponent<TankController>().speedBonus);
            game.Step(10, "primary", "special");
            Assert.Equal("Idle", Machine("Weapon").state.GetType().Name);
        }

        [Fact]
        public void ScoutCarDrivesForwardAndSteers()
        {
            var car = Spawn("BasicCarBody");
            Assert.Equal("GenericCarMain", Machine("Body").state.GetType().Name);
            game.Step(60, "forward");
            // Driving forward for 60 frames must move the car more than 2 units along z, with
            // under 0.1 units of drift on x.
            Assert.True(car.transform.position.z > 2f && Mathf.Abs(car.transform.position.x) < 0.1f, "drove to " + car.transform.position);
            var heading = car.transform.forward;
            game.Step(60, "forward", "right");
            // A positive signed angle about world up is a turn to the right, toward +x.
            Assert.True(Vector3.SignedAngle(heading, car.transform.forward, Vector3.up) > 20f, "turned to " + car.transform.forward);
            Assert.True(car.transform.position.x > 1f, "steered to " + car.transform.position);
            game.Step(10, "forward", "sprint");
            Assert.True(car.isSprinting);
            game.Step(10, "forward");
            // Sprint must end on the first ten frames without the sprint input.
            Assert.False(car.isSprinting, "still sprinting once sprint is let go");
        }

        [Fact]
        public void HullAndPaintChoicesChangeTheBodysStatsAndShownParts()
        {
            var plain = Spawn("BasicTankBody");
            game.Step(30);
            float health = plain.maxHealth, armor = plain.armor;
            var paint = plain.GetComponent<ColorRuntime>().currentBodyColor;
            // The choices passed here must select the Maus hull and another paint.
            var maus = Spawn("BasicTankBody", "5=11", "skin=3");
            game.Step(30);
            // The Maus hull adds 60 max health and some armor over the plain tank.
            Assert.Equal(health + 60f, maus.maxHealth);
            Assert.True(maus.armor > armor, $"armor {maus.armor} vs {armor}");
            var mesh = maus.GetComponent<MeshRuntime>();
            Assert.Equal("Maus", mesh.currentActiveHull.name);
            Assert.True(mesh.currentActiveHull.gameObject.activeInHierarchy);
            // The search includes inactive children, so the Bruiser hull is found and must be
            // inactive.
            Assert.False(mesh.GetComponentsInChildren<TanksMod.Modules.Components.User.TankModel>(true).Single(h => h.name == "Bruiser").gameObject.activeInHierarchy);
            Assert.NotEqual(paint, maus.GetComponent<ColorRuntime>().currentBodyColor);
        }

        // Item effects on the hurt box and on the body are shrunk to the tank's scale when its stats change (sprinting); charge sparks go off.
        [Fact]
        public void ItemEffectsOnTheTankAreShrunkToItsScale()
        {
            var body = Spawn("BasicTankBody");
            var model = body.modelLocator.modelTransform;
            model.SetParent(null, true); // as the game's model locator, which keeps the model apart from its body
            try
            {
                var onHurtBox = new GameObject("ItemEffect").AddComponent<ParticleSystem>();
                onHurtBox.transform.SetParent(model.GetComponent<ChildLocator>().FindChild("MainHurtbox"), false);
                var sparks = new GameObject("ChargeSparks").AddComponent<ParticleSystem>();
                sparks.transform.SetParent(body.transform, false);
                game.Step(2, "forward", "sprint");
                // Both effects, one under the hurt box and one on the body, must end up at 0.01
                // scale after two sprinting frames.
                Assert.Equal(Vector3.one * 0.01f, onHurtBox.transform.localScale);
                Assert.Equal(Vector3.one * 0.01f, sparks.transform.localScale);
                // The charge sparks must also be switched off.
                Assert.False(sparks.gameObject.activeSelf);
            }
            finally { Object.Destroy(model.gameObject); }
        }

        [Fact]
        public void HudShowsFuelAndTheGaugesUnlessShowGaugesIsOff()
        {
            var body = Spawn("BasicTankBody", "secondary=Minigun");
            var cheese = game.Master.GetComponent<PlayerCharacterMasterController>().networkUser.GetComponent<CheesePlayerHandler>();
            // 40 fuel showing as a fill of 0.4 means a full bar stands for 100 here.
            body.GetComponent<TankController>().CurrentFuel() = 40f;
            game.Step(30);
            var fill = (RectTransform)cheese.fuelBarImage.transform;
            Assert.Contains(" fuelbar=40 ", game.Status());
            Assert.Equal(0.4f, fill.anchorMax.x, 2);
            // Only the crosshair under this player's HUD, with inactive objects included in the
            // search.
            var crosshair = Object.FindObjectsOfType<TankCrosshair>(true).Single(c => c.transform.IsChildOf(cheese.myHUD.transform));
            game.Step(60, "secondary");
            Assert.True(crosshair.gameObject.activeSelf);
            // The gauge line for the minigun must show a number starting with 1 to 9 after 60
            // frames of firing.
            Assert.Matches(" gauges=MINIGUN:[1-9]", game.Status());
            // The setting is turned off only inside try, and finally turns it back on, so later
            // tests still see the gauges.
            Modules.Config.showGauges.Value = false;
            try
            {
                game.Step(1);
                Assert.False(crosshair.gameObject.activeSelf);
            }
            finally { Modules.Config.showGauges.Value = true; }
        }

        [Fact]
        public void EngineThrustersLandingAndHornMakeTheirSounds()
        {
            var body = Spawn("BasicTankBody");
            var sound = body.GetComponent<SoundRuntime>();
            Assert.Contains("Play_EngineLoopSound", game.Status());
            game.Step(30, "forward");
            // The smoothed move velocity, which the engine pitch follows, must exceed 1 after 30
            // frames of driving.
            Assert.True(sound.lerpedMoveVelocity.magnitude > 1f, "engine pitch follows " + sound.lerpedMoveVelocity);
            game.Step(20, "jump");
            Assert.Contains("Play_ThrusterLoopSound", game.Status());
            uint loop = sound.thrusterLoop;
            // The thruster loop's playing id must map to the thruster event while the tank is in
            // the air.
            Assert.Equal("Play_ThrusterLoopSound", AkSoundEngine.playing.GetValueOrDefault(loop));
            StepUntil("Normal", 600);
            Assert.Contains("Play_LandingSound", game.Status());
            // On landing, the thruster loop's id must be gone while the engine loop keeps playing.
            Assert.False(AkSoundEngine.playing.ContainsKey(loop), "the thruster loop stops on landing");
            Assert.Equal("Play_EngineLoopSound", AkSoundEngine.playing.GetValueOrDefault(sound.engineSoundId));
            game.Step(2, "horn");
            Assert.Contains(" sounds=" + sound.horn.eventName + " ", game.Status());
        }

        [Fact]
        public void EmoteKeyTogglesTheDanceWithMusic()
        {
            var body = Spawn("BasicTankBody");
            var animator = body.modelLocator.modelTransform.GetComponent<Animator>();
            int posted = AkSoundEngine.posted.Count;
            // Two frames with the emote key and one without make one press; the second press
            // further down turns the dance off again.
            game.Step(2, "emote"); game.Step(1);
            Assert.True(body.GetComponent<EmoteRuntime>().isPlayingEmote);
            Assert.Equal("Tank_Emote_Dancing", animator.CurrentState());
            // The dance plays at 1.5 times speed, to 3 decimals.
            Assert.Equal(1.5f, animator.speed, 3);
            Assert.Contains("Play_Music_BingBongBruh_Loop", AkSoundEngine.posted.Skip(posted));
            game.Step(2, "emote"); game.Step(1);
            Assert.False(body.GetComponent<EmoteRuntime>().isPlayingEmote);
            Assert.Equal("Idle", animator.CurrentState());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeathEntersDeathStateAndSelfDestructHidesTheWreck(bool selfDestruct)
        {
            var body = Spawn("BasicTankBody", selfDestruct ? new[] { "special=Self_Destruct" } : new string[0]);
            var main = Machine("Body");
            var model = body.modelLocator.modelTransform.gameObject;
            int posted = AkSoundEngine.posted.Count;
            // Without Self Destruct, the tank is killed by one hit of its full combined health.
            // With it, special is held for up to 300 frames until the body dies.
            if (!selfDestruct) game.Hit(body.healthComponent.fullCombinedHealth);
            for (int i = 0; i < 300 && body.healthComponent.alive; i++) game.Step(1, "special");
            game.Step(2);
            Assert.Equal("DeathState", main.state.GetType().Name);
            Assert.Contains("Play_DeathSound", AkSoundEngine.posted.Skip(posted));
            // Only the self-destruct death hides the model.
            Assert.Equal(!selfDestruct, model.activeSelf);
            // Exactly one Light must be in the model, and it must be off.
            if (selfDestruct) Assert.False(model.GetComponentsInChildren<Light>(true).Single().enabled);
            game.Step(250);
            // After 250 more frames the body object must be gone; a destroyed Unity object
            // compares as false.
            Assert.False(body);
        }

        [Fact]
        public void ADisabledSurvivorIsLeftOut()
        {
            // A new folder under the system temp path for each run, so no config left by an
            // earlier run is read.
            var dir = Path.Combine(Path.GetTempPath(), "TanksModTests", System.Guid.NewGuid().ToString("N"));
            // The example game's assembly is run with its config folder and one setting given as
            // "section/key=value", which turns off the Mega War Tank.
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, ArgumentList = { typeof(TanksMod.Example.Game).Assembly.Location, "--config", dir, "--set", "01 - Survivors/Enable Mega War Tank=false" } };
            using var process = Process.Start(start);
            // All of standard output is read and the first line starting with "survivors:" is
            // kept; First throws if the process printed no such line.
            var survivors = process.StandardOutput.ReadToEnd().Split('\n').First(l => l.StartsWith("survivors:"));
            process.WaitForExit();
            Assert.Contains("BasicTankBody", survivors);
            Assert.DoesNotContain("BasicXtraTankBody", survivors);
            // Exactly one cfg file must be in the folder, and it must hold the setting as written
            // back.
            Assert.Contains("Enable Mega War Tank = false", File.ReadAllText(Directory.GetFiles(dir, "*.cfg").Single()));
        }
    }
}
