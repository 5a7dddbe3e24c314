// Stand-in for RoR2's UI: HUD, experience bar, loadout panel, character select, text and tooltips, with no drawing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RoR2.UI
{
    public class HGTextMeshProUGUI : TMPro.TextMeshProUGUI { }

    public class LanguageTextMeshController : MonoBehaviour
    {
        public string token;
        public string formatArgs;
        public TMPro.TMP_Text textMeshPro;
        public void Start() { if (textMeshPro && token != null) textMeshPro.text = Language.GetString(token); }
    }

    public class MPEventSystem : UnityEngine.EventSystems.EventSystem
    {
        public LocalUser localUser = LocalUserManager.GetFirstLocalUser();
        protected void OnEnable() { if (current == null) current = this; }
    }

    public class HUD : MonoBehaviour
    {
        public static readonly List<HUD> instancesList = new List<HUD>();
        public GameObject mainContainer;
        public GameObject mainUIPanel;
        public ExpBar expBar;
        public GameObject targetBodyObject;
        public CharacterMaster targetMaster;
        public LocalUser localUserViewer;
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
        public string titleToken, bodyToken, overrideTitleText, overrideBodyText;
        public Color titleColor = Color.white, bodyColor = Color.white;
        public string titleText => string.IsNullOrEmpty(overrideTitleText) ? Language.GetString(titleToken) : overrideTitleText;
        public string bodyText => string.IsNullOrEmpty(overrideBodyText) ? Language.GetString(bodyToken) : overrideBodyText;
    }

    public class LoadoutPanelController : MonoBehaviour
    {
        public class Row
        {
            public LoadoutPanelController owner;
            public RectTransform rowPanelTransform;
            public RectTransform buttonContainerTransform;
            public readonly List<MonoBehaviour> buttons = new List<MonoBehaviour>();
        }

        public readonly List<Row> rows = new List<Row>();
        public BodyIndex displayBodyIndex = BodyIndex.None;
    }

    public class CharacterSelectController : MonoBehaviour
    {
        public SurvivorDef currentSurvivorDef;
        public LocalUser localUser;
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
        public enum OverridePriority { Skill, PrioritySkill }

        public class OverrideRequest : IDisposable
        {
            public readonly CharacterBody body;
            public readonly GameObject prefab;
            public readonly OverridePriority priority;
            public OverrideRequest(CharacterBody body, GameObject prefab, OverridePriority priority) { this.body = body; this.prefab = prefab; this.priority = priority; }
            public void Dispose() { }
        }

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
    }

    public class SurvivorMannequinDioramaController : MonoBehaviour
    {
        public SurvivorMannequinSlotController[] mannequinSlots = new SurvivorMannequinSlotController[0];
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
        public Camera uiCam;
        public GameObject target;
        public LocalUser localUserViewer;
        public bool doNotOverrideCameraState;
        public float fadeStartDistance = 1f;
        public float fadeEndDistance = 4f;
        protected void OnEnable() => instancesList.Add(this);
        protected void OnDisable() => instancesList.Remove(this);
    }
}
