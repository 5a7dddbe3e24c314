// Stand-in for RoR2's UI: HUD, experience bar, loadout panel, character select with its mannequins, text and tooltips, with no drawing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RoR2.UI
{
    public class HGTextMeshProUGUI : TMPro.TextMeshProUGUI { }

    public class MPEventSystem : UnityEngine.EventSystems.EventSystem
    {
        public LocalUser localUser = LocalUserManager.GetFirstLocalUser();
        protected void OnEnable() { if (current == null) current = this; }
    }

    public class HUD : MonoBehaviour
    {
        public static readonly List<HUD> instancesList = new List<HUD>();
        public GameObject mainContainer;
        public ExpBar expBar;
        public CharacterMaster targetMaster;
        // Builds what the game's HUD prefab holds and the mod reads: the experience cluster (level text, buff row, experience bar).
        protected void Awake()
        {
            if (expBar) return;
            mainContainer = Part("MainContainer", transform).gameObject;
            var cluster = Part("ExpCluster", mainContainer.transform);
            var level = Part("LevelDisplayRoot", cluster);
            Part("PrefixText", level).gameObject.AddComponent<HGTextMeshProUGUI>();
            level.gameObject.AddComponent<LevelText>().targetText = Part("ValueText", level).gameObject.AddComponent<HGTextMeshProUGUI>();
            Part("BuffDisplayRoot", cluster);
            expBar = Part("ExpBarRoot", cluster).gameObject.AddComponent<ExpBar>();
            expBar.fillRectTransform = Part("FillPanel", Part("ShrunkenRoot", expBar.transform));
            expBar.fillRectTransform.gameObject.AddComponent<UnityEngine.UI.Image>();
        }
        static RectTransform Part(string name, Transform parent)
        {
            var t = new GameObject(name).AddComponent<RectTransform>();
            t.SetParent(parent, false);
            return t;
        }
        protected void OnEnable() => instancesList.Add(this);
        protected void OnDisable() => instancesList.Remove(this);
    }

    public class ExpBar : MonoBehaviour { public RectTransform fillRectTransform; }
    public class LevelText : MonoBehaviour { public TMPro.TextMeshProUGUI targetText; }

    public class TooltipProvider : MonoBehaviour
    {
    }

    public class LoadoutPanelController : MonoBehaviour
    {
        public class Row
        {
            public LoadoutPanelController owner;
            public RectTransform rowPanelTransform;
            public RectTransform buttonContainerTransform;
        }

        public readonly List<Row> rows = new List<Row>();
        public BodyIndex displayBodyIndex = BodyIndex.None;
        BodyIndex builtFor = BodyIndex.None;

        // Rebuilds the rows when the body shown changes: one per skill slot of the body, then the skin row, each labelled.
        protected void Update()
        {
            if (builtFor == displayBodyIndex) return;
            builtFor = displayBodyIndex;
            foreach (var row in rows) if (row.rowPanelTransform) Destroy(row.rowPanelTransform.gameObject);
            rows.Clear();
            var body = BodyCatalog.GetBodyPrefab(displayBodyIndex);
            if (!body) return;
            var locator = body.GetComponent<SkillLocator>();
            foreach (var slot in BodyCatalog.GetBodyPrefabSkillSlots(displayBodyIndex))
            {
                var kind = locator ? locator.FindSkillSlot(slot) : SkillSlot.None;
                AddRow(kind == SkillSlot.None ? "Misc" : kind.ToString());
            }
            AddRow("Skin");
        }

        void AddRow(string label)
        {
            var panel = new GameObject("LoadoutPanelRow").AddComponent<RectTransform>();
            panel.SetParent(transform, false);
            var text = new GameObject("SlotLabel").AddComponent<RectTransform>();
            text.SetParent(panel, false);
            text.gameObject.AddComponent<HGTextMeshProUGUI>().text = label;
            // The button container stays empty here, while the game's loadout panel fills each row
            // with a button for each choice.
            var buttons = new GameObject("ButtonContainer").AddComponent<RectTransform>();
            buttons.SetParent(panel, false);
            rows.Add(new Row { owner = this, rowPanelTransform = panel, buttonContainerTransform = buttons });
        }
    }

    public class CharacterSelectController : MonoBehaviour
    {
        public SurvivorDef currentSurvivorDef;
        public LocalUser localUser;

        // Shows the local user's chosen survivor and points the loadout panel at its body.
        protected void Update()
        {
            if (localUser == null) localUser = LocalUserManager.GetFirstLocalUser();
            var user = localUser?.currentNetworkUser;
            if (!user) return;
            currentSurvivorDef = SurvivorCatalog.GetSurvivorDef(SurvivorCatalog.GetSurvivorIndexFromBodyIndex(user.bodyIndexPreference));
            var panel = GetComponentInChildren<LoadoutPanelController>(true);
            if (panel) panel.displayBodyIndex = user.bodyIndexPreference;
        }
    }

    public class PauseScreenController : MonoBehaviour
    {
        public static readonly List<PauseScreenController> instancesList = new List<PauseScreenController>();
        public static bool paused => instancesList.Count > 0;
        protected void OnEnable() => instancesList.Add(this);
        protected void OnDisable() => instancesList.Remove(this);
    }

    public static class CrosshairUtils
    {
        public enum OverridePriority { Skill }

        public class OverrideRequest : IDisposable
        {
            public readonly CharacterBody body;
            public readonly GameObject prefab;
            public readonly OverridePriority priority;
            public OverrideRequest(CharacterBody body, GameObject prefab, OverridePriority priority) { this.body = body; this.prefab = prefab; this.priority = priority; }
            public void Dispose() { }
        }

        /// <summary>
        /// This only records the request and changes no crosshair, and disposing it does nothing;
        /// in the game the override is applied to the body and stays until the request is disposed.
        /// </summary>
        public static OverrideRequest RequestOverrideForBody(CharacterBody body, GameObject crosshairPrefab, OverridePriority priority) => new OverrideRequest(body, crosshairPrefab, priority);
    }
}

namespace RoR2.SurvivorMannequins
{
    public class SurvivorMannequinSlotController : MonoBehaviour
    {
        public NetworkUser networkUser;
        public Transform mannequinInstanceTransform;
        public SurvivorDef currentSurvivorDef;
        public Loadout currentLoadout = new Loadout();

        // Stands the user's chosen survivor's display prefab on the slot and keeps the user's loadout.
        protected void Update()
        {
            if (!networkUser) return;
            var def = SurvivorCatalog.GetSurvivorDef(SurvivorCatalog.GetSurvivorIndexFromBodyIndex(networkUser.bodyIndexPreference));
            if (def != currentSurvivorDef || (def && !mannequinInstanceTransform))
            {
                if (mannequinInstanceTransform) Destroy(mannequinInstanceTransform.gameObject);
                currentSurvivorDef = def;
                mannequinInstanceTransform = def && def.displayPrefab ? Instantiate(def.displayPrefab, transform).transform : null;
            }
            networkUser.localUser?.userProfile.loadout.Copy(currentLoadout);
        }
    }

    public class SurvivorMannequinDioramaController : MonoBehaviour
    {
        public SurvivorMannequinSlotController[] mannequinSlots = new SurvivorMannequinSlotController[0];

        // One slot per user in the lobby.
        protected void Update()
        {
            var users = NetworkUser.readOnlyInstancesList;
            if (mannequinSlots.Length < users.Count)
            {
                var slots = new List<SurvivorMannequinSlotController>(mannequinSlots);
                while (slots.Count < users.Count)
                {
                    var slot = new GameObject("MannequinSlot" + slots.Count).AddComponent<SurvivorMannequinSlotController>();
                    slot.transform.SetParent(transform, false);
                    slots.Add(slot);
                }
                mannequinSlots = slots.ToArray();
            }
            for (int i = 0; i < mannequinSlots.Length; i++) mannequinSlots[i].networkUser = i < users.Count ? users[i] : null;
        }
    }
}

namespace RoR2.CameraModes
{
    public abstract class CameraModeBase { }
}

namespace RoR2
{
    public class CameraRigController : MonoBehaviour
    {
        public static readonly List<CameraRigController> instancesList = new List<CameraRigController>();
        public Camera sceneCam;
        public GameObject target;
        public LocalUser localUserViewer;
        public bool doNotOverrideCameraState;
        public float fadeStartDistance = 1f;
        public float fadeEndDistance = 4f;
        protected void OnEnable() => instancesList.Add(this);
        protected void OnDisable() => instancesList.Remove(this);
    }
}
