// Stand-in for RoR2's CharacterMaster, Inventory, Loadout and the per-body stats the mod reads.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace RoR2
{
    public class CharacterMaster : NetworkBehaviour
    {
        public GameObject bodyPrefab;
        public TeamIndex teamIndex = TeamIndex.Player;
        public uint money;
        public Inventory inventory;
        public GameObject bodyInstanceObject;
        public Loadout loadout = new Loadout();
        public event Action<CharacterBody> onBodyStart;
        public static event Action<CharacterMaster> onStartGlobal;

        public GameObject resolvedBodyInstance => bodyInstanceObject;
        public PlayerCharacterMasterController playerCharacterMasterController => GetComponent<PlayerCharacterMasterController>();
        public Stats.PlayerStatsComponent playerStatsComponent => GetComponent<Stats.PlayerStatsComponent>();

        public void Awake()
        {
            loadout = loadout != null ? loadout.Clone() : new Loadout();
            if (!inventory) inventory = GetComponent<Inventory>();
            if (!inventory) inventory = gameObject.AddComponent<Inventory>();
        }

        public void Start() => onStartGlobal?.Invoke(this);

        public CharacterBody GetBody() => bodyInstanceObject ? bodyInstanceObject.GetComponent<CharacterBody>() : null;
        public GameObject GetBodyObject() => bodyInstanceObject;
        public void GiveMoney(uint amount) => money += amount;
        public void SetLoadoutServer(Loadout newLoadout) => newLoadout.Copy(loadout);

        /// <summary>
        /// This stub only instantiates the body locally; the game spawns it through the network
        /// server.
        /// </summary>
        public CharacterBody SpawnBody(Vector3 position, Quaternion rotation)
        {
            if (!bodyPrefab) return null;
            var obj = UnityEngine.Object.Instantiate(bodyPrefab, position, rotation);
            bodyInstanceObject = obj;
            var body = obj.GetComponent<CharacterBody>();
            if (!body) return null;
            body.master = this;
            if (body.teamComponent) body.teamComponent.teamIndex = teamIndex;
            ApplyLoadout(body);
            body.RecalculateStats();
            if (body.healthComponent) body.healthComponent.health = body.healthComponent.fullHealth;
            onBodyStart?.Invoke(body);
            return body;
        }

        public void ApplyLoadout(CharacterBody body)
        {
            var skills = body.GetComponents<GenericSkill>();
            for (int i = 0; i < skills.Length; i++)
            {
                var family = skills[i].skillFamily;
                if (!family || family.variants.Length == 0) continue;
                uint v = loadout.bodyLoadoutManager.GetSkillVariant(body.bodyIndex, i);
                if (v >= family.variants.Length) v = family.defaultVariantIndex;
                skills[i].SetBaseSkill(family.variants[v].skillDef);
            }
        }

    }

    public class MinionOwnership : NetworkBehaviour
    {
        public CharacterMaster ownerMaster;
    }

    public class Inventory : NetworkBehaviour
    {
        private Dictionary<ItemDef, int> items = new Dictionary<ItemDef, int>();
        public event Action onInventoryChanged;

        public void Awake() => items = new Dictionary<ItemDef, int>(items);

        public int GetItemCount(ItemDef itemDef) => itemDef && items.TryGetValue(itemDef, out int n) ? n : 0;
        public int GetItemCountPermanent(ItemDef itemDef) => GetItemCount(itemDef);
        public int GetTotalItemCountOfTier(ItemTier itemTier) { int n = 0; foreach (var p in items) if (p.Key && p.Key.tier == itemTier) n += p.Value; return n; }
        public EquipmentIndex currentEquipmentIndex = EquipmentIndex.None;
        public EquipmentIndex GetEquipmentIndex() => currentEquipmentIndex;
        public void GiveItem(ItemDef itemDef, int count = 1)
        {
            if (!itemDef || count <= 0) return;
            items[itemDef] = GetItemCount(itemDef) + count;
            onInventoryChanged?.Invoke();
        }
        public void RemoveItem(ItemDef itemDef, int count = 1)
        {
            if (!itemDef) return;
            items[itemDef] = Mathf.Max(0, GetItemCount(itemDef) - count);
            onInventoryChanged?.Invoke();
        }
    }

    public class Loadout
    {
        public class BodyLoadoutManager
        {
            internal readonly Dictionary<BodyIndex, Dictionary<int, uint>> skills = new Dictionary<BodyIndex, Dictionary<int, uint>>();
            internal readonly Dictionary<BodyIndex, uint> skins = new Dictionary<BodyIndex, uint>();

            public uint GetSkillVariant(BodyIndex bodyIndex, int skillSlot) => skills.TryGetValue(bodyIndex, out var d) && d.TryGetValue(skillSlot, out uint v) ? v : 0u;
            public void SetSkillVariant(BodyIndex bodyIndex, int skillSlot, uint skillVariant)
            {
                if (!skills.TryGetValue(bodyIndex, out var d)) skills[bodyIndex] = d = new Dictionary<int, uint>();
                d[skillSlot] = skillVariant;
            }
            public uint GetSkinIndex(BodyIndex bodyIndex) => skins.TryGetValue(bodyIndex, out uint v) ? v : 0u;
            public void SetSkinIndex(BodyIndex bodyIndex, uint skinIndex) => skins[bodyIndex] = skinIndex;
            public void Copy(BodyLoadoutManager dest)
            {
                dest.skills.Clear(); dest.skins.Clear();
                foreach (var p in skills) dest.skills[p.Key] = new Dictionary<int, uint>(p.Value);
                foreach (var p in skins) dest.skins[p.Key] = p.Value;
            }
        }

        public readonly BodyLoadoutManager bodyLoadoutManager = new BodyLoadoutManager();
        public void Copy(Loadout dest) => bodyLoadoutManager.Copy(dest.bodyLoadoutManager);
        public Loadout Clone() { var l = new Loadout(); Copy(l); return l; }
    }

}
