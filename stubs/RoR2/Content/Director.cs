// Stand-in for RoR2's spawn cards, director cards and the navigation enums they name.
using System;
using UnityEngine;

namespace RoR2.Navigation
{
    public class MapNodeGroup : MonoBehaviour
    {
        public enum GraphType { Ground, Air, Rail }
    }

    [Flags] public enum NodeFlags : byte { None = 0, NoCeiling = 1, TeleporterOK = 2, NoCharacterSpawn = 4, NoChestSpawn = 8, NoShrineSpawn = 16 }
}

namespace RoR2
{
    public enum HullClassification { Human, Golem, BeetleQueen, Count }

    public class SpawnCard : ScriptableObject
    {
        public GameObject prefab;
        public bool sendOverNetwork;
        public HullClassification hullSize;
        public Navigation.MapNodeGroup.GraphType nodeGraphType;
        public Navigation.NodeFlags requiredFlags;
        public Navigation.NodeFlags forbiddenFlags;
        public int directorCreditCost;
        public bool occupyPosition;

        public struct SpawnResult { public GameObject spawnedInstance; public DirectorSpawnRequest spawnRequest; public Vector3 position; public Quaternion rotation; public bool success; }

        // What the director does with a chosen card: spawns it at a placed position.
        public SpawnResult DoSpawn(Vector3 position, Quaternion rotation, DirectorSpawnRequest spawnRequest)
        {
            var result = Spawn(position, rotation, spawnRequest);
            spawnRequest?.onSpawnedServer?.Invoke(result);
            return result;
        }

        protected virtual SpawnResult Spawn(Vector3 position, Quaternion rotation, DirectorSpawnRequest spawnRequest)
        {
            var obj = prefab ? UnityEngine.Object.Instantiate(prefab, position, rotation) : null;
            return new SpawnResult { spawnedInstance = obj, spawnRequest = spawnRequest, position = position, rotation = rotation, success = obj };
        }
    }

    public class DirectorSpawnRequest
    {
        public SpawnCard spawnCard;
        public TeamIndex? teamIndexOverride;
        public Action<SpawnCard.SpawnResult> onSpawnedServer;
        public DirectorSpawnRequest(SpawnCard spawnCard) { this.spawnCard = spawnCard; }
    }

    public class CharacterSpawnCard : SpawnCard
    {
        public bool noElites;
        public bool forbiddenAsBoss;
        public SerializableLoadout loadout;
        public ItemCountPair[] itemsToGrant = new ItemCountPair[0];

        // Instantiates the master (a monster unless the request names a team) and spawns its body there.
        protected override SpawnResult Spawn(Vector3 position, Quaternion rotation, DirectorSpawnRequest spawnRequest)
        {
            var result = base.Spawn(position, rotation, spawnRequest);
            var master = result.spawnedInstance ? result.spawnedInstance.GetComponent<CharacterMaster>() : null;
            if (!master) return result;
            master.teamIndex = spawnRequest?.teamIndexOverride ?? TeamIndex.Monster;
            foreach (var pair in itemsToGrant) if (pair.itemDef) master.inventory.GiveItem(pair.itemDef, pair.count);
            master.SpawnBody(position, rotation);
            return result;
        }
    }

    [Serializable] public struct ItemCountPair { public ItemDef itemDef; public int count; }

    [Serializable] public class SerializableLoadout { }

    public class DirectorCore : MonoBehaviour
    {
        public enum MonsterSpawnDistance { Standard, Close, Far }
    }

    [Serializable]
    public class DirectorCard
    {
        public SpawnCard spawnCard;
        public int selectionWeight;
        public DirectorCore.MonsterSpawnDistance spawnDistance;
        public bool preventOverhead;
        public int minimumStageCompletions;
        public string requiredUnlockable;
        public string forbiddenUnlockable;
        public bool IsAvailable() => spawnCard != null && (Run.instance == null || Run.instance.stageClearCount >= minimumStageCompletions);
    }

    public class DirectorCardCategorySelection : ScriptableObject
    {
        [Serializable]
        public struct Category { public string name; public DirectorCard[] cards; public float selectionWeight; }

        public Category[] categories = new Category[0];

        public int AddCategory(string name, float selectionWeight)
        {
            Array.Resize(ref categories, categories.Length + 1);
            categories[categories.Length - 1] = new Category { name = name, cards = new DirectorCard[0], selectionWeight = selectionWeight };
            return categories.Length - 1;
        }

        public int AddCard(int categoryIndex, DirectorCard card)
        {
            if (categoryIndex < 0 || categoryIndex >= categories.Length) return -1;
            var cards = categories[categoryIndex].cards ?? new DirectorCard[0];
            Array.Resize(ref cards, cards.Length + 1);
            cards[cards.Length - 1] = card;
            categories[categoryIndex].cards = cards;
            return cards.Length - 1;
        }
    }

    public static class MasterSummon
    {
        public struct MasterSummonReport { public CharacterMaster leaderMasterInstance; public CharacterMaster summonMasterInstance; }
        public static event Action<MasterSummonReport> onServerMasterSummonGlobal;
        // The host's control: reports a summon as the game does when a master summons another.
        public static void ReportSummon(CharacterMaster leader, CharacterMaster summon) => onServerMasterSummonGlobal?.Invoke(new MasterSummonReport { leaderMasterInstance = leader, summonMasterInstance = summon });
    }
}

namespace RoR2.CharacterAI
{
    public class BaseAI : MonoBehaviour
    {
        public bool fullVision;
        public bool neverRetaliateFriendlies;
        public float enemyAttentionDuration = 5f;
        public MapNodeGroupType desiredSpawnNodeGraphType;
        public AISkillDriver[] skillDrivers = new AISkillDriver[0];
        public CharacterMaster master;
        public CharacterBody body;
        public enum MapNodeGroupType { Ground, Air }

        protected virtual void Awake() { master = GetComponent<CharacterMaster>(); skillDrivers = GetComponents<AISkillDriver>(); }
    }

    public class AISkillDriver : MonoBehaviour
    {
        public enum TargetType { CurrentEnemy, NearestFriendlyInSkillRange, CurrentLeader, Custom }
        public enum AimType { None, AtMoveTarget, AtCurrentEnemy, AtCurrentLeader, MoveDirection }
        public enum MovementType { Stop, ChaseMoveTarget, StrafeMovetarget, FleeMoveTarget }
        public enum ButtonPressType { Hold, Abstain, TapContinuous }

        public string customName;
        public SkillSlot skillSlot = SkillSlot.None;
        public Skills.SkillDef requiredSkill;
        public bool requireSkillReady;
        public bool requireEquipmentReady;
        public float minUserHealthFraction = float.NegativeInfinity;
        public float maxUserHealthFraction = float.PositiveInfinity;
        public float minTargetHealthFraction = float.NegativeInfinity;
        public float maxTargetHealthFraction = float.PositiveInfinity;
        public float minDistance;
        public float maxDistance = float.PositiveInfinity;
        public bool selectionRequiresTargetLoS;
        public bool selectionRequiresOnGround;
        public bool selectionRequiresAimTarget;
        public int maxTimesSelected = -1;
        public TargetType moveTargetType;
        public bool activationRequiresTargetLoS;
        public bool activationRequiresAimTargetLoS;
        public bool activationRequiresAimConfirmation;
        public MovementType movementType;
        public float moveInputScale = 1f;
        public AimType aimType = AimType.AtMoveTarget;
        public bool ignoreNodeGraph;
        public bool shouldSprint;
        public bool shouldFireEquipment;
        public ButtonPressType buttonPressType;
        public float driverUpdateTimerOverride = -1f;
        public bool resetCurrentEnemyOnNextDriverSelection;
        public bool noRepeat;
        public AISkillDriver nextHighPriorityOverride;
    }
}
