// Stand-in for RoR2's spawn cards, director cards, the navigation enums they name, and the monsters' BaseAI.
using System;
using System.Linq;
using UnityEngine;

namespace RoR2.Navigation
{
    public class MapNodeGroup : MonoBehaviour
    {
        public enum GraphType { Ground }
    }

    [Flags] public enum NodeFlags : byte { None = 0, NoCharacterSpawn = 4 }
}

namespace RoR2
{
    public enum HullClassification { Human }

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
        /// <summary>
        /// The loadout is never applied to the spawned master in this stub, unlike RoR2's
        /// CharacterSpawnCard, which hands it to the master it spawns.
        /// </summary>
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
        public enum MonsterSpawnDistance { Standard, Far }
    }

    [Serializable]
    public class DirectorCard
    {
        public SpawnCard spawnCard;
        public int selectionWeight;
        public DirectorCore.MonsterSpawnDistance spawnDistance;
        public bool preventOverhead;
        public int minimumStageCompletions;
    }

    public class DirectorCardCategorySelection : ScriptableObject
    {
        [Serializable]
        public struct Category { public string name; public DirectorCard[] cards; }

        public Category[] categories = new Category[0];

        public int AddCard(int categoryIndex, DirectorCard card)
        {
            if (categoryIndex < 0) return -1;
            if (categoryIndex >= categories.Length) Array.Resize(ref categories, categoryIndex + 1);
            var cards = categories[categoryIndex].cards ?? new DirectorCard[0];
            Array.Resize(ref cards, cards.Length + 1);
            cards[cards.Length - 1] = card;
            categories[categoryIndex].cards = cards;
            return cards.Length - 1;
        }
    }

    public class MasterSummon
    {
        public struct MasterSummonReport { public CharacterMaster leaderMasterInstance; public CharacterMaster summonMasterInstance; }
        public static event Action<MasterSummonReport> onServerMasterSummonGlobal;

        public GameObject masterPrefab;
        public Vector3 position;
        public Quaternion rotation;
        public GameObject summonerBodyObject;

        // As an ally is summoned (a drone bought, a Queen's Gland's beetle): the master on its summoner's team with its body there, reported with the summoner's master as leader.
        public CharacterMaster Perform()
        {
            var leader = summonerBodyObject ? summonerBodyObject.GetComponent<CharacterBody>().master : null;
            var master = UnityEngine.Object.Instantiate(masterPrefab).GetComponent<CharacterMaster>();
            if (leader) master.teamIndex = leader.teamIndex;
            master.SpawnBody(position, rotation);
            onServerMasterSummonGlobal?.Invoke(new MasterSummonReport { leaderMasterInstance = leader, summonMasterInstance = master });
            return master;
        }
    }
}

namespace RoR2.CharacterAI
{
    public class BaseAI : MonoBehaviour
    {
        public bool fullVision;
        public AISkillDriver[] skillDrivers = new AISkillDriver[0];
        public CharacterMaster master;
        public CharacterBody body;

        protected virtual void Awake() { master = GetComponent<CharacterMaster>(); skillDrivers = GetComponents<AISkillDriver>(); }

        // Each step: the nearest living body of another team is the target; the first driver whose slot is ready, range holds and required skill is set
        // writes its movement, aim and button into the body's input. No path-finding: it moves straight on the plain ground.
        protected virtual void FixedUpdate()
        {
            body = master ? master.GetBody() : null;
            var bank = body ? body.inputBank : null;
            if (!bank) return;
            var target = FindObjectsOfType<CharacterBody>().Where(b => b != body && b.healthComponent && b.healthComponent.alive && b.teamComponent && body.teamComponent && b.teamComponent.teamIndex != body.teamComponent.teamIndex)
                .OrderBy(b => (b.corePosition - body.corePosition).sqrMagnitude).FirstOrDefault();
            float distance = target ? Vector3.Distance(target.corePosition, body.corePosition) : 0f;
            var driver = target ? skillDrivers.FirstOrDefault(d => d && Fits(d, distance)) : null;
            var toTarget = target ? Vector3.ProjectOnPlane(target.corePosition - body.corePosition, Vector3.up).normalized : Vector3.zero;
            var move = Vector3.zero;
            if (driver && driver.movementType == AISkillDriver.MovementType.ChaseMoveTarget) move = toTarget;
            if (driver && driver.movementType == AISkillDriver.MovementType.FleeMoveTarget) move = -toTarget;
            if (driver && driver.movementType == AISkillDriver.MovementType.StrafeMovetarget) move = Vector3.Cross(Vector3.up, toTarget);
            bank.moveVector = move * (driver ? driver.moveInputScale : 0f);
            if (driver && driver.aimType == AISkillDriver.AimType.MoveDirection && move != Vector3.zero) bank.aimDirection = move;
            else if (driver && driver.aimType != AISkillDriver.AimType.None) bank.aimDirection = target.corePosition - body.aimOrigin;
            var slot = driver ? driver.skillSlot : SkillSlot.None;
            Press(ref bank.skill1, driver, slot == SkillSlot.Primary); Press(ref bank.skill2, driver, slot == SkillSlot.Secondary);
            Press(ref bank.skill3, driver, slot == SkillSlot.Utility); Press(ref bank.skill4, driver, slot == SkillSlot.Special);
            bank.sprint.PushState(driver && driver.shouldSprint);
        }

        /// <summary>
        /// This stub chooses a driver only by slot, required skill, readiness and distance. It
        /// never reads the driver's health fractions, line-of-sight, on-ground or noRepeat
        /// settings, while RoR2's BaseAI also weighs those when it evaluates its drivers.
        /// </summary>
        bool Fits(AISkillDriver driver, float distance)
        {
            var skill = driver.skillSlot == SkillSlot.None ? null : body.skillLocator.GetSkill(driver.skillSlot);
            if (driver.skillSlot != SkillSlot.None && (!skill || (driver.requiredSkill && skill.skillDef != driver.requiredSkill) || (driver.requireSkillReady && !skill.IsReady()))) return false;
            return distance >= driver.minDistance && distance <= driver.maxDistance;
        }

        static void Press(ref InputBankTest.ButtonState button, AISkillDriver driver, bool used)
        {
            var type = used ? driver.buttonPressType : AISkillDriver.ButtonPressType.Abstain;
            button.PushState(type == AISkillDriver.ButtonPressType.Hold || (type == AISkillDriver.ButtonPressType.TapContinuous && !button.down));
        }
    }

    public class AISkillDriver : MonoBehaviour
    {
        public enum TargetType { CurrentEnemy }
        public enum AimType { None, AtMoveTarget, AtCurrentEnemy, MoveDirection }
        public enum MovementType { Stop, ChaseMoveTarget, StrafeMovetarget, FleeMoveTarget }
        public enum ButtonPressType { Hold, Abstain, TapContinuous }

        public string customName;
        public SkillSlot skillSlot = SkillSlot.None;
        public Skills.SkillDef requiredSkill;
        public bool requireSkillReady;
        public float minUserHealthFraction = float.NegativeInfinity;
        public float maxUserHealthFraction = float.PositiveInfinity;
        public float minTargetHealthFraction = float.NegativeInfinity;
        public float maxTargetHealthFraction = float.PositiveInfinity;
        public float minDistance;
        public float maxDistance = float.PositiveInfinity;
        public bool selectionRequiresTargetLoS;
        public bool selectionRequiresOnGround;
        public TargetType moveTargetType;
        public bool activationRequiresTargetLoS;
        public bool activationRequiresAimTargetLoS;
        public bool activationRequiresAimConfirmation;
        public MovementType movementType;
        public float moveInputScale = 1f;
        public AimType aimType = AimType.AtMoveTarget;
        public bool ignoreNodeGraph;
        public bool shouldSprint;
        public ButtonPressType buttonPressType;
        public float driverUpdateTimerOverride = -1f;
        public bool noRepeat;
    }
}
