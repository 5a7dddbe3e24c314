// Stand-in for RoR2's run, users and profiles: one local player, hosting.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RoR2
{
    public enum DifficultyIndex { Easy, Normal, Hard }

    public class Run : MonoBehaviour
    {
        public static Run instance { get; private set; }
        public static event Action<Run> onRunStartGlobal;
        public static event Action<Run> onRunDestroyGlobal;
        public static event Action<Run, RunReport> onClientGameOverGlobal;
        public bool isGameOverServer { get; private set; }
        public DifficultyIndex selectedDifficulty = DifficultyIndex.Normal;
        public float time => Time.time;

        protected void OnEnable() { instance = this; onRunStartGlobal?.Invoke(this); }
        public void BeginGameOver(GameEndingDef gameEndingDef) { if (isGameOverServer) return; isGameOverServer = true; onClientGameOverGlobal?.Invoke(this, new RunReport { gameEnding = gameEndingDef }); }
        protected void OnDisable() { if (instance == this) { instance = null; onRunDestroyGlobal?.Invoke(this); } }
    }

    public class GameEndingDef : ScriptableObject
    {
        public bool isWin;
    }

    public class RunReport
    {
        public GameEndingDef gameEnding;
    }

    public static partial class RoR2Content
    {
        public static class GameEndings
        {
            public static GameEndingDef MainEnding = Ending("MainEnding", true), ObliterationEnding = Ending("ObliterationEnding", false), StandardLoss = Ending("StandardLoss", false);
            static GameEndingDef Ending(string name, bool isWin) { var d = ScriptableObject.CreateInstance<GameEndingDef>(); d.name = name; d.isWin = isWin; return d; }
        }
    }

    public class RoR2Application : MonoBehaviour
    {
        static RoR2Application instance;
        static event Action fixedUpdate, update;
        public static event Action onFixedUpdate { add { Ensure(); fixedUpdate += value; } remove { fixedUpdate -= value; } }
        static void Ensure() { if (!instance) instance = new GameObject("RoR2Application").AddComponent<RoR2Application>(); }
        void FixedUpdate() => fixedUpdate?.Invoke();
        void Update() => update?.Invoke();
    }

    public class UserProfile
    {
        public string name = "Player";
        public Loadout loadout = new Loadout();
        readonly HashSet<string> unlockables = new HashSet<string>();
        readonly HashSet<string> achievements = new HashSet<string>();
        public event Action onUnlockableGranted;

        // As the game does: takes the loadout, with each skill variant or skin that this user has not unlocked put back to its row's default.
        public void SetLoadout(Loadout newLoadout)
        {
            newLoadout.Copy(loadout);
            var manager = loadout.bodyLoadoutManager;
            foreach (var body in manager.skills)
            {
                var slots = BodyCatalog.GetBodyPrefabSkillSlots(body.Key);
                foreach (var row in body.Value.Keys.ToArray())
                {
                    var variants = slots[row].skillFamily.variants;
                    if (body.Value[row] < variants.Length && !HasUnlockable(variants[body.Value[row]].unlockableDef)) body.Value[row] = slots[row].skillFamily.defaultVariantIndex;
                }
            }
            foreach (var body in manager.skins.Keys.ToArray())
            {
                var skins = BodyCatalog.GetBodyPrefab(body).GetComponent<ModelLocator>().modelTransform.GetComponent<ModelSkinController>().skins;
                if (manager.skins[body] < skins.Length && !HasUnlockable(skins[manager.skins[body]].unlockableDef)) manager.skins[body] = 0;
            }
        }
        public bool HasUnlockable(UnlockableDef unlockableDef) => !unlockableDef || unlockables.Contains(unlockableDef.cachedName);
        public void GrantUnlockable(UnlockableDef unlockableDef) { if (unlockableDef && unlockables.Add(unlockableDef.cachedName)) onUnlockableGranted?.Invoke(); }
        public void GrantUnlockable(string unlockableName) { if (unlockableName != null && unlockables.Add(unlockableName)) onUnlockableGranted?.Invoke(); }
        public void RevokeUnlockable(UnlockableDef unlockableDef) { if (unlockableDef) unlockables.Remove(unlockableDef.cachedName); }
        public bool HasAchievement(string achievementName) => achievements.Contains(achievementName);
        public void AddAchievement(string achievementName, bool isExternal) => achievements.Add(achievementName);
        public void RevokeAchievement(string achievementName) => achievements.Remove(achievementName);
    }

    public class LocalUser
    {
        public UserProfile userProfile = new UserProfile();
        public NetworkUser currentNetworkUser;
        public CharacterMaster cachedMaster => currentNetworkUser ? currentNetworkUser.master : null;
        public CharacterBody cachedBody => cachedMaster ? cachedMaster.GetBody() : null;
        public GameObject cachedBodyObject => cachedBody ? cachedBody.gameObject : null;
    }

    public static class LocalUserManager
    {
        /// <summary>
        /// The list always starts with one local user already in it, unlike RoR2, whose list stays
        /// empty until a user signs in.
        /// </summary>
        public static readonly List<LocalUser> readOnlyLocalUsersList = new List<LocalUser> { new LocalUser() };
        public static LocalUser GetFirstLocalUser() => readOnlyLocalUsersList.Count > 0 ? readOnlyLocalUsersList[0] : null;
    }

    public class NetworkUser : MonoBehaviour
    {
        public static readonly List<NetworkUser> readOnlyInstancesList = new List<NetworkUser>();
        public static readonly List<NetworkUser> readOnlyLocalPlayersList = new List<NetworkUser>();
        public LocalUser localUser;
        public CharacterMaster master;
        public BodyIndex bodyIndexPreference = BodyIndex.None;
        public CharacterBody GetCurrentBody() => master ? master.GetBody() : null;

        protected void OnEnable() { readOnlyInstancesList.Add(this); if (localUser != null) readOnlyLocalPlayersList.Add(this); }
        protected void OnDisable() { readOnlyInstancesList.Remove(this); readOnlyLocalPlayersList.Remove(this); }
    }

    public class PlayerCharacterMasterController : MonoBehaviour
    {
        public static readonly List<PlayerCharacterMasterController> instances = new List<PlayerCharacterMasterController>();
        public NetworkUser networkUser;
        public CharacterMaster master => GetComponent<CharacterMaster>();
        public CharacterBody body => master ? master.GetBody() : null;
        protected void OnEnable() => instances.Add(this);
        protected void OnDisable() => instances.Remove(this);
    }
}

namespace RoR2.Networking
{
    public class NetworkManagerConfiguration : MonoBehaviour
    {
        public GameObject PlayerPrefab;
    }
}

namespace RoR2.Stats
{
    public class PerBodyStatDef
    {
        public static readonly PerBodyStatDef totalTimeAlive = new PerBodyStatDef("totalTimeAlive");
        public static readonly PerBodyStatDef totalWins = new PerBodyStatDef("totalWins");
        public readonly string prefix;
        PerBodyStatDef(string prefix) { this.prefix = prefix; }
    }

    public class StatSheet
    {
        readonly Dictionary<string, double> values = new Dictionary<string, double>();
        /// <summary>
        /// No stat is ever stored in this stub's sheet, so every lookup gives 0, unlike RoR2, whose
        /// sheet holds the stats recorded for the player.
        /// </summary>
        public double GetStatValueDouble(PerBodyStatDef perBodyStatDef, string bodyName) => values.TryGetValue(perBodyStatDef.prefix + "." + bodyName, out var v) ? v : 0;
    }

    public class PlayerStatsComponent : MonoBehaviour
    {
        public StatSheet currentStats = new StatSheet();
    }
}
