// Stand-in for R2API's DirectorAPI: records the monster cards handed to it, by category.
using System.Collections.Generic;
using RoR2;

namespace R2API
{
    public static class DirectorAPI
    {
        public enum MonsterCategory { BasicMonsters, Minibosses }

        public class DirectorCardHolder
        {
            public DirectorCard Card { get; set; }
            public MonsterCategory MonsterCategory { get; set; }
        }

        // Every monster card added, with its category.
        public static readonly List<DirectorCardHolder> AddedMonsters = new List<DirectorCardHolder>();

        public static class Helpers
        {
            public static void AddNewMonster(DirectorCardHolder monsterCard, bool addToFamilies = false) => AddedMonsters.Add(monsterCard);
            public static void AddNewMonster(DirectorCard monsterCard, MonsterCategory category, bool addToFamilies = false)
                => AddNewMonster(new DirectorCardHolder { Card = monsterCard, MonsterCategory = category }, addToFamilies);
        }
    }
}
