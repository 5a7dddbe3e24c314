/*
 * Links a player's NetworkUser to the tank mod's lobby and in-run components, choosing its work
 * each frame by whether the active scene is named "lobby". In the lobby it walks the diorama's
 * mannequin slots. For each tank mannequin it pushes the owning handler's stored ids into that
 * mannequin's TankConfiguration, then refreshes those ids from the slot's loadout, so handlers
 * read and write each other's fields. It also relabels the local player's loadout rows. Outside
 * the lobby, once the user's current body maps to a tank, it wires itself into the body's
 * TankController and VisualRuntime, builds and refreshes a fuel cluster on the local HUD, and
 * handles root rotation. Start must run before Update because nearly every path reads myUser.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using RoR2;
using RoR2.Skills;
using TanksMod.Modules.Components.BasicTank;
using RoR2.UI;
using RoR2.SurvivorMannequins;
using RoR2.ExpansionManagement;
using JetBrains.Annotations;
using TMPro;
using UnityEngine.SceneManagement;
using R2API.Networking.Interfaces;
using RoR2.CharacterAI;
using TanksMod.Modules.Components.UI;

namespace TanksMod.Modules.Components
{
    /// <summary>
    /// Other handlers are reached through a slot's NetworkUser with GetComponent, and Start takes
    /// myUser from the same GameObject, so each handler sits beside exactly the NetworkUser it
    /// serves.
    /// </summary>
    public class CheesePlayerHandler : NetworkBehaviour
    {
        /// <summary>
        /// Null until Start runs; isTankIndexSelected, GetTankIndex, ExecuteInGameplay and
        /// SetIdsFromLoadout all dereference it.
        /// </summary>
        public NetworkUser myUser;
        public LocalUser localUser;

        /// <summary>
        /// Stays null until the master's resolvedBodyInstance exists; while null, ExecuteInGameplay
        /// only tries to fetch it and skips all linking work.
        /// </summary>
        [CanBeNull]
        public GameObject myTankBody;
        /// <summary>
        /// Written by whichever handler is iterating the diorama, not by this handler's own logic;
        /// GetTankIndex reads it while in the lobby.
        /// </summary>
        public BodyIndex myTankDisplaySlotBodyIndex;
        /// <summary>
        /// Set to a mapped index only for the local player and to None for everyone else, so
        /// ExecuteInMenu returns early on every non-local handler.
        /// </summary>
        public BodyIndex myTankDisplayBodyIndex;

        /// <summary>
        /// Recomputed at the top of every Update, and GetTankIndex branches on it.
        /// </summary>
        public bool isLobby = false;

        /// <summary>
        /// Skill-variant indices read back from the loadout by SetIdsFromLoadout and passed to
        /// TankConfiguration.SetConfiguration for this user's mannequin.
        /// </summary>
        public int currentBodyId;
        public SkillDef currentHull;
        public int currentTurretId;
        public int currentPrimaryId;
        public int currentSecondaryId;
        public int currentUtilityId;
        public int currentSpecialId;
        /// <summary>
        /// Unlike its neighbours this id comes from the body's skin index, not from a skill row.
        /// </summary>
        public int currentBodyColorId;
        public int currentGlowColorId;
        public int currentTextureId;

        /// <summary>
        /// Fetched lazily from the tank body; CreateCustomHud logs a warning and does nothing else
        /// while it is null.
        /// </summary>
        public TankController tank;
        /// <summary>
        /// Once found, it gets a back-reference to this handler through its sync field.
        /// </summary>
        public VisualRuntime visual;
        public ColorRuntime color;
        public MeshRuntime mesh;
        /// <summary>
        /// The mannequin's MeshRuntime, copied from its TankConfiguration during the diorama loop;
        /// SetIdsFromLoadout reads its currentActiveHull to enforce hull rules, and skips those
        /// rules while it is null.
        /// </summary>
        public MeshRuntime display_mesh;
        /// <summary>
        /// Cached after the first scene-wide search, so the search repeats only while no diorama
        /// controller has been found.
        /// </summary>
        public SurvivorMannequinDioramaController controller;
        /// <summary>
        /// Cached the same way; ExecuteInMenu runs only while it is present.
        /// </summary>
        public CharacterSelectController characterController;
        /// <summary>
        /// Searched for under the character select screen with inactive children included, so a
        /// hidden panel is still found.
        /// </summary>
        [CanBeNull]
        public LoadoutPanelController panel;
        public TooltipProvider[] bodyTips;
        public TooltipProvider[] turretTips;
        /// <summary>
        /// The first entry of HUD.instancesList, taken only on the local player.
        /// </summary>
        public HUD myHUD;
        /// <summary>
        /// Null means the next HUD call clones a new cluster; non-null means that call refreshes
        /// the existing clone.
        /// </summary>
        public Transform fuelHud;
        /// <summary>
        /// Follows the same create-then-refresh rule as fuelHud, but for the burn-rate cluster.
        /// </summary>
        public Transform burnRateHud;
        /// <summary>
        /// Holds the fill image of whichever cluster was refreshed last; cleared for non-local or
        /// AI-driven tanks.
        /// </summary>
        public Image fuelBarImage;

        //rotation
        Quaternion newRootRotation;

        /// <summary>
        /// Caches the user references and makes sure exactly one DeathRuntime is on this object
        /// before Update starts using them.
        /// </summary>
        void Start()
        {
            myUser = GetComponent<NetworkUser>();
            // The cast takes the local user bound to the currently active event system.
            localUser = ((MPEventSystem)UnityEngine.EventSystems.EventSystem.current).localUser;
            // The presence check stops a second DeathRuntime being added when one is already
            // attached.
            if (!GetComponent<DeathRuntime>()) gameObject.AddComponent<DeathRuntime>();
        }

        /// <summary>
        /// Each frame, this either refreshes lobby mannequins and menu labels or runs the in-run
        /// linking, depending on the scene name.
        /// </summary>
        void Update()
        {
            // A plain scene-name comparison, so any scene not named exactly "lobby" is treated as
            // gameplay.
            isLobby = SceneManager.GetActiveScene().name == "lobby";

            // Mannequin syncing runs on every handler, local or not, so every player's diorama is
            // updated by each handler in turn.
            if (isLobby)
            {
                //find cheese player controller manager object
                if (this.controller == null) this.controller = (SurvivorMannequinDioramaController)FindObjectOfType(typeof(SurvivorMannequinDioramaController));

                //find character select screen
                if(this.characterController == null) this.characterController = (CharacterSelectController)FindObjectOfType(typeof(CharacterSelectController));

                //fetch survior index from client, if client
                //the server doesnt care about client mannequins visuals
                if (this.isLocalPlayer) myTankDisplayBodyIndex = Helpers.GetTankIndex(this.myUser.bodyIndexPreference);
                else myTankDisplayBodyIndex = BodyIndex.None;

                //the controller needs to exist to do stuff, in theory server wont fail because of this
                if (this.controller != null)
                {
                    //Mannequins look at the _first_ instance for some reason
                    foreach (SurvivorMannequinSlotController node in this.controller.mannequinSlots)
                    {
                        // A slot qualifies only with a slot object, an owning network user and a
                        // spawned mannequin, so empty slots are skipped.
                        bool nodeHookCheck = false;
                        if (node &&
                            node.networkUser &&
                            node.mannequinInstanceTransform) nodeHookCheck = true;

                        if (nodeHookCheck == true)
                        {
                            // Taken for every qualifying slot, tank or not; the TankConfiguration
                            // check below is what filters out other survivors.
                            BodyIndex index = SurvivorCatalog.GetBodyIndexFromSurvivorIndex(node.currentSurvivorDef.survivorIndex);

                            if (node.networkUser.GetComponent<CheesePlayerHandler>())
                            {
                                CheesePlayerHandler target_CPHandler = node.networkUser.GetComponent<CheesePlayerHandler>();
                                // Only tank mannequins carry a TankConfiguration, so other
                                // survivors' mannequins stop here.
                                if (node.mannequinInstanceTransform.GetComponent<TankConfiguration>())
                                {
                                    // Must happen before SetIdsFromLoadout, because in the lobby
                                    // that method's GetTankIndex reads this slot index to choose
                                    // which row layout to use.
                                    target_CPHandler.myTankDisplaySlotBodyIndex = index;
                                    TankConfiguration tc = node.mannequinInstanceTransform.GetComponent<TankConfiguration>();
                                    tc.loadout = node.currentLoadout;
                                    // Assigned before SetIdsFromLoadout because that method checks
                                    // display_mesh before applying the hull restrictions.
                                    target_CPHandler.display_mesh = tc.mesh;
                                    // Uses the ids stored on the previous pass and refreshes them
                                    // only afterwards, so a loadout change reaches the mannequin
                                    // one frame later. Glow is passed before body colour, unlike
                                    // the field order.
                                    tc.SetConfiguration(target_CPHandler.currentBodyId
                                        , target_CPHandler.currentTurretId
                                        , target_CPHandler.currentPrimaryId
                                        , target_CPHandler.currentSecondaryId
                                        , target_CPHandler.currentUtilityId
                                        , target_CPHandler.currentSpecialId
                                        , target_CPHandler.currentGlowColorId
                                        , target_CPHandler.currentBodyColorId
                                        , target_CPHandler.currentTextureId
                                        );

                                    // Reads the slot's loadout into the owning handler's id
                                    // fields, which the next pass then feeds to SetConfiguration.
                                    target_CPHandler.SetIdsFromLoadout(node.currentLoadout);
                                }
                            }
                        }
                    }
                }

                //but the character select controller must exist to do stuff
                if (this.isTankIndexSelected() && this.characterController)
                {
                    // Row relabelling needs the character select screen, so it waits until that
                    // has been found.
                    ExecuteInMenu();
                }
            }
            else
            {
                //kinda a workaround to get mannequins to sync, network messaging doesnt work properly
                if (this.isTankIndexSelected())
                {
                    // Runs only while the user's current body maps to a tank index that equals
                    // their body preference.
                    ExecuteInGameplay();
                }
            }
        }

        /// <summary>
        /// True only when the mapped tank index is not None and equals the user's body preference.
        /// For example, a player whose current body is a tank they chose passes, while a player
        /// with no body yet gets None and fails.
        /// </summary>
        private bool isTankIndexSelected()
        {
            bool passCheck = false;
            if (this.GetTankIndex() != BodyIndex.None &&
                this.myUser.bodyIndexPreference == this.GetTankIndex()) passCheck = true;

            return passCheck;
        }

        /// <summary>
        /// In the lobby the raw index is the slot index written during the diorama loop; in a run
        /// it is the current body's index, or None before a body exists. Either way it is then
        /// mapped through Helpers.GetTankIndex.
        /// </summary>
        private BodyIndex GetTankIndex()
        {
            BodyIndex me = BodyIndex.None;
            if (isLobby) me = this.myTankDisplaySlotBodyIndex;
            else if (this.myUser.GetCurrentBody()) me = this.myUser.GetCurrentBody().bodyIndex;
            return Helpers.GetTankIndex(me);
        }

        /// <summary>
        /// Works in two stages: frames before the body resolves only try to fetch it, and the
        /// linking and HUD work begins on a later frame.
        /// </summary>
        private void ExecuteInGameplay()
        {
            if (this.myTankBody == null)
            {
                //retrieve my body?
                if (this.myUser.master != null)
                {
                    if (this.myUser.master.resolvedBodyInstance != null)
                    {
                        // Once set, this branch is not entered again, so the linking branch runs
                        // on every following frame.
                        this.myTankBody = this.myUser.master.resolvedBodyInstance;
                    }
                }
            }
            else
            {
                //fuse things
                if (this.tank == null)
                {
                    // Fetched once; the netID assignment further down dereferences it without its
                    // own null check.
                    this.tank = this.myTankBody.GetComponent<TankController>();
                }
                if (this.visual == null)
                {
                    // On the frame the VisualRuntime is found, the sync link is made by the later
                    // visual check rather than by this else branch.
                    this.visual = this.myTankBody.GetComponent<VisualRuntime>();
                }
                else
                {
                    //fuse cheese bits to the visual runtime
                    if (this.visual.sync == null) this.visual.sync = this;
                }

                if (this.color == null)
                {
                    this.color = this.myTankBody.GetComponent<ColorRuntime>();
                }

                //fuse tank bits to controller
                this.tank.netID = this.GetComponent<NetworkIdentity>();

                //fuse cheese bits to tank bits
                if (this.visual)
                {
                    // Gives the tank controller a back-reference to this handler, done only when a
                    // VisualRuntime exists.
                    this.tank.cheese = this;
                    this.visual.sync = this;
                }

                // HUD work is local-only, because other players' handlers have no HUD of their own
                // on this machine.
                if (this.isLocalPlayer)
                {
                    //set my hud camera
                    if (this.myHUD == null && HUD.instancesList != null)
                    {
                        // On the frame the HUD is found, the else branch is skipped, so
                        // CreateCustomHud first runs a frame later and then runs on every frame
                        // after that.
                        this.myHUD = HUD.instancesList[0];
                    }
                    else
                    {
                        CreateCustomHud();
                    }

                }

                //turn off humen colors
                if (this.myUser.master.GetBody().modelLocator.modelTransform.GetComponentInChildren<ColorRuntime>() != null)
                {
                    // Disables the colour driver found under the body's model so it no longer runs
                    // its own colouring.
                    ColorRuntime myHumenColors = this.myUser.master.GetBody().modelLocator.modelTransform.GetComponentInChildren<ColorRuntime>();
                    myHumenColors.enabled = false;
                }

                //rotation
                if(this.visual && this.visual.root)
                {
                    if (!this.isLocalPlayer)
                    {
                        // Remote copies ease toward the stored rotation. At 60 fps the blend
                        // factor is 25 × 1/60 ≈ 0.42, closing about 42% of the gap each frame;
                        // above 25 × deltaTime = 1 (below 25 fps) Lerp clamps and snaps.
                        this.visual.root.transform.rotation = Quaternion.Lerp(this.visual.root.transform.rotation, this.newRootRotation, 25f * Time.deltaTime);
                    }
                    else
                    {
                        // The owning client sends its own root rotation as a network command once
                        // per frame.
                        this.Cmd_SendRootRotationToServer(visual.root.transform.rotation);
                    }
                }
            }
        }

        /// <summary>
        /// Picks between three outcomes: warn and return without a tank controller, clear the fuel
        /// image for non-local or AI tanks, or build and refresh the fuel HUD for the local human
        /// player.
        /// </summary>
        private void CreateCustomHud()
        {
            if (this.tank == null)
            {
                Log.Warning("TankController not assigned, but will continue to partially work.");
            }
            else if (!this.isLocalPlayer || this.tank.ai != null)
            {
                // A tank with an AI reference gets no fuel bar, even on the local machine.
                this.fuelBarImage = null;
            }
            else
            {
                // The vanilla cluster is used only when neither supported HUD mod is flagged as
                // installed.
                bool addVanilla = true;

                if (TanksPlugin.is_BetterHudLite_Mod_Installed)
                {
                    // If both mods are flagged, this call creates fuelHud and the CleanerHud call
                    // below then refreshes that same clone in the same frame.
                    AddHudElementsTo_BetterHudLiteMod();
                    addVanilla = false;
                }

                if (TanksPlugin.is_CleanerHud_Mod_Installed)
                {
                    AddHudElementsTo_CleanerHudMod();
                    addVanilla = false;
                }

                // Only the fuel cluster is added here; the burn-rate cluster method is not called
                // on this path.
                if (addVanilla) AddFuelHudElementsTo_Vanilla();

                // Searches inactive children too, so a hidden crosshair is not duplicated; a new
                // one is created only while the tank's health component reports alive.
                if (!this.myHUD.GetComponentInChildren<TankCrosshair>(true) && this.tank.healthComponent.alive) this.tank.SetCrosshair(TankCrosshair.Create(this.myHUD.transform));
            }
        }

        /// <summary>
        /// The first call clones the experience-bar cluster next to the original and strips its
        /// level text, buff display and ExpBar so the game stops driving it. Each later call
        /// refreshes the clone's text and fill.
        /// </summary>
        private void AddFuelHudElementsTo_Vanilla()
        {
            if (this.fuelHud == null)
            {
                GameObject expClusterRootObject = this.myHUD.expBar.transform.parent.gameObject;
                // Cloned under the same parent as the experience cluster, so it inherits that
                // cluster's layout and child names.
                GameObject newClusterObject = Instantiate(expClusterRootObject, expClusterRootObject.transform.parent.transform);
                Destroy(newClusterObject.transform.Find("LevelDisplayRoot").GetComponent<LevelText>());
                Destroy(newClusterObject.transform.Find("BuffDisplayRoot").gameObject);
                // Removing ExpBar keeps the game from overwriting the fill that is set below.
                Destroy(newClusterObject.transform.Find("ExpBarRoot").GetComponent<ExpBar>());
                newClusterObject.gameObject.name = "FuelDisplayCluster";
                this.fuelHud = newClusterObject.transform;
            }
            else
            {
                // Both stay 0 when no tank body is known.
                float myCurrentFuel = 0f;
                float myCurrentMaxFuel = 0f;

                if (this.myTankBody != null)
                {
                    var tankController = this.myTankBody.GetComponent<TankController>();
                    myCurrentFuel = tankController.CurrentFuel();
                    // The bar's maximum comes from GetNewFuelAmount, not from a stored capacity
                    // field.
                    myCurrentMaxFuel = tankController.GetNewFuelAmount();
                }

                RectTransform fuelClusterRect = this.fuelHud.GetComponent<RectTransform>();
                // Depends on the cloned hierarchy keeping the experience cluster's child names
                // LevelDisplayRoot, PrefixText and ValueText.
                HGTextMeshProUGUI fuelClusterRootPrefixText = this.fuelHud.transform.Find("LevelDisplayRoot").Find("PrefixText").GetComponent<HGTextMeshProUGUI>();
                HGTextMeshProUGUI fuelClusterRootValueText = this.fuelHud.transform.Find("LevelDisplayRoot").Find("ValueText").GetComponent<HGTextMeshProUGUI>();
                RectTransform fuelClusterFillPanelTransform = this.fuelHud.transform.Find("ExpBarRoot").Find("ShrunkenRoot").Find("FillPanel").GetComponent<RectTransform>();
                this.fuelBarImage = fuelClusterFillPanelTransform.GetComponent<Image>();

                fuelClusterRect.pivot = new Vector3(0f, 0.6f);
                fuelClusterRootPrefixText.text = "Fuel:";
                // The "0" format rounds to a whole number, so 37.6 fuel shows as "38".
                fuelClusterRootValueText.text = myCurrentFuel.ToString("0");

                fuelClusterFillPanelTransform.anchoredPosition = Vector2.zero;
                fuelClusterFillPanelTransform.anchoredPosition3D = Vector3.zero;
                fuelClusterFillPanelTransform.anchorMin = new Vector2(0f, 0f);
                // Fill width is the fuel fraction written into anchorMax.x. For example, 30 fuel
                // out of 120 gives 0.25, so the fill stretches across a quarter of its parent.
                fuelClusterFillPanelTransform.anchorMax = new Vector2((myCurrentFuel / myCurrentMaxFuel), 1f);

                // With anchors stretched from 0 to the fraction, sizeDelta adds a fixed 1 by 1
                // unit on top of the anchored area.
                fuelClusterFillPanelTransform.sizeDelta = new Vector2(1f, 1f);
                fuelBarImage.color = Colors.fuelColor;
            }
        }

        /// <summary>
        /// Same create-then-refresh pattern as the fuel cluster, showing the absolute fuel burned
        /// against a fixed scale of 100.
        /// </summary>
        private void AddBurnRateHudElementsTo_Vanilla()
        {
            if (this.burnRateHud == null)
            {
                GameObject expClusterRootObject = this.myHUD.expBar.transform.parent.gameObject;
                GameObject newClusterObject = Instantiate(expClusterRootObject, expClusterRootObject.transform.parent.transform);
                Destroy(newClusterObject.transform.Find("LevelDisplayRoot").GetComponent<LevelText>());
                Destroy(newClusterObject.transform.Find("BuffDisplayRoot").gameObject);
                Destroy(newClusterObject.transform.Find("ExpBarRoot").GetComponent<ExpBar>());
                newClusterObject.gameObject.name = "FuelBurnRateDisplayCluster";
                this.burnRateHud = newClusterObject.transform;
            }
            else
            {
                float myCurrentBurnRate = 0f;
                float maxPossibleBurnRate = 0f;

                if (this.myTankBody != null)
                {
                    var tankController = this.myTankBody.GetComponent<TankController>();
                    // Abs makes a negative fuelBurned display the same as a positive one.
                    myCurrentBurnRate = Mathf.Abs(tankController.fuel.fuelBurned);

                    //find out what the boundaries can be.
                    //pretend it was 100%
                    maxPossibleBurnRate = 100f;
                }

                RectTransform fuelBurnClusterRect = this.burnRateHud.GetComponent<RectTransform>();
                HGTextMeshProUGUI fuelBurnClusterRootPrefixText = this.burnRateHud.transform.Find("LevelDisplayRoot").Find("PrefixText").GetComponent<HGTextMeshProUGUI>();
                HGTextMeshProUGUI fuelBurnClusterRootValueText = this.burnRateHud.transform.Find("LevelDisplayRoot").Find("ValueText").GetComponent<HGTextMeshProUGUI>();
                RectTransform fuelBurnClusterFillPanelTransform = this.burnRateHud.transform.Find("ExpBarRoot").Find("ShrunkenRoot").Find("FillPanel").GetComponent<RectTransform>();
                // Writes the same fuelBarImage field as the fuel cluster, so whichever cluster was
                // refreshed last is the one it refers to.
                this.fuelBarImage = fuelBurnClusterFillPanelTransform.GetComponent<Image>();

                fuelBurnClusterRect.pivot = new Vector3(0f, 0.6f);
                fuelBurnClusterRootPrefixText.text = "Fuel Burned:";
                fuelBurnClusterRootPrefixText.fontSize = 10f;
                // One decimal place, so 12.34 shows as "12.3".
                fuelBurnClusterRootValueText.text = myCurrentBurnRate.ToString("0.0");

                fuelBurnClusterFillPanelTransform.anchoredPosition = Vector2.zero;
                fuelBurnClusterFillPanelTransform.anchoredPosition3D = Vector3.zero;
                fuelBurnClusterFillPanelTransform.anchorMin = new Vector2(0f, 0f);
                // With the fixed scale, 25 burned gives a fill fraction of 0.25.
                fuelBurnClusterFillPanelTransform.anchorMax = new Vector2((myCurrentBurnRate / maxPossibleBurnRate), 1f);

                // Blends from grey toward the midpoint of red and yellow by the same fraction; at
                // 0.25 the colour sits a quarter of the way from grey to that orange.
                fuelBarImage.color = Color.Lerp(Color.grey, (Color.red + Color.yellow) / 2f, myCurrentBurnRate / maxPossibleBurnRate);
            }
        }

        //Allows me to link into similar hud scripts
        private void AddHudElementsTo_BetterHudLiteMod()
        {
            // Unlike the vanilla version, the buff display is left in place on the clone.
            if (this.fuelHud == null)
            {
                GameObject expClusterRootObject = this.myHUD.expBar.transform.parent.gameObject;
                GameObject newClusterObject = Instantiate(expClusterRootObject, expClusterRootObject.transform.parent.transform);
                Destroy(newClusterObject.transform.Find("LevelDisplayRoot").GetComponent<LevelText>());
                Destroy(newClusterObject.transform.Find("ExpBarRoot").GetComponent<ExpBar>());
                newClusterObject.gameObject.name = "FuelDisplayCluster";
                this.fuelHud = newClusterObject.transform;
            }
            else
            {
                float myCurrentFuel = 0f;
                float myCurrentMaxFuel = 0f;

                if (this.myTankBody != null)
                {
                    var tankController = this.myTankBody.GetComponent<TankController>();
                    myCurrentFuel = tankController.CurrentFuel();
                    myCurrentMaxFuel = tankController.GetNewFuelAmount();
                }

                RectTransform fuelClusterRect = this.fuelHud.GetComponent<RectTransform>();
                HGTextMeshProUGUI fuelClusterRootPrefixText = this.fuelHud.transform.Find("LevelDisplayRoot").Find("PrefixText").GetComponent<HGTextMeshProUGUI>();
                HGTextMeshProUGUI fuelClusterRootValueText = this.fuelHud.transform.Find("LevelDisplayRoot").Find("ValueText").GetComponent<HGTextMeshProUGUI>();
                RectTransform fuelClusterFillPanelTransform = this.fuelHud.transform.Find("ExpBarRoot").Find("ShrunkenRoot").Find("FillPanel").GetComponent<RectTransform>();
                this.fuelBarImage = fuelClusterFillPanelTransform.GetComponent<Image>();

                fuelClusterRect.pivot = new Vector3(0f, 0.6f);
                fuelClusterRootPrefixText.text = "Fuel:";
                fuelClusterRootValueText.text = myCurrentFuel.ToString("0");

                fuelClusterFillPanelTransform.anchoredPosition = Vector2.zero;
                fuelClusterFillPanelTransform.anchoredPosition3D = Vector3.zero;
                fuelClusterFillPanelTransform.anchorMin = new Vector2(0f, 0f);
                fuelClusterFillPanelTransform.anchorMax = new Vector2((myCurrentFuel / myCurrentMaxFuel), 1f);

                fuelClusterFillPanelTransform.sizeDelta = new Vector2(1f, 1f);
                fuelBarImage.color = Colors.fuelColor;
            }
        }

        //allows me to link into similar hud scripts
        private void AddHudElementsTo_CleanerHudMod()
        {
            // Hides the clone's buff display with SetActive(false) instead of destroying it.
            if (this.fuelHud == null)
            {
                GameObject expClusterRootObject = this.myHUD.expBar.transform.parent.gameObject;
                GameObject newClusterObject = Instantiate(expClusterRootObject, expClusterRootObject.transform.parent.transform);
                Destroy(newClusterObject.transform.Find("LevelDisplayRoot").GetComponent<LevelText>());
                newClusterObject.transform.Find("BuffDisplayRoot").gameObject.SetActive(false);
                Destroy(newClusterObject.transform.Find("ExpBarRoot").GetComponent<ExpBar>());
                newClusterObject.gameObject.name = "FuelDisplayCluster";
                this.fuelHud = newClusterObject.transform;
            }
            else
            {
                float myCurrentFuel = 0f;
                float myCurrentMaxFuel = 0f;

                if (this.myTankBody != null)
                {
                    var tankController = this.myTankBody.GetComponent<TankController>();
                    myCurrentFuel = tankController.CurrentFuel();
                    myCurrentMaxFuel = tankController.GetNewFuelAmount();
                }

                RectTransform fuelClusterRect = this.fuelHud.GetComponent<RectTransform>();
                HGTextMeshProUGUI fuelClusterRootPrefixText = this.fuelHud.transform.Find("LevelDisplayRoot").Find("PrefixText").GetComponent<HGTextMeshProUGUI>();
                HGTextMeshProUGUI fuelClusterRootValueText = this.fuelHud.transform.Find("LevelDisplayRoot").Find("ValueText").GetComponent<HGTextMeshProUGUI>();
                RectTransform fuelClusterFillPanelTransform = this.fuelHud.transform.Find("ExpBarRoot").Find("ShrunkenRoot").Find("FillPanel").GetComponent<RectTransform>();
                this.fuelBarImage = fuelClusterFillPanelTransform.GetComponent<Image>();

                fuelClusterRect.pivot = new Vector3(0f, 0.6f);
                fuelClusterRootPrefixText.text = "Fuel:";
                fuelClusterRootValueText.text = myCurrentFuel.ToString("0");

                fuelClusterFillPanelTransform.anchoredPosition = Vector2.zero;
                fuelClusterFillPanelTransform.anchoredPosition3D = Vector3.zero;
                fuelClusterFillPanelTransform.anchorMin = new Vector2(0f, 0f);
                fuelClusterFillPanelTransform.anchorMax = new Vector2((myCurrentFuel / myCurrentMaxFuel), 1f);

                fuelClusterFillPanelTransform.sizeDelta = new Vector2(1f, 1f);
                fuelBarImage.color = Colors.fuelColor;
            }
        }

        #region Skins and Masteries
        /// <summary>
        /// Relabels the local player's loadout rows by position, using the row ids of whichever
        /// tank layout matches the display index.
        /// </summary>
        private void ExecuteInMenu()
        {
            //fetch the panel
            if (this.panel == null) this.panel = this.characterController.GetComponentInChildren<LoadoutPanelController>(true);

            // Non-local handlers always have None here, so only the local player's handler touches
            // the panel.
            if (this.myTankDisplayBodyIndex == BodyIndex.None) return;

            if (this.panel != null)
            {

                // The basic tank layout has an engine row; the extra tank layout below has none.
                if (this.myTankDisplayBodyIndex == Helpers.GetBasicTankIndex())
                {
                    int bodyRow = StaticLoadouts.bodyRowId;
                    int turretRow = StaticLoadouts.turretRowId;
                    int engineRow = StaticLoadouts.enginePassiveRowId;
                    int glowRow = StaticLoadouts.glowRowId;
                    int paintRow = StaticLoadouts.paintRowId;
                    int textureRow = StaticLoadouts.textureRowId;
                    // Copied to an array so each row can be matched by its index against the
                    // static row ids.
                    LoadoutPanelController.Row[] items = (this.panel.rows).ToArray();
                    for (int o = 0; o < items.Length; o++)
                    {
                        HGTextMeshProUGUI tempTextController = items[o].rowPanelTransform.GetComponentInChildren<HGTextMeshProUGUI>();
                        // Runs on every lobby frame, so CheckAndReplaceText is handed text it may
                        // already have replaced.
                        if (tempTextController != null && o == bodyRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Hull");
                        if (tempTextController != null && o == turretRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Turret");
                        if (tempTextController != null && o == engineRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Engine");
                        if (tempTextController != null && o == glowRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Glow");
                        if (tempTextController != null && o == paintRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Color");
                        if (tempTextController != null && o == textureRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Paint");
                    }
                }

                if (this.myTankDisplayBodyIndex == Helpers.GetBasicXtraTankIndex())
                {
                    int bodyRow = StaticXtraLoadouts.bodyRowId;
                    int turretRow = StaticXtraLoadouts.turretRowId;
                    int glowRow = StaticXtraLoadouts.glowRowId;
                    int paintRow = StaticXtraLoadouts.paintRowId;
                    int textureRow = StaticXtraLoadouts.textureRowId;
                    LoadoutPanelController.Row[] items = (this.panel.rows).ToArray();
                    for (int o = 0; o < items.Length; o++)
                    {
                        HGTextMeshProUGUI tempTextController = items[o].rowPanelTransform.GetComponentInChildren<HGTextMeshProUGUI>();
                        if (tempTextController != null && o == bodyRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Hull");
                        if (tempTextController != null && o == turretRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Turret");
                        if (tempTextController != null && o == glowRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Glow");
                        if (tempTextController != null && o == paintRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Color");
                        if (tempTextController != null && o == textureRow) tempTextController.text = Helpers.CheckAndReplaceText(tempTextController.text, "Paint");
                    }
                }
            }
        }

        /// <summary>
        /// Reads each skill row's variant index for the handler's tank type into the id fields. For
        /// the extra tank type it then also rewrites the local profile's loadout when the display
        /// hull forbids the chosen parts.
        /// </summary>
        private void SetIdsFromLoadout(Loadout myLoadout)
        {
            Loadout.BodyLoadoutManager bodyLoadoutManager = myLoadout.bodyLoadoutManager;

            if (this.GetTankIndex() == Helpers.GetBasicTankIndex())
            {
                // Variant indices come back as uint and are cast to int for the id fields.
                this.currentPrimaryId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.primaryRowId);
                this.currentSecondaryId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.secondaryRowId);
                this.currentUtilityId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.utilityRowId);
                this.currentSpecialId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.specialRowId);

                currentBodyId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.bodyRowId);
                currentTurretId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.turretRowId);
                currentGlowColorId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.glowRowId);
                // Body colour comes from the skin index, matching the note on currentBodyColorId.
                currentBodyColorId = (int)bodyLoadoutManager.GetSkinIndex(this.GetTankIndex());
                currentTextureId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticLoadouts.textureRowId);
            }

            if (this.GetTankIndex() == Helpers.GetBasicXtraTankIndex())
            {
                this.currentPrimaryId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.primaryRowId);
                this.currentSecondaryId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.secondaryRowId);
                this.currentUtilityId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.utilityRowId);
                this.currentSpecialId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.specialRowId);

                currentBodyId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.bodyRowId);
                currentTurretId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.turretRowId);
                currentGlowColorId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.glowRowId);
                currentBodyColorId = (int)bodyLoadoutManager.GetSkinIndex(this.GetTankIndex());
                currentTextureId = (int)bodyLoadoutManager.GetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.textureRowId);

                //This forces valid rows, and if it doesnt match the hull's allowances, it forces them back to their stockpot state
                if(display_mesh &&
                    this.myUser.localUser != null)
                {
                    //Check turret
                    RoR2.Loadout myCurrentLoadout = new RoR2.Loadout();
                    // The profile loadout is copied into a fresh Loadout, the copy is edited, and
                    // the whole copy is written back by SetLoadout below.
                    this.myUser.localUser.userProfile.loadout.Copy(myCurrentLoadout);

                    // A tank-destroyer hull must use the last turret variant; any other turret
                    // choice is reset to it.
                    if (this.display_mesh.currentActiveHull.tankDestroyer)
                    {
                        // The last variant is the family's length minus one; with 4 turret
                        // variants the required index is 3.
                        if (this.currentTurretId != BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.turretRowId].skillFamily.variants.Length - 1)
                        {
                            this.ForceSetLoadoutToEmpty(myCurrentLoadout, false, false, false, false, true);
                        }
                    }

                    // This hull name resets both primary and turret to their last variants,
                    // whatever was chosen.
                    if (this.display_mesh.currentActiveHull.name == "Truck_Kan")
                    {
                        this.ForceSetLoadoutToEmpty(myCurrentLoadout, true, false, false, false, true);
                    }

                    // On a hull that is not a tank destroyer, choosing the last turret variant
                    // forces the secondary to its last variant too.
                    if (this.currentTurretId == BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.turretRowId].skillFamily.variants.Length - 1)
                    {
                        if (!this.display_mesh.currentActiveHull.tankDestroyer)
                        {
                            if (this.currentSecondaryId != BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.secondaryRowId].skillFamily.variants.Length - 1)
                            {
                                this.ForceSetLoadoutToEmpty(myCurrentLoadout, false, true, false, false, false);
                            }
                        }
                    }

                    // Written back on every call that reaches here, even when no rule changed
                    // anything.
                    this.myUser.localUser.userProfile.SetLoadout(myCurrentLoadout);
                }
            }
        }

        /// <summary>
        /// Each true flag sets that row to its skill family's last variant. The row ids come from
        /// StaticXtraLoadouts and are used both as the loadout slot and as the index into the
        /// prefab's skill slots.
        /// </summary>
        private void ForceSetLoadoutToEmpty(RoR2.Loadout loadout, bool primary, bool secondary, bool utility, bool special, bool turret)
        {
            if(primary) loadout.bodyLoadoutManager.SetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.primaryRowId, (uint)(BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.primaryRowId].skillFamily.variants.Length - 1));
            if (secondary) loadout.bodyLoadoutManager.SetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.secondaryRowId, (uint)(BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.secondaryRowId].skillFamily.variants.Length - 1));
            if (utility) loadout.bodyLoadoutManager.SetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.utilityRowId, (uint)(BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.utilityRowId].skillFamily.variants.Length - 1));
            if (special) loadout.bodyLoadoutManager.SetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.specialRowId, (uint)(BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.specialRowId].skillFamily.variants.Length - 1));
            if (turret) loadout.bodyLoadoutManager.SetSkillVariant(this.GetTankIndex(), StaticXtraLoadouts.turretRowId, (uint)(BodyCatalog.GetBodyPrefabSkillSlots(this.GetTankIndex())[StaticXtraLoadouts.turretRowId].skillFamily.variants.Length - 1));
        }
        #endregion

        //send rotation to server
        [Command]
        void Cmd_SendRootRotationToServer(Quaternion rotation) {
        }

        //write any net info here
        public override bool OnSerialize(NetworkWriter writer, bool initialState)
        {
            //the docs say this is wrong but i dont know a better way
            return true;
        }

        //read any net info here
        public override void OnDeserialize(NetworkReader reader, bool initialState)
        {
            //the docs say this is wrong but i dont know a better way
        }

        //I decided not to do any more of these commands because theres not really a use for them
        //In TankController theres VehicleSeat custom network syncing, but its really not the same on both.

        //kills the related CharacterController, on all Computers, if they have authority to do so.
        private void Toggle_TankController_OnAll_AI(bool enabled)
        {
            // Scans every CharacterBody in the scene; only bodies whose master has a BaseAI
            // component are touched.
            foreach (CharacterBody cb in GameObject.FindObjectsOfType<CharacterBody>())
            {
                if (cb.master)
                {
                    if (cb.master.GetComponent<BaseAI>())
                    {
                        if (cb.GetComponent<TankController>())
                        {
                            if (enabled) Log.Warning(cb + ": Disabled TankController");
                            else Log.Warning(cb + ": Enabled TankController");
                            // The TankController's enabled flag is set to the argument as given.
                            cb.GetComponent<TankController>().enabled = enabled;
                        }
                    }
                }
            }
            if (enabled) Log.Warning("Enabled TankController on all AIs!");
            else Log.Warning("Disabled TankController on all AIs!");
        }

        //Disable MeshRuntime / VehicleRuntime on most objects that can go by AI. Not used.
        //I use this for testing clientside performance, but lag and framerate stutter and loadtimes seem to be more of a server-related issue
        private void Toggle_MeshRuntime_OnAll_Objects(bool enabled)
        {
            // No AI filter here, so every MeshRuntime in the scene is toggled, including those on
            // player bodies.
            foreach (MeshRuntime mrt in GameObject.FindObjectsOfType<MeshRuntime>())
            {
                if (enabled) Log.Warning(mrt + ": Disabled MeshRuntime");
                else Log.Warning(mrt + ": Enabled MeshRuntime");
                mrt.enabled = enabled;
            }
            if (enabled) Log.Warning("Enabled MeshRuntime on all AIs!");
            else Log.Warning("Disabled MeshRuntime on all AIs!");
        }

        private void Toggle_VisualRuntime_OnAll(bool enabled, bool disableGroundEffects)
        {
            // Toggles every VisualRuntime in the scene, player or AI.
            foreach (VisualRuntime vt in GameObject.FindObjectsOfType<VisualRuntime>())
            {
                if (enabled) Log.Warning(vt + ": Disabled VisualRuntime");
                else Log.Warning(vt + ": Enabled VisualRuntime");
                vt.enabled = enabled;
            }
            if (enabled) Log.Warning("Enabled VisualRuntime on all AIs!");
            else Log.Warning("Disabled VisualRuntime on all AIs!");
        }

        private void Toggle_ColorRuntime_OnAll(bool enabled)
        {
            // Toggles every ColorRuntime in the scene, player or AI.
            foreach (ColorRuntime colrt in GameObject.FindObjectsOfType<ColorRuntime>())
            {
                if (enabled) Log.Warning(colrt + ": Disabled ColorRuntime");
                else Log.Warning(colrt + ": Enabled ColorRuntime");
                colrt.enabled = enabled;
            }
            if (enabled) Log.Warning("Enabled ColorRuntime on all AIs!");
            else Log.Warning("Disabled ColorRuntime on all AIs!");
        }

        //kills the related ESM, on all Computers, if they have authority to do so.
        private void Toggle_EntityStateMachine_OnAll_AI(bool enabled)
        {
            // Uses the same AI filter as the TankController toggle: a body with a master that has
            // a BaseAI component.
            foreach (CharacterBody cb in GameObject.FindObjectsOfType<CharacterBody>())
            {
                if (cb.master)
                {
                    if (cb.master.GetComponent<BaseAI>())
                    {
                        // A body can hold several state machines, and each one is set to the given
                        // state.
                        foreach (EntityStateMachine esm in cb.GetComponents<EntityStateMachine>())
                        {
                            if (enabled) Log.Warning(cb + ": Disabled EntityStateMachine(s)");
                            else Log.Warning(cb + ": Enabled EntityStateMachine(s)");
                            esm.enabled = enabled;
                        }
                    }
                }
            }
            if (enabled) Log.Warning("Enabled EntityStateMachine(s) on all AIs!");
            else Log.Warning("Disabled EntityStateMachine(s) on all AIs!");
        }
    }
}
