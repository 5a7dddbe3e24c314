// Jobs 5-7: driving on the ground, the air states, thrusters and fuel; and fuel running out.
using RoR2;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    public class DriveTests : GameTest
    {
        public DriveTests(GameFixture f) : base(f) { }

        /// <summary>
        /// A ref return, so tests can set the fuel directly as well as read it.
        /// </summary>
        ref float Fuel => ref game.Body.GetComponent<TankController>().CurrentFuel();

        // The tracks throw up dust while driving on the ground, unless the config's Disable Ground VFX is on.
        [Fact]
        public void TracksThrowDustWhileDrivingUnlessGroundVfxIsDisabled()
        {
            var body = Spawn("BasicTankBody");
            var dust = body.modelLocator.modelTransform.Find("TrackDust").GetComponent<ParticleSystem>();
            // Idle gives no dust, driving forward starts it, and 60 idle frames stop it again.
            game.Step(30);
            Assert.False(dust.isPlaying);
            game.Step(30, "forward");
            Assert.True(dust.isPlaying);
            game.Step(60);
            Assert.False(dust.isPlaying);
            // The config entry is shared by every test, so it is reset in finally even when an
            // assert fails.
            Modules.Config.disableGroundVFX.Value = true;
            try
            {
                game.Step(30, "forward"); Assert.False(dust.isPlaying);
                // A tank spawned while the option is on must not start its dust either.
                Assert.False(Spawn("BasicTankBody").modelLocator.modelTransform.Find("TrackDust").GetComponent<ParticleSystem>().isPlaying);
            }
            finally { Modules.Config.disableGroundVFX.Value = false; }
        }

        // Each hull's WheelsManager sets its wheels on the ground (radius 0.3 above it) from their place 0.5 up, unless the config disables its raycast: the Bruiser's tracks, the Staghound's wheels.
        [Theory]
        [InlineData("5=0", false)]
        [InlineData("5=4", true)]
        public void WheelsFollowTheGroundUnlessTheirRaycastIsDisabled(string hull, bool wheeled)
        {
            // Hull 0 is the tracked Bruiser and hull 4 the wheeled Staghound, so each case toggles
            // the option that applies to it.
            var option = wheeled ? Modules.Config.disableRaycastForWheels : Modules.Config.disableRaycastForTracks;
            float WheelHeight()
            {
                // Each measure spawns a fresh tank, so the second one is set up with the option
                // already on.
                var body = Spawn("BasicTankBody", hull);
                game.Step(30);
                return body.modelLocator.modelTransform.GetComponentInChildren<Modules.Components.User.Wheel>().transform.position.y;
            }
            // Compared to one decimal place, which is enough to tell 0.3 from 0.5.
            Assert.Equal(0.3f, WheelHeight(), 1);
            option.Value = true;
            try { Assert.Equal(0.5f, WheelHeight(), 1); }
            finally { option.Value = false; }
        }

        // A hull whose tracks have fewer points than it has wheels: each point follows its wheel, the wheels are still set up.
        [Fact]
        public void WheelsSetUpWithFewerTrackPointsThanWheels()
        {
            var hull = new GameObject("Wheels");
            try
            {
                // SetParent with false keeps each wheel at the hull's local origin.
                for (int i = 0; i < 2; i++) new GameObject("Wheel").AddComponent<Modules.Components.User.Wheel>().transform.SetParent(hull.transform, false);
                var track = new GameObject("TrackPoint").AddComponent<Modules.Components.User.TrackPoint>();
                track.transform.SetParent(hull.transform, false);
                // The manager is added after its wheels and track point exist, and the frame
                // stepped lets it set them up.
                var manager = hull.AddComponent<Modules.Components.User.WheelsManager>();
                game.Step(1);
                Assert.Equal(2, manager.initialWheelPoses.Length);
                // The single track point follows the first wheel.
                Assert.Same(manager.wheels[0], track.wheelToFollow);
            }
            finally { Object.Destroy(hull); }
        }

        [Fact]
        public void DrivingAcceleratesTurnsTowardMoveAndSprintsFaster()
        {
            var body = Spawn("BasicTankBody");
            game.Step(60, "forward");
            Assert.Equal("Normal", TankState);
            // Forward drives along +z, and turning right moves the tank toward +x.
            Assert.True(body.transform.position.z > 1f, "drove " + body.transform.position);
            float walk = game.Speed;
            Assert.True(walk > 1f);
            game.Step(60, "forward", "sprint");
            // Sprinting must be more than 20% faster than the walking speed just measured.
            Assert.True(game.Speed > walk * 1.2f, $"sprint {game.Speed} walk {walk}");
            float x = body.transform.position.x;
            game.Step(90, "right");
            Assert.True(body.transform.position.x > x + 1f, "turned to " + body.transform.position);
        }

        [Fact]
        public void FlightThrustersLiftAndBurnFuelThenLandAndRecharge()
        {
            var body = Spawn("BasicTankBody");
            float full = Fuel;
            game.Step(40, "jump");
            Assert.Equal("Flight", TankState);
            Assert.True(body.transform.position.y > 1.5f, "rose to " + body.transform.position.y);
            Assert.True(Fuel < full);
            // With no input the tank falls and must land within 600 frames.
            StepUntil("Normal", 600);
            Assert.Equal("Normal", TankState);
            float landed = Fuel;
            game.Step(240);
            Assert.True(Fuel > landed, $"recharged {landed} -> {Fuel}");
        }

        // A dash in the air fires the ground thrusters; the flight that follows still fires the jump thrusters.
        [Fact]
        public void JumpThrustersFireInAFlightAfterADashInTheAir()
        {
            var body = Spawn("BasicTankBody", "utility=Turbo");
            var model = body.modelLocator.modelTransform; // the placeholder model has no jump thruster: one is fitted as the model's are
            var thruster = new GameObject("JumpThruster").AddComponent<ParticleSystem>();
            thruster.transform.SetParent(model, false);
            thruster.Stop();
            var identifier = thruster.gameObject.AddComponent<Modules.Components.User.ParticleIdentifier>();
            identifier.type = Modules.Components.User.ParticleIdentifier.ParticleType.ThrusterJump;
            identifier.particleSystem = thruster;
            // Components are collected again so the handler sees the thruster fitted above.
            model.GetComponent<ComponentsHandler>().GetAllTypesOfComponents();
            game.Step(70);
            // Lifted to y 30 so the tank is airborne without having jumped.
            body.transform.position = new Vector3(0f, 30f, 0f);
            game.Step(5);
            Assert.Equal("InAir", TankState);
            game.Step(5, "utility");
            game.Step(10, "jump");
            Assert.Equal("Flight", TankState);
            Assert.True(thruster.isPlaying);
        }

        [Fact]
        public void FuelRunningOutMidFlightDropsTheTank()
        {
            var body = Spawn("BasicTankBody");
            game.Step(30, "jump");
            // With 1 fuel the held jump runs out within a few frames, and FuelEmpty must show
            // among the states passed.
            Fuel = 1f;
            var seen = StepUntil("Normal", 600, "jump");
            Assert.Contains("FuelEmpty", seen);
            Assert.True(body.transform.position.y < 1f);
            // A held jump right after landing empty must not start another flight.
            game.Step(30, "jump");
            Assert.Equal("Normal", TankState);
        }
    }
}
