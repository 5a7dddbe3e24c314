/*
 * Builds loadout skill families for the basic tank from the hull models found on Assets.tankModel.
 * Init caches every TankModel under that prefab, inactive ones included, plus the Main-type
 * turrets listed by its ComponentsHandler, and must run first, since both Create methods loop over
 * hulls. Each Create method adds one SkillDef per hull to a new family in hull order, so the body
 * and turret families have matching counts and positions.
 */
using R2API;
using RoR2;
using RoR2.Skills;
using System.Collections.Generic;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TanksMod.Modules.Components
{
    class StaticBasicModels
    {
        /// <summary>
        /// Filled by Init in child order; index i here is skill i in both the body and turret
        /// families.
        /// </summary>
        public static TankModel[] hulls;
        public static List<Turret> turrets = new List<Turret>();

        public static void Init()
        {
            var prefab = Assets.tankModel;
            var componentsHandler = prefab.GetComponent<ComponentsHandler>();
            hulls = prefab.GetComponentsInChildren<TankModel>(true);
            foreach (Turret turret in componentsHandler.turrets)
            {
                if (turret.type == Turret.TurretType.Main) turrets.Add(turret);
            }
        }

        public static GenericSkill CreateBodyModelFamily(string prefix, GameObject prefab)
        {
            var genericSkill = Skills.CreateGenericSkillWithSkillFamily(prefab, "BodyModelFamily", true);

            foreach (var hull in hulls)
            {
                var modelName = Helpers.ConvertStringToPrefixReadable(hull.name);

                var skillDef = CreateModelSkillDef(prefix, modelName, "BODY", hull.icon);
                Skills.AddSkillToFamily(genericSkill.skillFamily, skillDef);
            }
            return genericSkill;
        }

        public static GenericSkill CreateTurretModelFamily(string prefix, GameObject prefab)
        {
            var genericSkill = Skills.CreateGenericSkillWithSkillFamily(prefab, "TurretModelFamily", true);

            foreach (var hull in hulls)
            {
                var modelName = Helpers.ConvertStringToPrefixReadable(hull.name);

                // The turret choice for a hull uses the icon of that hull's mainTurret, not an
                // entry of the turrets list.
                var skillDef = CreateModelSkillDef(prefix, modelName, "TURRET", hull.mainTurret.icon);
                Skills.AddSkillToFamily(genericSkill.skillFamily, skillDef);
            }
            return genericSkill;
        }

        private static SkillDef CreateModelSkillDef(string prefix, string modelName, string modelType, UnityEngine.Sprite icon)
        {
            SkillDef result;

            SkillDefInfo info = new SkillDefInfo();
            // Name and name token are the same string, e.g. prefix P, type BODY and model M give
            // P_BASICTANK_BODY_M_NAME; the description token swaps the suffix for _DESCRIPTION.
            info.skillName = prefix + "_BASICTANK_" + modelType + "_" + modelName + "_NAME";
            info.skillNameToken = prefix + "_BASICTANK_" + modelType + "_" + modelName + "_NAME";
            info.skillDescriptionToken = prefix + "_BASICTANK_" + modelType + "_" + modelName + "_DESCRIPTION";
            info.skillIcon = icon;
            result = Skills.CreateSkillDef(info);
            result.name = Helpers.ConvertStringToPrefixReadable(modelType + "_" + modelName);
            return result;
        }

    }
}
