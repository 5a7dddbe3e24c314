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

        ref float Fuel => ref game.Body.GetComponent<TankController>().CurrentFuel();

        // The tracks throw up dust while driving on the ground, unless the config's Disable Ground VFX is on.
        [Fact]
        public void TracksThrowDustWhileDrivingUnlessGroundVfxIsDisabled()
        {
            var body = Spawn("BasicTankBody");
            var dust = body.modelLocator.modelTransform.Find("TrackDust").GetComponent<ParticleSystem>();
            game.Step(30);
            Assert.False(dust.isPlaying);
            game.Step(30, "forward");
            Assert.True(dust.isPlaying);
            game.Step(60);
            Assert.False(dust.isPlaying);
            Modules.Config.disableGroundVFX.Value = true;
            try { game.Step(30, "forward"); Assert.False(dust.isPlaying); }
            finally { Modules.Config.disableGroundVFX.Value = false; }
        }

        [Fact]
        public void DrivingAcceleratesTurnsTowardMoveAndSprintsFaster()
        {
            var body = Spawn("BasicTankBody");
            game.Step(60, "forward");
            Assert.Equal("Normal", TankState);
            Assert.True(body.transform.position.z > 1f, "drove " + body.transform.position);
            float walk = game.Speed;
            Assert.True(walk > 1f);
            game.Step(60, "forward", "sprint");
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
            StepUntil("Normal", 600);
            Assert.Equal("Normal", TankState);
            float landed = Fuel;
            game.Step(240);
            Assert.True(Fuel > landed, $"recharged {landed} -> {Fuel}");
        }

        [Fact]
        public void FuelRunningOutMidFlightDropsTheTank()
        {
            var body = Spawn("BasicTankBody");
            game.Step(30, "jump");
            Fuel = 1f;
            var seen = StepUntil("Normal", 600, "jump");
            Assert.Contains("FuelEmpty", seen);
            Assert.True(body.transform.position.y < 1f);
            game.Step(30, "jump");
            Assert.Equal("Normal", TankState);
        }
    }
}
