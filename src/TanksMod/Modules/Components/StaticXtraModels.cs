/*
 * Builds the Xtra tank's body and turret model skill families from the TankModel components under
 * Assets.tankXtraModel. Init collects every hull and every Main-type Turret in its children,
 * inactive ones included, and must run before the Create methods. The body family has one skill
 * per hull and also registers each skill as a hull variant with Catalog.Skills.XTRA. The turret
 * family leaves out hulls that are turretless or tank destroyers.
 */
using R2API;
using RoR2;
using RoR2.Skills;
using System.Collections.Generic;
using TanksMod.Modules.Components.User;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TanksMod.Modules.Components
{
    class StaticXtraModels
    {
        public static TankModel[] hulls;
        public static List<Turret> turrets = new List<Turret>();

        public static void Init()
        {
            var prefab = Assets.tankXtraModel;
            hulls = prefab.GetComponentsInChildren<TankModel>(true);
            foreach (Turret turret in prefab.GetComponentsInChildren<Turret>(true))
            {
                if (turret.type == Turret.TurretType.Main) turrets.Add(turret);
            }
        }

        public static GenericSkill CreateBodyModelFamily(string prefix, GameObject prefab)
        {
            var genericSkill = Skills.CreateGenericSkillWithSkillFamily(prefab, "BodyXtraModelFamily", true);

            foreach (var hull in hulls)
            {
                var modelName = Helpers.ConvertStringToPrefixReadable(hull.name);

                var skillDef = CreateModelSkillDef(prefix, modelName, "BODY", hull.icon);
                Skills.AddSkillToFamily(genericSkill.skillFamily, skillDef);

                // Registered in hull order, matching the body family's skill order.
                Catalog.Skills.XTRA.AddHullVariant(skillDef);
            }
            return genericSkill;
        }

        public static GenericSkill CreateTurretModelFamily(string prefix, GameObject prefab)
        {
            var genericSkill = Skills.CreateGenericSkillWithSkillFamily(prefab, "TurretXtraModelFamily", true);

            foreach (var hull in hulls)
            {
                // Because these hulls get no turret skill, indices can differ from the body
                // family: hulls A, B (turretless) and C give body skills A, B and C but turret
                // skills A and C, so turret index 1 is C.
                if (!hull.turretless && !hull.tankDestroyer)
                {
                    var modelName = Helpers.ConvertStringToPrefixReadable(hull.name);

                    var skillDef = CreateModelSkillDef(prefix, modelName, "TURRET", hull.mainTurret.icon);
                    Skills.AddSkillToFamily(genericSkill.skillFamily, skillDef);
                }
            }
            return genericSkill;
        }

        private static SkillDef CreateModelSkillDef(string prefix, string modelName, string modelType, UnityEngine.Sprite icon)
        {
            SkillDef result;

            SkillDefInfo info = new SkillDefInfo();
            // Name and name token match, e.g. P_BASICTANK_XTRA_BODY_M_NAME.
            info.skillName = prefix + "_BASICTANK_XTRA_" + modelType + "_" + modelName + "_NAME";
            info.skillNameToken = prefix + "_BASICTANK_XTRA_" + modelType + "_" + modelName + "_NAME";
            info.skillDescriptionToken = prefix + "_BASICTANK_XTRA_" + modelType + "_" + modelName + "_DESCRIPTION";
            info.skillIcon = icon;
            result = Skills.CreateSkillDef(info);
            result.name = modelType + "_" + modelName;
            return result;
        }

    }
}
