// Job 21: the lobby's character select with the tank mannequin: row labels, stat sign, valid Xtra pairs and garage sounds.
using RoR2;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace TanksMod.Tests
{
    public class LobbyTests : GameTest
    {
        public LobbyTests(GameFixture f) : base(f) { }

        // Enters the lobby with the body, runs the test, then leaves it for the scene the tests play in.
        void InLobby(string body, System.Action test)
        {
            // The scene is remembered so the finally block can reload it for the tests that
            // follow.
            var scene = SceneManager.GetActiveScene().name;
            game.EnterLobby(body);
            try { test(); }
            finally
            {
                // The select controller, the mannequin diorama and the network users are destroyed
                // before the reload, so none of them outlives this test.
                foreach (var o in Object.FindObjectsOfType<RoR2.UI.CharacterSelectController>()) Object.Destroy(o.gameObject);
                foreach (var o in Object.FindObjectsOfType<RoR2.SurvivorMannequins.SurvivorMannequinDioramaController>()) Object.Destroy(o.gameObject);
                foreach (var o in Object.FindObjectsOfType<NetworkUser>()) Object.Destroy(o.gameObject);
                SceneManager.LoadScene(scene);
                // One step lets the scene load take effect before the next test runs.
                game.Step(1);
            }
        }

        [Fact]
        public void LobbyLabelsRowsSignsStatsAndPlaysTheGarage()
        {
            InLobby("BasicTankBody", () =>
            {
                game.StepLobby(30);
                var line = game.LobbyStatus();
                // The ten rows must appear in this order.
                Assert.Contains(" rows=Primary,Secondary,Utility,Special,Engine,Hull,Turret,Glow,Paint,Color ", line);
                Assert.Contains(" sign=health:200,armor:20,", line);
                Assert.EndsWith(" sounds=Play_GarageDoorOpening", line);
                // Each choice is a slot=variant pair. After it, the hull reads Maus and the stat
                // sign changes from health 200, armor 20 to the Maus values.
                game.StepLobby(30, "5=11", "3=6");
                line = game.LobbyStatus();
                Assert.Contains(" hull=Maus ", line);
                Assert.Contains(" sign=health:260,armor:50+30,speed:7,engine:1500,thrust:30,fuel:80,", line);
                // After 120 more frames only the lift sounds are listed, ending with
                // Play_LiftAtTop.
                game.StepLobby(120);
                Assert.EndsWith(" sounds=Play_Lifting,Play_LiftAtTop", game.LobbyStatus());
            });
        }

        [Fact]
        public void XtraLobbyForcesValidTurretAndSecondaryPairs()
        {
            InLobby("BasicXtraTankBody", () =>
            {
                game.StepLobby(30, "4=2");
                // Choosing 4=2 gives the Tank_Destroyer, which shows no turret ("-") and sets
                // loadout slots 4 and 5 to 2.
                Assert.Contains(" hull=Tank_Destroyer turret=- ", game.LobbyStatus());
                Assert.Contains(" paint=(1,0.78,0) glow=(0.03,0.57,0.98) texture=Dirty ", game.LobbyStatus());
                Assert.Contains(" loadout=0,0,0,0,2,2,0,0", game.LobbyStatus());
                game.StepLobby(30, "4=0");
                // Going back with 4=0 turns slot 4 to 0 and moves slot 1 to 6, while slot 5 stays
                // 2.
                Assert.Contains(" loadout=0,6,0,0,0,2,0,0", game.LobbyStatus());
                game.StepLobby(30, "5=0", "1=2");
                // With 5=0 and 1=2, slot 5 is 0 and slot 1 keeps the 2 asked for.
                Assert.Contains(" loadout=0,2,0,0,0,0,0,0", game.LobbyStatus());
            });
        }
    }
}
