// Jobs 30-31: the network messages through the loopback, and the Ancient Scepter's upgrades in a run of the start with that mod.
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using R2API.Networking;
using R2API.Networking.Interfaces;
using RoR2;
using RoR2.ContentManagement;
using TanksMod.Example;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;
using Xunit;

namespace TanksMod.Tests
{
    public class NetTests : GameTest
    {
        public NetTests(GameFixture f) : base(f) { }

        [Fact]
        public void MessagesSentReachTheirReceiverWithTheirValues()
        {
            var body = Spawn("BasicTankBody");
            var id = body.netId;
            var tank = body.GetComponent<TankController>();
            // Each message is made from its registered type, as the receiving side does.
            void Send(string name, params object[] args) => ((INetMessage)System.Activator.CreateInstance(
                NetworkingAPI.RegisteredMessageTypes.Single(t => t.Name == name), args)).Send(NetworkDestination.Clients);

            Send("Fuel", id, 12.5f);
            Assert.Equal(12.5f, tank.CurrentFuel());
            Send("Velocity", id, new Vector3(1f, 2f, 3f));
            Assert.Equal(new Vector3(1f, 2f, 3f), tank.networkVelocity);
            Send("SendStuntStateNetworkRequest", id, TankController.StuntMove.Flip);
            Assert.Equal(TankController.StuntMove.Flip, tank.stunt);
            Send("PerformSetGroundRotationNetworkRequest", id, Quaternion.Euler(0f, 90f, 0f));
            Send("PerformRotateGroundRotationNetworkRequest", id, new Vector3(0f, 45f, 0f));
            // Setting 90° and then rotating by 45° must leave a yaw of 135°, to two decimals.
            Assert.Equal(135f, tank.groundRotation.eulerAngles.y, 2);
            Send("SyncEmoteToggleNetworkRequest", id, true);
            Assert.True(body.GetComponent<EmoteRuntime>().isPlayingEmote);

            var dust = body.GetComponent<ModelLocator>().modelTransform.GetComponent<ChildLocator>().FindChild("CrashDust").gameObject;
            Send("PerformCrashEffectsNetworkRequest", id, true);
            Assert.True(dust.activeSelf);
            Send("PerformCrashEffectsNetworkRequest", id, false);
            Assert.False(dust.activeSelf);

            Send("PerformSoundNetworkRequest", id, "Play_TestHorn");
            // AkSoundEngine.posted keeps the events posted, so the last entry is the one this
            // message played.
            Assert.Equal("Play_TestHorn", AkSoundEngine.posted.Last());
            Send("PerformThrusterLoopSoundNetworkRequest", id, true);
            // Turning the thruster loop on posts its play event.
            Assert.Equal("Play_ThrusterLoopSound", AkSoundEngine.posted.Last());

            var target = Target(10f);
            Send("PerformRamForceNetworkRequest", id, target.gameObject, new Vector3(4f, 0f, 0f), 5f);
            // The push (4, 0, 0) and the float 5 must end as the target's velocity (4, 5, 0), so
            // the float goes to the upward axis.
            Assert.Equal(new Vector3(4f, 5f, 0f), target.GetComponent<CharacterMotor>().velocity);
        }

        [Fact]
        public void WithTheScepterTheElevenSecondariesGetUpgrades()
        {
            // The scepter run is a separate dotnet process with its own config folder under the
            // fixture's temp folder. Whatever mods it loads stay out of this process's shared
            // game.
            var start = new ProcessStartInfo("dotnet", $"\"{typeof(Game).Assembly.Location}\" --scepter --config \"{Path.Combine(GameFixture.ConfigDir, "scepter")}\" BasicTankBody")
                { RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false };
            using var run = Process.Start(start);
            // The Doctor's Cannon, the Critical Cannon's upgrade, fired at a target while the scepter is held.
            run.StandardInput.Write("30\ntarget 12\ngive ITEM_ANCIENT_SCEPTER\n90 secondary\n120\n");
            // Closing input ends the script, so the child can finish once it has read every line.
            run.StandardInput.Close();
            // All output is read before WaitForExit, so a full pipe can't block the child while
            // the test waits.
            var output = run.StandardOutput.ReadToEnd();
            run.WaitForExit();
            var line = output.Split('\n').Single(l => l.StartsWith("scepter: "));
            // Substring(9) drops "scepter: ". Each entry, such as "Secondary3->X", gives a
            // secondary index and its upgrade.
            var upgrades = line.Substring(9).Split(", ").Select(r => Regex.Match(r, @"^Secondary(\d+)->(.+)$")).ToList();
            Assert.Equal(11, upgrades.Count);
            Assert.All(upgrades, m => Assert.True(m.Success, line));
            // The eleven indices must all differ, so no secondary is counted twice.
            Assert.Equal(11, upgrades.Select(m => m.Groups[1].Value).Distinct().Count());
            int projectiles = int.Parse(Regex.Match(output, @"projectiles: (\d+)").Groups[1].Value);
            // The child must report more projectiles than this process's loaded content packs hold
            // in total.
            Assert.True(projectiles > ContentManager.allLoadedContentPacks.Sum(p => p.projectilePrefabs.Count), output);
            // Without the multiline option, $ anchors to the end of the output, so the last
            // targets= value there must be under 10000.
            Assert.True(float.Parse(Regex.Match(output, @"targets=([\d.]+)\s*$").Groups[1].Value) < 10000f, output);
        }
    }
}
