// Stand-in for the vanilla RoR2 states the mod names: their static prefabs are blank prefab objects.
using UnityEngine;

namespace EntityStates
{
    public class AimThrowableBase : BaseSkillState
    {
        public GameObject arcVisualizerPrefab, endpointVisualizerPrefab;
    }
}

namespace EntityStates.Toolbot
{
    public class AimStunDrone : AimThrowableBase
    {
        /// <summary>
        /// This constructor fills both visualizer fields with prefabs from Host.CreatePrefab. In
        /// RoR2, these fields get their values from the state's configuration asset when the state
        /// is created.
        /// </summary>
        public AimStunDrone() { arcVisualizerPrefab = Host.CreatePrefab("BasicThrowableVisualizer"); endpointVisualizerPrefab = Host.CreatePrefab("HuntressArrowRainIndicator"); }
    }
}

namespace EntityStates.Treebot.Weapon
{
    public class AimMortar : AimThrowableBase
    {
        public AimMortar() { arcVisualizerPrefab = Host.CreatePrefab("BasicThrowableVisualizer"); endpointVisualizerPrefab = Host.CreatePrefab("TreebotMortarAreaIndicator"); }
    }
}

namespace EntityStates.Commando.CommandoWeapon
{
    public class FirePistol2 : BaseSkillState
    {
        public static GameObject hitEffectPrefab = Host.CreatePrefab("HitsparkCommando");
        public static GameObject tracerEffectPrefab = Host.CreatePrefab("TracerCommandoDefault");
        public static GameObject muzzleEffectPrefab = Host.CreatePrefab("MuzzleflashCommando");
    }

    public class FireBarrage : BaseState
    {
        public static GameObject tracerEffectPrefab = Host.CreatePrefab("TracerCommandoBoost");
    }
}

namespace EntityStates.ClayBruiser.Weapon
{
    public class MinigunFire : BaseSkillState
    {
        public static GameObject bulletHitEffectPrefab = Host.CreatePrefab("HitsparkBandit");
    }
}

namespace EntityStates.ScavMonster { public class FireEnergyCannon : BaseState { } }

namespace EntityStates.Barrel { public class Opening : EntityState { } }

namespace EntityStates.AI.Walker { public class Wander : EntityState { } }
