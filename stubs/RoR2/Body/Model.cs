// Stand-in for RoR2's model parts: ModelLocator, ChildLocator, CharacterModel, ragdoll, hurt boxes, hit boxes, surfaces, camera params, aim animator and layer indices.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace RoR2
{
    public class ModelLocator : MonoBehaviour
    {
        [SerializeField] private Transform _modelTransform;
        public Transform modelBaseTransform;
        public ChildLocator modelChildLocator;
        public bool autoUpdateModelTransform = true, dontDetatchFromParent, normalizeToFloor;
        public float normalSmoothdampTime = 0.1f;
        public Vector3 currentNormal = Vector3.up, targetNormal = Vector3.up;
        private Vector3 normalSmoothdampVelocity;
        public event Action<Transform> onModelChanged;

        public Transform modelTransform
        {
            get => _modelTransform;
            set { _modelTransform = value; modelChildLocator = value ? value.GetComponent<ChildLocator>() : null; onModelChanged?.Invoke(value); }
        }
        public Transform modelParentTransform => modelBaseTransform ? modelBaseTransform : transform;

        public void Awake() { if (_modelTransform && !modelChildLocator) modelChildLocator = _modelTransform.GetComponent<ChildLocator>(); }

        public void UpdateTargetNormal()
        {
            targetNormal = Vector3.up;
            if (normalizeToFloor && Physics.Raycast(new Ray(transform.position + Vector3.up, Vector3.down), out RaycastHit hit, 4f)) targetNormal = hit.normal;
        }

        public void SmoothNormals(float deltaTime)
        {
            currentNormal = Vector3.SmoothDamp(currentNormal, targetNormal, ref normalSmoothdampVelocity, normalSmoothdampTime, float.PositiveInfinity, deltaTime);
            if (currentNormal == Vector3.zero) currentNormal = Vector3.up;
        }

        public void LateUpdate()
        {
            if (!autoUpdateModelTransform || !_modelTransform || !modelBaseTransform || dontDetatchFromParent) return;
            _modelTransform.SetPositionAndRotation(modelBaseTransform.position, modelBaseTransform.rotation);
        }
    }

    public class CharacterModel : MonoBehaviour
    {
        [Serializable]
        public struct RendererInfo
        {
            public Renderer renderer;
            public Material defaultMaterial;
            public ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays, ignoresMaterialOverrides;
        }

        public CharacterBody body;
        public RendererInfo[] baseRendererInfos = new RendererInfo[0];
        public bool autoPopulateLightInfos = true, forceUpdate;
        public ItemDisplayRuleSet itemDisplayRuleSet;
        public int invisibilityCount;

        private readonly Dictionary<UnityEngine.Object, List<GameObject>> shownItemDisplays = new Dictionary<UnityEngine.Object, List<GameObject>>();

        public void Start()
        {
            if (!body) body = GetComponentInParent<CharacterBody>();
            if (body && body.inventory) { body.inventory.onInventoryChanged += () => UpdateItemDisplay(body.inventory); UpdateItemDisplay(body.inventory); }
        }

        public void UpdateMaterials()
        {
            foreach (var info in baseRendererInfos)
                if (info.renderer && info.defaultMaterial && !info.ignoresMaterialOverrides) info.renderer.sharedMaterial = info.defaultMaterial;
            forceUpdate = false;
        }

        public void DisableAllItemDisplays()
        {
            foreach (var shown in shownItemDisplays.Values) foreach (var o in shown) if (o) Destroy(o);
            shownItemDisplays.Clear();
        }

        // Shows the rule set's parented prefabs under the named children for each item held (or the equipment carried), and takes them away when it goes.
        public void UpdateItemDisplay(Inventory inventory)
        {
            if (!itemDisplayRuleSet || !inventory) return;
            var locator = GetComponent<ChildLocator>();
            foreach (var group in itemDisplayRuleSet.keyAssetRuleGroups)
            {
                if (!group.keyAsset) continue;
                bool held = group.keyAsset is ItemDef item ? inventory.GetItemCount(item) > 0 : group.keyAsset is EquipmentDef eq && inventory.currentEquipmentIndex == eq.equipmentIndex;
                if (held == shownItemDisplays.ContainsKey(group.keyAsset)) continue;
                if (!held) { foreach (var o in shownItemDisplays[group.keyAsset]) if (o) Destroy(o); shownItemDisplays.Remove(group.keyAsset); continue; }
                var shown = shownItemDisplays[group.keyAsset] = new List<GameObject>();
                foreach (var rule in group.displayRuleGroup.rules ?? new ItemDisplayRule[0])
                {
                    var parent = locator ? locator.FindChild(rule.childName) : null;
                    // This stub skips every rule type other than ParentedPrefab; the game also
                    // applies limb-mask rules.
                    if (rule.ruleType != ItemDisplayRuleType.ParentedPrefab || !rule.followerPrefab || !parent) continue;
                    var o = Instantiate(rule.followerPrefab, parent);
                    o.transform.localPosition = rule.localPos; o.transform.localEulerAngles = rule.localAngles; o.transform.localScale = rule.localScale;
                    shown.Add(o);
                }
            }
        }
    }

    public class RagdollController : MonoBehaviour
    {
        public Transform[] bones = new Transform[0];
        /// <summary>
        /// In this stub the body is empty, so nothing falls limp and the force is ignored; the
        /// game's controller turns on physics for the bones and applies the force.
        /// </summary>
        public void BeginRagdoll(Vector3 force) { }
    }

    public class VehicleSeat : MonoBehaviour { }

    public class NormalizeParticleScale : MonoBehaviour
    {
        public ParticleSystem particleSystem;
        public bool normalizeWithSkinnedMeshRendererInstead;
    }

    public class SurfaceDef : ScriptableObject { public Color approximateColor; }

    public static class SurfaceDefProvider
    {
        static SurfaceDef ground;

        // The plain ground is the only surface the stand-in has: one grey surface.
        public static SurfaceDef GetObjectSurfaceDef(Collider collider, Vector3 position)
        {
            if (collider == null || collider != Physics.ground) return null;
            if (!ground) { ground = ScriptableObject.CreateInstance<SurfaceDef>(); ground.approximateColor = Color.gray; }
            return ground;
        }
    }

    public class HurtBox : MonoBehaviour
    {
        public enum DamageModifier { Normal }

        public HealthComponent healthComponent;
        public HurtBoxGroup hurtBoxGroup;
        public bool isBullseye;
        public DamageModifier damageModifier;
        public short indexInGroup = -1;
        public Collider collider;

        public void Awake() { if (!collider) collider = GetComponent<Collider>(); }
    }

    public class HurtBoxGroup : MonoBehaviour
    {
        public HurtBox[] hurtBoxes = new HurtBox[0];
        public HurtBox mainHurtBox;
        public int bullseyeCount;
    }

    public class HitBox : MonoBehaviour { }

    public class HitBoxGroup : MonoBehaviour
    {
        public string groupName;
        public HitBox[] hitBoxes = new HitBox[0];
    }

    public class AimAnimator : MonoBehaviour
    {
        public enum AimType { Smart }
        public float pitchRangeMax = 70f, yawRangeMax = 135f, pitchGiveupRange, yawGiveupRange;
        public AimType aimType;
    }

    public struct BlendableFloat
    {
        public float value, alpha;
        public static implicit operator BlendableFloat(float value) => new BlendableFloat { value = value, alpha = 1f };
    }

    public struct BlendableVector3
    {
        public Vector3 value;
        public float alpha;
        public static implicit operator BlendableVector3(Vector3 value) => new BlendableVector3 { value = value, alpha = 1f };
    }

    [Serializable]
    public struct CharacterCameraParamsData
    {
        public BlendableFloat minPitch, maxPitch, pivotVerticalOffset, wallCushion, fov;
        public BlendableVector3 idealLocalCameraPos;
        public static CharacterCameraParamsData basic = new CharacterCameraParamsData { minPitch = -70f, maxPitch = 70f, pivotVerticalOffset = 1.6f, idealLocalCameraPos = new Vector3(0f, 0f, -12f), wallCushion = 0.1f, fov = 60f };
    }

    public class CharacterCameraParams : ScriptableObject
    {
        public CharacterCameraParamsData data = CharacterCameraParamsData.basic;
    }

    public class CameraTargetParams : MonoBehaviour
    {
        public enum AimType { Standard, Aura }

        public struct CameraParamsOverrideHandle
        {
            public CameraParamsOverride target;
            public bool isValid => target != null;
        }

        public struct CameraParamsOverrideRequest
        {
            public CharacterCameraParamsData cameraParamsData;
            public float priority;
        }

        public class CameraParamsOverride
        {
            public CharacterCameraParamsData cameraParamsData;
            public float priority, enterTransitionDuration;
        }

        public CharacterCameraParams cameraParams;
        public Transform cameraPivotTransform;
        public AimType currentAimType;
        public readonly List<CameraParamsOverride> cameraParamsOverrides = new List<CameraParamsOverride>();

        public CameraParamsOverrideHandle AddParamsOverride(CameraParamsOverrideRequest request, float transitionDuration = 0.2f)
        {
            var o = new CameraParamsOverride { cameraParamsData = request.cameraParamsData, priority = request.priority, enterTransitionDuration = transitionDuration };
            cameraParamsOverrides.Add(o);
            return new CameraParamsOverrideHandle { target = o };
        }

        public CameraParamsOverrideHandle RemoveParamsOverride(CameraParamsOverrideHandle handle, float transitionDuration = 0.2f)
        {
            if (handle.target != null) cameraParamsOverrides.Remove(handle.target);
            return default;
        }

        public void RequestAimType(AimType aimType) => currentAimType = aimType;
    }

    public struct LayerIndex
    {
        public int intVal;
        public LayerIndex(int intVal) { this.intVal = intVal; }
        public LayerMask mask => intVal >= 0 ? 1 << intVal : 0;

        public static readonly LayerIndex water = new LayerIndex(4), world = new LayerIndex(11), debris = new LayerIndex(10),
            projectile = new LayerIndex(14), entityPrecise = new LayerIndex(23);

        public static class CommonMasks
        {
            public static readonly LayerMask bullet = world.mask.value | entityPrecise.mask.value;
            public static readonly LayerMask laser = world.mask.value;
        }
    }
}

public class ChildLocator : MonoBehaviour
{
    [Serializable]
    public struct NameTransformPair { public string name; public Transform transform; }

    public NameTransformPair[] transformPairs = new NameTransformPair[0];

    public int FindChildIndex(string childName) => Array.FindIndex(transformPairs, p => p.name == childName);
    public Transform FindChild(string childName) => FindChild(FindChildIndex(childName));
    public Transform FindChild(int childIndex) => childIndex >= 0 && childIndex < transformPairs.Length ? transformPairs[childIndex].transform : null;
}
