// Stand-in for R2API's DirectorAPI: records the monster cards handed to it, by category and stage.
using System;
using System.Collections.Generic;
using RoR2;

namespace R2API
{
    public static class DirectorAPI
    {
        public enum MonsterCategory { Invalid, Custom, BasicMonsters, Minibosses, Champions }

        [Flags]
        public enum Stage : long { Custom = 1, TitanicPlains = 2, DistantRoost = 4, WetlandAspect = 8, AbandonedAqueduct = 16, RallypointDelta = 32, ScorchedAcres = 64, AbyssalDepths = 128, SirensCall = 256, GildedCoast = 512, SkyMeadow = 1024 }

        public class DirectorCardHolder
        {
            public DirectorCard Card { get; set; }
            public MonsterCategory MonsterCategory { get; set; }
            public string CustomMonsterCategoryName { get; set; }
        }

        // Every monster card added: the card, its category, the stages it spawns on (null: every stage) and the custom stage names.
        public static readonly List<(DirectorCardHolder holder, Stage? stages, string[] customStageNames)> AddedMonsters = new List<(DirectorCardHolder, Stage?, string[])>();

        public static class Helpers
        {
            public static void AddNewMonster(DirectorCardHolder monsterCard, bool addToFamilies = false) => AddedMonsters.Add((monsterCard, null, null));
            public static void AddNewMonster(DirectorCard monsterCard, MonsterCategory category, bool addToFamilies = false)
                => AddNewMonster(new DirectorCardHolder { Card = monsterCard, MonsterCategory = category }, addToFamilies);
            public static void AddNewMonsterToStage(DirectorCardHolder monsterCard, bool addToFamilies, Stage stage, string customStageName = "")
                => AddedMonsters.Add((monsterCard, stage, string.IsNullOrEmpty(customStageName) ? null : new[] { customStageName }));
            public static void AddNewMonsterToStage(DirectorCard monsterCard, MonsterCategory category, Stage stage, string customStageName = "")
                => AddNewMonsterToStage(new DirectorCardHolder { Card = monsterCard, MonsterCategory = category }, false, stage, customStageName);
        }
    }
}
