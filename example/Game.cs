// The host's part: loads the plug-in as BepInEx does, loads the content as the game does, spawns one local player and steps frames on held inputs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Configuration;
using R2API.Networking;
using RoR2;
using RoR2.ContentManagement;
using RoR2.Networking;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TanksMod.Example
{
    public class Game
    {
        // The optional mods' plug-ins the host can load, by the flag that names them.
        public static readonly Dictionary<string, Type> OptionalMods = new Dictionary<string, Type>
        {
            ["scepter"] = typeof(AncientScepter.AncientScepterMain),
            ["riskofoptions"] = typeof(RiskOfOptions.RiskOfOptionsPlugin),
            ["idph"] = typeof(ItemDisplayPlacementHelper.ItemDisplayPlacementHelperPlugin),
        };

        public BaseUnityPlugin Plugin { get; private set; }
        public CharacterMaster Master { get; private set; }
        public CharacterBody Body { get; private set; }
        public float Speed { get; private set; }
        int projectilesSeen, effectsSeen;
        HashSet<string> unlocksSeen;
        static GameObject masterPrefab;
        readonly List<HealthComponent> targets = new List<HealthComponent>();

        // Sets the folders, writes the given "Section/Key=Value" settings into the plug-in's config, loads the optional mods, then the plug-in and the content packs.
        public static Game LoadPlugin(string configDir, IEnumerable<string> settings = null, params string[] optionalMods)
        {
            Paths.ConfigPath = Path.GetFullPath(configDir);
            Paths.PluginPath = Path.GetDirectoryName(typeof(Modules.Config).Assembly.Location);
            var pluginType = typeof(Modules.Config).Assembly.GetTypes().FirstOrDefault(t => typeof(BaseUnityPlugin).IsAssignableFrom(t) && t.IsDefined(typeof(BepInPlugin), false))
                ?? throw new InvalidOperationException("no plug-in in the TanksMod assembly");
            var meta = (BepInPlugin)pluginType.GetCustomAttributes(typeof(BepInPlugin), false)[0];
            var lines = (settings ?? Enumerable.Empty<string>()).Select(s => s.Split(new[] { '/' }, 2)).Select(p => $"[{p[0]}]\n{p[1].Replace("=", " = ")}");
            Directory.CreateDirectory(Paths.ConfigPath);
            if (lines.Any()) File.AppendAllText(Path.Combine(Paths.ConfigPath, meta.GUID + ".cfg"), "\n" + string.Join("\n", lines) + "\n");
            foreach (var mod in optionalMods) new GameObject(mod).AddComponent(OptionalMods[mod]);
            var game = new Game { Plugin = (BaseUnityPlugin)new GameObject(meta.Name).AddComponent(pluginType) };
            ContentManager.LoadContentPacks();
            if (!masterPrefab)
            {
                masterPrefab = Host.CreatePrefab("PlayerMaster");
                masterPrefab.AddComponent<CharacterMaster>(); masterPrefab.AddComponent<PlayerCharacterMasterController>(); masterPrefab.AddComponent<RoR2.Stats.PlayerStatsComponent>();
            }
            // As in the game, the network manager's player prefab is the NetworkUser's, made for each player who joins.
            var player = Host.CreatePrefab("NetworkUser");
            player.AddComponent<NetworkUser>();
            new GameObject("NetworkManager").AddComponent<NetworkManagerConfiguration>().PlayerPrefab = player;
            if (!Run.instance) new GameObject("Run").AddComponent<Run>();
            if (!GlobalEventManager.instance) new GameObject("GlobalEventManager").AddComponent<GlobalEventManager>();
            if (!UnityEngine.EventSystems.EventSystem.current) new GameObject("MPEventSystem").AddComponent<RoR2.UI.MPEventSystem>();
            Host.Step(); Host.Step();
            return game;
        }

        public static IEnumerable<string> Summary()
        {
            var packs = ContentManager.allLoadedContentPacks;
            yield return "survivors: " + string.Join(", ", SurvivorCatalog.orderedSurvivorDefs.Select(s => $"{(s.bodyPrefab ? s.bodyPrefab.name : "?")} \"{Language.GetString(s.displayNameToken)}\""));
            yield return $"skills: {SkillCatalog.allSkillDefs.Length} in {SkillCatalog.allSkillFamilies.Length} families; states: {packs.Sum(p => p.entityStateTypes.Count)}; projectiles: {packs.Sum(p => p.projectilePrefabs.Count)}; masters: {MasterCatalog.masterPrefabs.Length}";
            yield return "messages: " + string.Join(", ", NetworkingAPI.RegisteredMessageTypes.Select(t => t.Name));
            if (RiskOfOptions.ModSettingsManager.Options.Count > 0)
                yield return "risk of options: " + string.Join(", ", RiskOfOptions.ModSettingsManager.Options.Select(o => $"{o.Category}/{o.Name}={o.ConfigEntry.BoxedValue}"));
            if (AncientScepter.AncientScepterItem.instance != null)
                yield return "scepter: " + string.Join(", ", AncientScepter.AncientScepterItem.instance.scepterReplacers.Select(r => $"{r.slotIndex}{r.variantIndex}->{r.replDef.skillName}"));
        }

        // With the Item Display Placement Helper: opens its editor on the body's model, applies the tank editor's last hull and turret, and closes it again.
        public static string OpenItemDisplayEditor(string bodyName)
        {
            var model = ItemDisplayPlacementHelper.ItemDisplayPlacementHelperPlugin.OpenEditor(BodyCatalog.FindBodyPrefab(bodyName));
            Host.Step(); Host.Step();
            var editor = UnityEngine.Object.FindObjectOfType<Modules.Components.UI.TankParameters>();
            var mesh = model.GetComponent<Modules.Components.BasicTank.MeshRuntime>();
            string text = "editor: no tank editor";
            if (editor && mesh)
            {
                editor.hullOptions.value = editor.hullOptions.options.Count - 1; editor.turretOptions.value = editor.turretOptions.options.Count - 1;
                editor.applyButton.onClick.Invoke();
                text = $"editor: {editor.hullOptions.options.Count} hulls, {editor.turretOptions.options.Count} turrets, {editor.cannonOptions.options.Count} cannons; applied {mesh.currentActiveHull?.name} with {mesh.currentActiveTurret?.name}";
            }
            UnityEngine.Object.Destroy(model);
            UnityEngine.SceneManagement.SceneManager.LoadScene("title");
            Host.Step();
            return text;
        }

        // Spawns the local player's survivor at the origin, from the local user's loadout with the given choices on top, as the game checks it (a locked choice goes back to its row's default);
        // choices are "<row>=<variant>" (row: index or skill slot name, variant: index or skill name) and "skin=<n>".
        public CharacterBody Spawn(string bodyName, params string[] choices)
        {
            var prefab = BodyCatalog.FindBodyPrefab(bodyName) ?? throw new ArgumentException("no body named " + bodyName);
            var bodyIndex = BodyCatalog.FindBodyIndex(bodyName);
            var masterObj = UnityEngine.Object.Instantiate(masterPrefab);
            Master = masterObj.GetComponent<CharacterMaster>();
            Master.bodyPrefab = prefab;
            var user = UnityEngine.Object.Instantiate(FindPlayerPrefab()).GetComponent<NetworkUser>();
            user.master = Master; user.localUser = LocalUserManager.GetFirstLocalUser(); user.localUser.currentNetworkUser = user; user.bodyIndexPreference = bodyIndex;
            masterObj.GetComponent<PlayerCharacterMasterController>().networkUser = user;
            ChooseChecked(user.localUser.userProfile, bodyName, choices);
            Master.SetLoadoutServer(user.localUser.userProfile.loadout);
            if (RoR2.UI.HUD.instancesList.Count == 0) new GameObject("HUD").AddComponent<RoR2.UI.HUD>().targetMaster = Master;
            var rig = CameraRigController.instancesList.FirstOrDefault() ?? new GameObject("CameraRig").AddComponent<CameraRigController>();
            rig.localUserViewer = user.localUser;
            if (!rig.sceneCam) rig.sceneCam = new GameObject("SceneCamera").AddComponent<Camera>();
            AchievementManager.InstallAll(user.localUser);
            unlocksSeen = new HashSet<string>(UnlockableCatalog.unlockableDefs.Where(u => user.localUser.userProfile.HasUnlockable(u)).Select(u => u.cachedName));
            soundsSeen = AkSoundEngine.posted.Count;
            Body = Master.SpawnBody(Vector3.zero, Quaternion.identity);
            rig.target = Body.gameObject;
            projectilesSeen = ProjectileManager.fired.Count; effectsSeen = EffectManager.requested.Count;
            return Body;
        }

        // Sets the loadout choices ("<row>=<variant>", "skin=<n>") of the named body in the given loadout.
        public static void Choose(Loadout loadout, string bodyName, params string[] choices)
        {
            var prefab = BodyCatalog.FindBodyPrefab(bodyName) ?? throw new ArgumentException("no body named " + bodyName);
            var bodyIndex = BodyCatalog.FindBodyIndex(bodyName);
            var slots = prefab.GetComponents<GenericSkill>();
            foreach (var c in choices)
            {
                var kv = c.Split('=');
                if (kv.Length < 2) throw new ArgumentException("no <row>=<variant> in choice " + c);
                if (kv[0] == "skin") { loadout.bodyLoadoutManager.SetSkinIndex(bodyIndex, uint.Parse(kv[1])); continue; }
                int row = int.TryParse(kv[0], out var r) ? r : Array.FindIndex(slots, s => string.Equals(s.skillName, kv[0], StringComparison.OrdinalIgnoreCase)
                    || prefab.GetComponent<SkillLocator>().FindSkillSlot(s).ToString().Equals(kv[0], StringComparison.OrdinalIgnoreCase));
                if (row < 0 || row >= slots.Length) throw new ArgumentException("no loadout row " + kv[0]);
                var variants = slots[row].skillFamily.variants;
                int v = int.TryParse(kv[1], out var n) ? n : Array.FindIndex(variants, x => x.skillDef && (string.Equals(x.skillDef.skillName, kv[1], StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Language.GetString(x.skillDef.skillNameToken), kv[1], StringComparison.OrdinalIgnoreCase)));
                if (v < 0 || v >= variants.Length) throw new ArgumentException("no variant " + kv[1] + " in row " + kv[0]);
                loadout.bodyLoadoutManager.SetSkillVariant(bodyIndex, row, (uint)v);
            }
        }

        // As the character select does: the local user's choices join the user's loadout, checked against the user's unlockables.
        static void ChooseChecked(UserProfile profile, string bodyName, string[] choices)
        {
            var chosen = new Loadout();
            profile.loadout.Copy(chosen);
            Choose(chosen, bodyName, choices);
            profile.SetLoadout(chosen);
        }

        // As the game does before a run: the lobby scene with the character select (its loadout panel) and the mannequins; the local user picks the survivor and loadout.
        public void EnterLobby(string bodyName, params string[] choices)
        {
            // As the game does when the players leave a run for the character select: the run's users, masters, bodies and HUD go.
            foreach (var o in UnityEngine.Object.FindObjectsOfType<NetworkUser>().Cast<Component>().Concat(UnityEngine.Object.FindObjectsOfType<CharacterMaster>()).Concat(UnityEngine.Object.FindObjectsOfType<CharacterBody>())
                .Concat(UnityEngine.Object.FindObjectsOfType<RoR2.UI.HUD>()))
                UnityEngine.Object.Destroy(o.gameObject);
            targets.Clear(); monsters.Clear();
            Host.Step();
            runScene = SceneManager.GetActiveScene().name;
            SceneManager.LoadScene("lobby");
            var user = UnityEngine.Object.Instantiate(FindPlayerPrefab()).GetComponent<NetworkUser>();
            user.localUser = LocalUserManager.GetFirstLocalUser(); user.localUser.currentNetworkUser = user;
            user.bodyIndexPreference = BodyCatalog.FindBodyIndex(bodyName);
            ChooseChecked(user.localUser.userProfile, bodyName, choices);
            var select = new GameObject("CharacterSelectUI").AddComponent<RoR2.UI.CharacterSelectController>();
            new GameObject("LoadoutPanel").AddComponent<RoR2.UI.LoadoutPanelController>().transform.SetParent(select.transform, false);
            new GameObject("SurvivorMannequinDiorama").AddComponent<RoR2.SurvivorMannequins.SurvivorMannequinDioramaController>();
            lobbyUser = user; lobbyBody = bodyName; soundsSeen = AkSoundEngine.posted.Count;
        }

        // The lobby's part of a step: the local user's loadout choices; the mannequin shown once it stands.
        public void StepLobby(int frames, params string[] choices)
        {
            if (choices.Length > 0) ChooseChecked(lobbyUser.localUser.userProfile, lobbyBody, choices);
            for (int i = 0; i < frames; i++)
            {
                Host.Step();
                var slot = UnityEngine.Object.FindObjectOfType<RoR2.SurvivorMannequins.SurvivorMannequinSlotController>();
                if (!slot || !slot.mannequinInstanceTransform) continue;
                mannequin = slot.mannequinInstanceTransform;
            }
        }
        NetworkUser lobbyUser; string lobbyBody, runScene; Transform mannequin; int soundsSeen;

        // As the character select's Ready does: the lobby goes, a new run begins at the run's difficulty, and the lobby's survivor spawns from the loadout the lobby left.
        public CharacterBody Ready()
        {
            foreach (var o in UnityEngine.Object.FindObjectsOfType<RoR2.UI.CharacterSelectController>().Cast<Component>().Concat(UnityEngine.Object.FindObjectsOfType<RoR2.SurvivorMannequins.SurvivorMannequinDioramaController>()).Append(lobbyUser))
                UnityEngine.Object.Destroy(o.gameObject);
            Host.Step();
            StartRun(Difficulties[(int)Run.instance.selectedDifficulty]);
            SceneManager.LoadScene(runScene);
            return Spawn(lobbyBody);
        }

        // One lobby line: the loadout panel's row labels, the mannequin's hull, turret, paint, glow and texture, its stat sign, and the sounds played.
        public string LobbyStatus()
        {
            var panel = UnityEngine.Object.FindObjectOfType<RoR2.UI.LoadoutPanelController>();
            var rows = string.Join(",", panel.rows.Select(r => r.rowPanelTransform.GetComponentInChildren<RoR2.UI.HGTextMeshProUGUI>().text));
            var sounds = AkSoundEngine.posted.Skip(soundsSeen).ToList(); soundsSeen = AkSoundEngine.posted.Count;
            var line = $"t={Time.time:0.00} lobby rows={rows}";
            var config = mannequin ? mannequin.GetComponent<Modules.Components.BasicTank.TankConfiguration>() : null;
            if (config)
            {
                var mesh = mannequin.GetComponent<Modules.Components.BasicTank.MeshRuntime>();
                var color = mannequin.GetComponent<Modules.Components.ColorRuntime>();
                string C(Color c) => $"({c.r:0.##},{c.g:0.##},{c.b:0.##})";
                string Shown(Component c) => c && c.gameObject.activeInHierarchy ? c.name : "-";
                var painted = new MaterialPropertyBlock();
                color.configurableModels.FirstOrDefault()?.renderer.GetPropertyBlock(painted);
                line += $" display={mannequin.name} hull={Shown(mesh.currentActiveHull)} turret={Shown(mesh.currentActiveTurret)}"
                    + $" primary={Shown(mesh.currentActivePrimary ? mesh.currentActivePrimary.transform : null)} cannon={Shown(mesh.currentActiveCannon ? mesh.currentActiveCannon.transform : null)}"
                    + $" paint={C(painted.GetColor("_Color"))} glow={C(painted.GetColor("_EmColor"))} texture={(painted.GetTexture("_MainTex") ? painted.GetTexture("_MainTex").name : "-")}";
                var sign = mannequin.GetComponentInChildren<Modules.Components.Lobby.StatSignBase>(true);
                if (sign) line += " sign=" + string.Join(",", new[] { sign.healthStat, sign.armorStat, sign.speedStat, sign.enginePowerStat, sign.thrustPowerStat, sign.fuelStat, sign.weightStat }
                    .Select(b => b.gameObject.name.ToLowerInvariant() + ":" + b.number.text + b.bonus.text));
            }
            var loadout = lobbyUser.localUser.userProfile.loadout.bodyLoadoutManager;
            var bodyIndex = BodyCatalog.FindBodyIndex(lobbyBody);
            line += " loadout=" + string.Join(",", BodyCatalog.GetBodyPrefabSkillSlots(bodyIndex).Select((s, i) => loadout.GetSkillVariant(bodyIndex, i).ToString()));
            return line + (sounds.Count > 0 ? " sounds=" + string.Join(",", sounds) : "");
        }

        // Stands a monster (of the enemy team) at the given distance in front of the survivor and height above the ground, as a target to hit.
        public HealthComponent SpawnTarget(float distance, float health = 10000f, float height = 0f)
        {
            var pos = Body ? Body.transform.position + Body.transform.forward * distance : Vector3.forward * distance;
            var go = UnityEngine.Object.Instantiate(LegacyResourcesAPI.Load<GameObject>("Prefabs/CharacterBodies/LemurianBody"), new Vector3(pos.x, height, pos.z), Quaternion.identity);
            go.GetComponent<TeamComponent>().teamIndex = TeamIndex.Monster;
            var body = go.GetComponent<CharacterBody>();
            body.baseMaxHealth = health; body.levelMaxHealth = 0f; body.baseRegen = 0f; body.levelRegen = 0f;
            body.RecalculateStats();
            targets.Add(go.GetComponent<HealthComponent>());
            targets[targets.Count - 1].health = body.maxHealth;
            return targets[targets.Count - 1];
        }

        // As the combat director does with a chosen card: spawns a monster from the first card the mod handed to DirectorAPI, at the given distance in front of the survivor.
        public CharacterMaster SpawnMonster(float distance)
        {
            var card = R2API.DirectorAPI.AddedMonsters[0].Card.spawnCard;
            var pos = Body.transform.position + Body.transform.forward * distance;
            var master = card.DoSpawn(new Vector3(pos.x, 0f, pos.z), Quaternion.LookRotation(-Body.transform.forward), new DirectorSpawnRequest(card) { teamIndexOverride = TeamIndex.Monster }).spawnedInstance.GetComponent<CharacterMaster>();
            monsters.Add(master);
            return master;
        }
        readonly List<CharacterMaster> monsters = new List<CharacterMaster>();

        // As picking it up does: gives the survivor the named item; returns the item displays its model then shows, each with the child it sits on.
        public string Give(string item, int count = 1)
        {
            Body.inventory.GiveItem(ItemCatalog.GetItemDef(ItemCatalog.FindItemIndex(item)) ?? throw new ArgumentException("no item named " + item), count);
            var model = Body.modelLocator.modelTransform;
            var displays = model.GetComponent<CharacterModel>().itemDisplayRuleSet.keyAssetRuleGroups.SelectMany(g => g.displayRuleGroup.rules).Where(r => r.followerPrefab).Select(r => r.followerPrefab.name + "(Clone)").ToList();
            var pairs = model.GetComponent<ChildLocator>().transformPairs;
            return "displays=" + string.Join(",", model.GetComponentsInChildren<Transform>().Where(t => displays.Contains(t.name)).Select(t => t.name.Replace("(Clone)", "") + "@" + (pairs.FirstOrDefault(p => p.transform == t.parent).name ?? t.parent.name)));
        }

        // Has the standing target hit the survivor for that damage, through TakeDamage with the target as attacker.
        public void Hit(float damage)
        {
            var attacker = targets.FirstOrDefault(t => t && t.alive);
            Body.healthComponent.TakeDamage(new DamageInfo { damage = damage, attacker = attacker ? attacker.gameObject : null, position = Body.transform.position });
        }

        // The run's difficulties, in the game's order (Drizzle is DifficultyIndex.Easy); a run starts at Rainstorm unless the start is given another.
        public static readonly string[] Difficulties = { "Drizzle", "Rainstorm", "Monsoon" };

        // As the game does when a run starts: the run before ends and a new one begins at the named difficulty.
        public static void StartRun(string difficulty)
        {
            if (Run.instance) UnityEngine.Object.Destroy(Run.instance.gameObject);
            new GameObject("Run").AddComponent<Run>().selectedDifficulty = (DifficultyIndex)Array.IndexOf(Difficulties, difficulty);
        }

        // Ends the run as the game does, with the main ending ("win") or obliteration ("obliterate"): its game over and report, which the achievements waiting for it check.
        public void EndRun(string ending)
        {
            Run.instance.BeginGameOver(ending == "win" ? RoR2Content.GameEndings.MainEnding : ending == "obliterate" ? RoR2Content.GameEndings.ObliterationEnding : throw new ArgumentException("no ending " + ending));
        }

        GameObject FindPlayerPrefab() => UnityEngine.Object.FindObjectOfType<NetworkManagerConfiguration>().PlayerPrefab;

        // Steps frames with the inputs held: forward/back/left/right, jump, sprint, primary..special, the config's key names (horn, emote, hoverdescend) or any KeyCode.
        public void Step(int frames, params string[] held)
        {
            var bank = Body ? Body.GetComponent<InputBankTest>() : null;
            var keys = held.Select(KeyFor).Where(k => k != KeyCode.None).ToArray();
            for (int i = 0; i < frames; i++)
            {
                if (Body && bank)
                {
                    var raw = new Vector2((held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0), (held.Contains("forward") ? 1 : 0) - (held.Contains("back") ? 1 : 0));
                    bank.rawMoveData = raw;
                    bank.moveVector = Vector3.ClampMagnitude(new Vector3(raw.x, 0f, raw.y), 1f);
                    var aimed = targets.FirstOrDefault(t => t && t.alive);
                    bank.aimDirection = aimed ? (aimed.body.corePosition - Body.aimOrigin).normalized : Vector3.forward;
                    var cam = CameraRigController.instancesList.Count > 0 ? CameraRigController.instancesList[0].sceneCam : null;
                    if (cam) cam.transform.SetPositionAndRotation(Body.aimOrigin - bank.aimDirection * 8f, Quaternion.LookRotation(bank.aimDirection));
                    bank.jump.PushState(held.Contains("jump")); bank.sprint.PushState(held.Contains("sprint"));
                    bank.skill1.PushState(held.Contains("primary")); bank.skill2.PushState(held.Contains("secondary"));
                    bank.skill3.PushState(held.Contains("utility")); bank.skill4.PushState(held.Contains("special"));
                }
                Host.SetHeldKeys(keys);
                var before = Body ? Body.transform.position : Vector3.zero;
                Host.Step();
                if (Body) Speed = (Body.transform.position - before).magnitude / Time.deltaTime;
            }
        }

        KeyCode KeyFor(string name)
        {
            foreach (var def in Plugin.Config.Keys)
                if (Plugin.Config[def].BoxedValue is KeyboardShortcut k && def.Key.Replace(" ", "").Replace("Key", "").Equals(name, StringComparison.OrdinalIgnoreCase)) return k.MainKey;
            return Enum.TryParse(name, true, out KeyCode code) && !int.TryParse(name, out _) ? code : KeyCode.None;
        }

        // One status line: position, speed, health, fuel, each state machine's state, the projectiles, effects and sounds since the last line, the HUD's fuel bar and shown gauges,
        // money, the unlocks granted since the last line, and the targets' health.
        public string Status()
        {
            if (!Body) return $"t={Time.time:0.00} no body";
            var p = Body.transform.position;
            var fuel = Body.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == "TankFuel");
            var fuelText = fuel ? $" fuel={fuel.GetType().GetField("currentFuelAmount")?.GetValue(fuel):0.#}" : "";
            var hc = Body.healthComponent;
            var machines = string.Join(" ", Body.GetComponents<EntityStateMachine>().Select(m => $"{m.customName}={m.state?.GetType().Name}"));
            var proj = ProjectileManager.fired.Skip(projectilesSeen).Select(o => o ? o.name : "?").ToList();
            var fx = EffectManager.requested.Skip(effectsSeen).ToList();
            projectilesSeen = ProjectileManager.fired.Count; effectsSeen = EffectManager.requested.Count;
            var sounds = AkSoundEngine.posted.Skip(soundsSeen).ToList(); soundsSeen = AkSoundEngine.posted.Count;
            var cheese = Master.playerCharacterMasterController.networkUser.GetComponent<Modules.Components.CheesePlayerHandler>();
            var hud = cheese && cheese.fuelHud ? " fuelbar=" + cheese.fuelHud.Find("LevelDisplayRoot/ValueText").GetComponent<RoR2.UI.HGTextMeshProUGUI>().text : "";
            var gauges = cheese && cheese.myHUD ? cheese.myHUD.GetComponentsInChildren<Modules.Components.UI.ChargeBar>().Select(b => b.name + ":" + b.transform.Find("text").GetComponent<UnityEngine.UI.Text>().text).ToList() : new List<string>();
            var profile = LocalUserManager.GetFirstLocalUser().userProfile;
            var unlocked = UnlockableCatalog.unlockableDefs.Where(u => profile.HasUnlockable(u) && unlocksSeen.Add(u.cachedName)).Select(u => u.cachedName).ToList();
            return $"t={Time.time:0.00} pos=({p.x:0.##},{p.y:0.##},{p.z:0.##}) speed={Speed:0.##} hp={(hc ? hc.health : 0):0.#}/{(hc ? hc.fullHealth : 0):0.#}{fuelText} {machines}"
                + (proj.Count > 0 ? " projectiles=" + string.Join(",", proj) : "") + (fx.Count > 0 ? $" effects={fx.Count}" : "") + (sounds.Count > 0 ? " sounds=" + string.Join(",", sounds) : "")
                + hud + (gauges.Count > 0 ? " gauges=" + string.Join(",", gauges) : "") + (Master.money != 0 ? $" money={Master.money}" : "") + (unlocked.Count > 0 ? " unlocked=" + string.Join(",", unlocked) : "")
                + (targets.Count > 0 ? " targets=" + string.Join(",", targets.Select(t => t ? $"{t.health:0.#}" : "dead")) : "")
                + (monsters.Count > 0 ? " monsters=" + string.Join(",", monsters.Select(m => m ? m.GetBody() : null).Select(b => b ? $"{b.healthComponent.health:0.#}@({b.transform.position.x:0.#},{b.transform.position.z:0.#})" : "dead")) : "");
        }
    }
}
