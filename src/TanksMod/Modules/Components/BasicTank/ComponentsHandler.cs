/*
 * Gathers every tank-part component under this object, inactive ones included, into public arrays,
 * then links the power switch parts. GetAllTypesOfComponents is the entry point. It refills every
 * array and only then calls ConfigureComponents, which reads two of those arrays. Each call
 * replaces the arrays wholesale, so calling it again after the hierarchy changes gives a fresh
 * snapshot.
 */
using UnityEngine;
using R2API.Networking;
using R2API.Networking.Interfaces;
using TanksMod.Modules.Components.User;
using TanksMod.Modules.Components.Visuals;

namespace TanksMod.Modules.Components.BasicTank
{
    public class ComponentsHandler : MonoBehaviour
    {
        public TankModel[] hulls;
        public Turret[] turrets;
        public Gun[] guns;

        public ObjectHandler[] objectHandlers;

        public ObjectIdentifier[] objectIdentifiers;
        public ParticleIdentifier[] particleIdentifiers;

        public ModelIdentifier[] modelIdentifiers;
        public PointIdentifier[] pointIdentifiers;
        public AnimationIdentifier[] animationIdentifiers;

        public TrackBeltRender[] trackBeltRenders;

        public WheelsManager[] wheelsManagers;
        public CarWheel[] wheels;

        public ExtraWeight[] extraWeights;

        public PowerSwitcherModel[] powerSwitcherModels;
        public PowerSwitchIndicatorModel[] powerSwitchIndicatorModels;

        /// <summary>
        /// Passing true to GetComponentsInChildren also collects components on inactive children,
        /// so hidden parts are still found. A type with no matches yields an empty array rather
        /// than null, which keeps the loop in ConfigureComponents safe to run.
        /// </summary>
        public void GetAllTypesOfComponents()
        {
            Log.Warning($"{this}: Getting Components!");

            this.hulls = base.GetComponentsInChildren<TankModel>(true);
            this.turrets = base.GetComponentsInChildren<Turret>(true);
            this.guns = base.GetComponentsInChildren<Gun>(true);

            this.objectHandlers = base.GetComponentsInChildren<ObjectHandler>(true);

            this.objectIdentifiers = base.GetComponentsInChildren<ObjectIdentifier>(true);
            this.particleIdentifiers = base.GetComponentsInChildren<ParticleIdentifier>(true);
            this.modelIdentifiers = base.GetComponentsInChildren<ModelIdentifier>(true);
            this.pointIdentifiers = base.GetComponentsInChildren<PointIdentifier>(true);
            this.animationIdentifiers = base.GetComponentsInChildren<AnimationIdentifier>(true);

            this.trackBeltRenders = base.GetComponentsInChildren<TrackBeltRender>(true);

            this.wheelsManagers = base.GetComponentsInChildren<WheelsManager>(true);
            this.wheels = base.GetComponentsInChildren<CarWheel>(true);

            this.extraWeights = base.GetComponentsInChildren<ExtraWeight>(true);

            this.powerSwitcherModels = base.GetComponentsInChildren<PowerSwitcherModel>(true);
            this.powerSwitchIndicatorModels = base.GetComponentsInChildren<PowerSwitchIndicatorModel>(true);

            Log.Info($"{this}: Collected Components!");

            // Must run after the collection above, because it reads powerSwitcherModels and
            // powerSwitchIndicatorModels.
            ConfigureComponents();

            Log.Warning($"{this}: Ready to go!");
        }

        /// <summary>
        /// Gives every switcher a reference to the same indicator array, so each switcher sees all
        /// indicators found under this object rather than a subset of its own. With no switchers
        /// the loop does nothing.
        /// </summary>
        void ConfigureComponents()
        {
            Log.Warning($"{this}: Configuring Components!");

            PowerSwitcherModel powerSwitcherModel;
            for (int i = 0; i < powerSwitcherModels.Length; i++)
            {
                powerSwitcherModel = powerSwitcherModels[i];
                powerSwitcherModel.switchIndicators = new PowerSwitchIndicatorModel[] { };
                powerSwitcherModel.switchIndicators = powerSwitchIndicatorModels;
            }

            Log.Info($"{this}: Components Ready!");
        }
    }
}
