/*
 * Defines the car survivor. It takes the shared body setup, then swaps the standard CharacterMotor
 * for a CarMotor, makes the body heavy and adds a CarController. With no enable setting it is
 * always built and registered, and a null item display source leaves its rule set empty.
 */
using BepInEx.Configuration;
using KinematicCharacterController;
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Survivors
{
    internal class BasicCar : SurvivorBase
    {
        public const string BASICCAR_PREFIX = "PELMETIX_BASICCAR_BODY_";

        /// <summary>
        /// Through SurvivorBase, this gives the model asset name mdlBasicCar and the display name
        /// BasicCarDisplay.
        /// </summary>
        public override string prefabBodyName => "BasicCar";

        public override string survivorTokenPrefix => BASICCAR_PREFIX;

        public override BodyInfo bodyInfo { get; set; } = new BodyInfo
        {
            bodyName = "BasicCarBody",
            bodyNameToken = BASICCAR_PREFIX + "NAME",
            subtitleNameToken = BASICCAR_PREFIX + "SUBTITLE",

            bodyColor = Color.white,
            sortPosition = 103,
        };

        public override UnlockableDef characterUnlockableDef => null;

        public override System.Type characterMainState => typeof(States.GenericCarMain);

        public override ItemDisplaysBase itemDisplays => null;

        public override ConfigEntry<bool> characterEnabledConfig => null;

        public override void InitializeCharacter()
        {
            base.InitializeCharacter();

            Content.AddEntityState(typeof(States.GenericCarMain));

            CharacterBody characterBody = bodyPrefab.GetComponent<CharacterBody>();
            // The old motor is destroyed before the new one is added. Both the body and the
            // KinematicCharacterMotor are then pointed at the replacement, so neither keeps a
            // reference to the removed one.
            UnityEngine.Object.DestroyImmediate(bodyPrefab.GetComponent<CharacterMotor>());
            TanksMod.Modules.Components.BasicCar.CarMotor characterMotor = bodyPrefab.AddComponent<TanksMod.Modules.Components.BasicCar.CarMotor>();
            characterBody.characterMotor = characterMotor;
            bodyPrefab.GetComponent<KinematicCharacterMotor>().CharacterController = characterMotor;

            Rigidbody rigidbody = bodyPrefab.GetComponent<Rigidbody>();
            rigidbody.mass = 1000f;

            bodyPrefab.AddComponent<TanksMod.Modules.Components.BasicCar.CarController>();
        }
    }
}
