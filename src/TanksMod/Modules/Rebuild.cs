/*
 * Prepares the three tank model prefabs. Hull parts flagged to be left out are removed, the
 * remaining hulls are marked, and then the root's ComponentsHandler gathers its components.
 */
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using UnityEngine;

namespace TanksMod.Modules
{
    internal static class Rebuild
    {
        // Readies the tank model prefabs before the model rows, tokens and survivors read them.
        internal static void Init()
        {
            foreach (GameObject model in new[] { Assets.tankModel, Assets.tankXtraModel, Assets.tankNemesisModel })
                if (model) Modify(model.name, model);
        }

        internal static GameObject Modify(string name, GameObject target)
        {
            if (!target) return target;
            // The true argument includes inactive children. A flagged hull is destroyed at once,
            // together with its children, and is not marked.
            foreach (TankModel hull in target.GetComponentsInChildren<TankModel>(true))
            {
                if (hull.dontIncludeInRebuild)
                {
                    Object.DestroyImmediate(hull.gameObject);
                    continue;
                }
                hull.MarkFor_NoTurretObj_Or_Turretless_Reference();
            }
            ComponentsHandler handler = target.GetComponent<ComponentsHandler>();
            // The gathering runs after the removal, so it does not see destroyed hulls.
            if (handler) handler.GetAllTypesOfComponents();
            return target;
        }
    }
}
