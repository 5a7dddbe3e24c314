/*
 * Holds the mod's networked sound events as static fields, one RoR2 NetworkSoundEventDef per
 * gameplay sound, such as cannon shots, minigun spin stages, mine explosions and power-cycle mode
 * changes. Init fills each field by passing a fixed event-name string to
 * Assets.CreateNetworkSoundEventDef and storing what it returns; nothing else in this class writes
 * them. Every field is null until Init has run, so Init must be called before any skill state
 * reads a sound. The string is the only thing tying a field to its event, so renaming an event
 * means changing its string here as well.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules
{
    /// <summary>
    /// Static and never instantiated, so every field is one global value shared by all readers;
    /// calling Init again overwrites each field with whatever a fresh call returns.
    /// </summary>
    internal static class Sounds
    {
        #region Sound
        /// <summary>
        /// The first four fields are public and most cannon fields below are internal, so the
        /// internal ones can be read only from within this assembly.
        /// </summary>
        public static NetworkSoundEventDef machineGunSound;
        public static NetworkSoundEventDef microMissileLauncher;
        public static NetworkSoundEventDef flamethrowerStart;
        public static NetworkSoundEventDef flamethrowerLoop;
        internal static NetworkSoundEventDef mainCannonSound;
        internal static NetworkSoundEventDef howitzerCannonSound;
        internal static NetworkSoundEventDef knockerCannonSound;
        internal static NetworkSoundEventDef piercingCannonSound;
        internal static NetworkSoundEventDef frenchGunSound;
        /// <summary>
        /// The minigun has four separate events, each with its own string, so starting, spinning,
        /// looping and stopping can be played one at a time.
        /// </summary>
        internal static NetworkSoundEventDef minigunWhineUp;
        internal static NetworkSoundEventDef minigunWhineDown;
        internal static NetworkSoundEventDef minigunSpinning;
        internal static NetworkSoundEventDef minigunFiringLoop;
        internal static NetworkSoundEventDef basicCannonSound;
        internal static NetworkSoundEventDef aaCannonSound;
        internal static NetworkSoundEventDef mkIICannonSound;
        /// <summary>
        /// Use the field name as spelled here; its event string in Init is spelled differently, and
        /// only the string has to match the event.
        /// </summary>
        internal static NetworkSoundEventDef obilteratorCannonSound;
        internal static NetworkSoundEventDef autoCannonFireSound;
        internal static NetworkSoundEventDef autoCannonChargeFireSound;
        internal static NetworkSoundEventDef dashRamImpactEvent;
        /// <summary>
        /// Filled in Init from the mini-landmine event string rather than a pellet-named one, so
        /// look for it under that name.
        /// </summary>
        public static NetworkSoundEventDef pelletExplosionSound;
        public static NetworkSoundEventDef missleLauncherFireSound;
        /// <summary>
        /// The confirmed and denied events are two separate defs, so the missile launcher's
        /// readiness feedback can play either one.
        /// </summary>
        public static NetworkSoundEventDef missleLauncherConfirmed;
        public static NetworkSoundEventDef missleLauncherDenied;
        public static NetworkSoundEventDef selfDestructOnPressSound;
        public static NetworkSoundEventDef selfDestructStartSound;
        internal static NetworkSoundEventDef horn1;
        /// <summary>
        /// Filled from an event string ending in _Loop.
        /// </summary>
        internal static NetworkSoundEventDef music1;
        internal static NetworkSoundEventDef crashImpactSound;
        public static NetworkSoundEventDef tankDozerPlowSmallSound;
        public static NetworkSoundEventDef tankDozerPlowLargeSound;
        public static NetworkSoundEventDef rapidAutoCannonSound;



        public static NetworkSoundEventDef mightyCannonSound;
        /// <summary>
        /// Filled from the alternate string of the mighty cannon event, so the two fields are
        /// different events despite their different names.
        /// </summary>
        public static NetworkSoundEventDef PA_OppensNukeCannonSound;



        #region artillary
        public static NetworkSoundEventDef artillaryCannonSound;
        #endregion

        #region CryoCannon

        public static NetworkSoundEventDef cryoCannonSound;
        #endregion

        #region doublebarrel
        public static NetworkSoundEventDef doubleBarrelCannonSound;
        public static NetworkSoundEventDef doubleBarrelCannonChargedSound;
        public static NetworkSoundEventDef doubleBarrelCannonChargingSound;
        public static NetworkSoundEventDef doubleBarrelCannonCooldownSound;
        #endregion


        public static NetworkSoundEventDef britCannonSound;



        #region ZoneII_Zone_I

        /// <summary>
        /// Nine fields, three zones times shot, impact and charge; zone numbers 1 to 3 match First,
        /// Second and Third in the strings set in Init.
        /// </summary>
        public static NetworkSoundEventDef bigBadCannon_Zone_1_Shot;
        public static NetworkSoundEventDef bigBadCannon_Zone_1_Impact;
        public static NetworkSoundEventDef bigBadCannon_Zone_1_Charge;
        public static NetworkSoundEventDef bigBadCannon_Zone_2_Shot;
        public static NetworkSoundEventDef bigBadCannon_Zone_2_Impact;
        public static NetworkSoundEventDef bigBadCannon_Zone_2_Charge;
        public static NetworkSoundEventDef bigBadCannon_Zone_3_Shot;
        public static NetworkSoundEventDef bigBadCannon_Zone_3_Impact;
        public static NetworkSoundEventDef bigBadCannon_Zone_3_Charge;

        /// <summary>
        /// Reset and Charging are not tied to any zone, so they are shared across all three.
        /// </summary>
        public static NetworkSoundEventDef bigBadCannon_Reset;
        public static NetworkSoundEventDef bigBadCannon_Charging;

        /// <summary>
        /// Seven power-cycle events, one for each step of latching, powering up, turning, choosing
        /// and switching a mode, or cancelling.
        /// </summary>
        public static NetworkSoundEventDef powerCycle_Latch_Sound;
        public static NetworkSoundEventDef powerCycle_Unlatch_Sound;
        public static NetworkSoundEventDef powerCycle_PowerUp_Sound;
        public static NetworkSoundEventDef powerCycle_Turn_Sound;
        public static NetworkSoundEventDef powerCycle_SwitchingMode_Sound;
        public static NetworkSoundEventDef powerCycle_ChoosingMode_Sound;
        public static NetworkSoundEventDef powerCycle_Cancel_Sound;

        /// <summary>
        /// These two are separate from horn1 and crashImpactSound, with their own strings, so
        /// changing one pair leaves the other untouched.
        /// </summary>
        public static NetworkSoundEventDef xtraHorn;
        public static NetworkSoundEventDef xtraCrashImpactSound;





        #endregion
        #endregion

        /// <summary>
        /// Assigns each declared field exactly once, with no checks. Fields don't depend on each
        /// other, so the order matters only if a call throws: everything assigned after that point
        /// stays null.
        /// </summary>
        public static void Init()
        {
            machineGunSound = Assets.CreateNetworkSoundEventDef("Play_MachineGunFireOnceSound");
            microMissileLauncher = Assets.CreateNetworkSoundEventDef("Play_MicroMissleLaunchSound");
            flamethrowerStart = Assets.CreateNetworkSoundEventDef("Play_FlamethrowerStart");
            flamethrowerLoop = Assets.CreateNetworkSoundEventDef("Play_FlamethrowerLoop");
            mainCannonSound = Assets.CreateNetworkSoundEventDef("Play_MainCannonShot");
            howitzerCannonSound = Assets.CreateNetworkSoundEventDef("Play_HowitzerCannonShot");
            knockerCannonSound = Assets.CreateNetworkSoundEventDef("Play_KnockerCannon");

            piercingCannonSound = Assets.CreateNetworkSoundEventDef("Play_PiercingCannon");
            frenchGunSound = Assets.CreateNetworkSoundEventDef("Play_FrenchGunSound");
            minigunWhineUp = Assets.CreateNetworkSoundEventDef("Play_MinigunWhineUp");
            minigunWhineDown = Assets.CreateNetworkSoundEventDef("Play_MinigunWhineDown");
            minigunSpinning = Assets.CreateNetworkSoundEventDef("Play_MinigunSpinning");
            // This string puts Loop right after Play_, unlike the other minigun strings, so search
            // for that form when tracing it.
            minigunFiringLoop = Assets.CreateNetworkSoundEventDef("Play_Loop_MinigunSound");
            aaCannonSound = Assets.CreateNetworkSoundEventDef("Play_AAGunSound");

            basicCannonSound = Assets.CreateNetworkSoundEventDef("Play_BasicCannon");
            mkIICannonSound = Assets.CreateNetworkSoundEventDef("Play_Tank02CannonSound");
            obilteratorCannonSound = Assets.CreateNetworkSoundEventDef("Play_ObliteratorCannonShot");

            autoCannonFireSound = Assets.CreateNetworkSoundEventDef("Play_AutoCannon");
            autoCannonChargeFireSound = Assets.CreateNetworkSoundEventDef("Play_AutoCannonCharged");
            dashRamImpactEvent = Assets.CreateNetworkSoundEventDef("Play_DashRamImpact");

            // The field name and the event string differ here; the string decides which sound is
            // played.
            pelletExplosionSound = Assets.CreateNetworkSoundEventDef("Play_MiniLandmineSound");
            missleLauncherFireSound = Assets.CreateNetworkSoundEventDef("Play_MissleLauncherFire");

            missleLauncherConfirmed = Assets.CreateNetworkSoundEventDef("Play_MissleLauncherReadyConfirmed");

            missleLauncherDenied = Assets.CreateNetworkSoundEventDef("Play_MissleLauncherReadyDenied");

            selfDestructOnPressSound = Assets.CreateNetworkSoundEventDef("Play_SelfDestructOnPress");
            selfDestructStartSound = Assets.CreateNetworkSoundEventDef("Play_SelfDestructStart");


            horn1 = Assets.CreateNetworkSoundEventDef("Play_Horn1");
            // The string ends in _Loop, matching the looping music event.
            music1 = Assets.CreateNetworkSoundEventDef("Play_Music_BingBongBruh_Loop");
            crashImpactSound = Assets.CreateNetworkSoundEventDef("Play_CrashSound");

            tankDozerPlowSmallSound = Assets.CreateNetworkSoundEventDef("Play_TankdozerPlowSmall");
            tankDozerPlowLargeSound = Assets.CreateNetworkSoundEventDef("Play_TankdozerPlowLarge");


            rapidAutoCannonSound = Assets.CreateNetworkSoundEventDef("Play_RapidAutoCannon");


            mightyCannonSound = Assets.CreateNetworkSoundEventDef("Play_MightyCannon");
            // Both mighty-cannon strings share a stem; this one adds Alt, and that suffix is the
            // only thing telling the two events apart.
            PA_OppensNukeCannonSound = Assets.CreateNetworkSoundEventDef("Play_MightyCannonAlt");



            artillaryCannonSound = Assets.CreateNetworkSoundEventDef("Play_ArtillaryCannon");



            cryoCannonSound = Assets.CreateNetworkSoundEventDef("Play_CryoCannon");


            doubleBarrelCannonSound = Assets.CreateNetworkSoundEventDef("Play_DoubleBarrelCannon");
            // Cooldown is assigned before Charging, the reverse of the declaration order, which
            // has no effect because the fields are independent.
            doubleBarrelCannonChargedSound = Assets.CreateNetworkSoundEventDef("Play_DoubleBarrelCannon_Charged");
            doubleBarrelCannonCooldownSound = Assets.CreateNetworkSoundEventDef("Play_DoubleBarrelCannon_CoolingDown");
            doubleBarrelCannonChargingSound = Assets.CreateNetworkSoundEventDef("Play_DoubleBarrelCannon_Charging");




            britCannonSound = Assets.CreateNetworkSoundEventDef("Play_BritCannon");





            #region Zone_I_Shot
            // Zone shot strings spell the zone as First_Zone, Second_Zone and Third_Zone; a
            // mismatch in these strings is what would break the link.
            bigBadCannon_Zone_1_Shot = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_First_Zone_Shot");

            bigBadCannon_Zone_2_Shot = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_Second_Zone_Shot");

            bigBadCannon_Zone_3_Shot = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_Third_Zone_Shot");

            #endregion

            #region Zone_I_Impact
            bigBadCannon_Zone_1_Impact = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_First_Zone_Impact");

            bigBadCannon_Zone_2_Impact = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_Second_Zone_Impact");

            bigBadCannon_Zone_3_Impact = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_Third_Zone_Impact");

            #endregion

            #region Zone_I_Charge

            // Charge strings drop the word Zone, for example FirstCharge rather than
            // First_Zone_Charge, so don't copy the shot or impact pattern when editing them.
            bigBadCannon_Zone_1_Charge = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_FirstCharge");

            bigBadCannon_Zone_2_Charge = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_SecondCharge");

            bigBadCannon_Zone_3_Charge = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_ThirdCharge");

            #endregion



            // Zone-independent events for the big cannon, shared by every zone.
            bigBadCannon_Reset = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_Reset");

            bigBadCannon_Charging = Assets.CreateNetworkSoundEventDef("Play_BigBadCannon_Charging");



            // Each power-cycle field uses a string with a Play_PowerCycle_ prefix and the step
            // name.
            powerCycle_Latch_Sound = Assets.CreateNetworkSoundEventDef("Play_PowerCycle_Latch");
            powerCycle_Unlatch_Sound = Assets.CreateNetworkSoundEventDef("Play_PowerCycle_Unlatch");
            powerCycle_PowerUp_Sound = Assets.CreateNetworkSoundEventDef("Play_PowerCycle_PowerUp");
            powerCycle_Turn_Sound = Assets.CreateNetworkSoundEventDef("Play_PowerCycle_Turn");
            powerCycle_SwitchingMode_Sound = Assets.CreateNetworkSoundEventDef("Play_PowerCycle_SwitchingMode");
            powerCycle_ChoosingMode_Sound = Assets.CreateNetworkSoundEventDef("Play_PowerCycle_ChoosingMode");
            powerCycle_Cancel_Sound = Assets.CreateNetworkSoundEventDef("Play_PowerCycle_Cancel");

            // Assigned before xtraHorn, the reverse of the declaration order; either order gives
            // the same result.
            xtraCrashImpactSound = Assets.CreateNetworkSoundEventDef("Play_XtraCrashImpact");

            xtraHorn = Assets.CreateNetworkSoundEventDef("Play_XtraHorn");

        }
    }
}
