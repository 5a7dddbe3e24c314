/*
 * Builds one character spawn card for the basic tank monster master and wraps it in two director
 * cards that differ only in minimumStageCompletions: 10 for tankSpawnCard and 5 for
 * tankLoopSpawnCard. Init runs CreateTankSpawnCard, which stores both holders in static fields,
 * adds the first card to the mixed-enemy category selection at category index 3, and registers it
 * through DirectorAPI as a Miniboss.
 */
using BepInEx.Configuration;
using R2API;
using RoR2;
using RoR2.CharacterAI;
using TanksMod.Content;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace TanksMod.Modules
{
    internal static class TankSpawnCards
    {

        public static DirectorAPI.DirectorCardHolder tankSpawnCard;
        public static DirectorAPI.DirectorCardHolder tankLoopSpawnCard;

        public static void Init()
        {
            CreateTankSpawnCard();
        }

        private static void CreateTankSpawnCard()
        {
            CharacterSpawnCard characterSpawnCard = ScriptableObject.CreateInstance<CharacterSpawnCard>();
            characterSpawnCard.name = "cscTankSpawnCard";
            // The prefab reference is read when this line runs, so BasicTankMonster.masterPrefab
            // must already be built before Init is called.
            characterSpawnCard.prefab = TanksMod.Content.Characters.Monsters.BasicTankMonster.masterPrefab;
            characterSpawnCard.sendOverNetwork = true;
            characterSpawnCard.hullSize = HullClassification.Human;
            characterSpawnCard.nodeGraphType = RoR2.Navigation.MapNodeGroup.GraphType.Ground;
            characterSpawnCard.requiredFlags = RoR2.Navigation.NodeFlags.None;
            // Nodes flagged NoCharacterSpawn are excluded, and no node flags are required.
            characterSpawnCard.forbiddenFlags = RoR2.Navigation.NodeFlags.NoCharacterSpawn;
            characterSpawnCard.directorCreditCost = 10;
            characterSpawnCard.occupyPosition = false;
            characterSpawnCard.loadout = new SerializableLoadout();
            characterSpawnCard.noElites = false;
            characterSpawnCard.forbiddenAsBoss = false;

            DirectorCard directorCard = new DirectorCard
            {
                spawnCard = characterSpawnCard,
                selectionWeight = 1,
                preventOverhead = false,
                minimumStageCompletions = 10,
                spawnDistance = DirectorCore.MonsterSpawnDistance.Far
            };

            tankSpawnCard = new DirectorAPI.DirectorCardHolder
            {
                Card = directorCard,
                MonsterCategory = DirectorAPI.MonsterCategory.BasicMonsters
            };

            //Making LoopSpawnCard
            DirectorCard tankLoopDirectorCard = new DirectorCard
            {
                spawnCard = characterSpawnCard,
                selectionWeight = 1,
                preventOverhead = false,
                minimumStageCompletions = 5,
                spawnDistance = DirectorCore.MonsterSpawnDistance.Far

            };

            // Reuses the same characterSpawnCard, so changes to its prefab or cost above apply to
            // both holders.
            tankLoopSpawnCard = new DirectorAPI.DirectorCardHolder
            {
                Card = tankLoopDirectorCard,
                MonsterCategory = DirectorAPI.MonsterCategory.BasicMonsters
            };

            // WaitForCompletion blocks until the asset has loaded, so Init does not return until
            // the selection is available.
            DirectorCardCategorySelection dccs = Addressables.LoadAssetAsync<DirectorCardCategorySelection>("RoR2/Base/MixEnemy/dccsMixEnemy.asset").WaitForCompletion();
            dccs.AddCard(3, tankSpawnCard.Card);


            DirectorAPI.Helpers.AddNewMonster(tankSpawnCard.Card, DirectorAPI.MonsterCategory.Minibosses);
        }

    }
}
