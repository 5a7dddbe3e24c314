/*
 * Registers the mod's entity state types so RoR2 state machines can enter them. The list covers
 * tank movement and passive states, primary, secondary, utility and special skill states for the
 * basic and Xtra tank namespaces, landmine and mini-landmine states, drop pod states, and one
 * Nemesis tank state. RegisterStates hands each type to Content.AddEntityState one at a time in a
 * single straight pass and keeps no state of its own. A new state class is not registered by this
 * method unless it gets its own line here. The long using list only lets most types be named
 * without their namespace.
 */
using TanksMod.SkillStates;
using TanksMod.SkillStates.BasicTank;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using TanksMod.SkillStates.BasicTank._PRIMARY.Shotgun;
using TanksMod.SkillStates.BasicTank._PRIMARY.Ultrantenna;
using TanksMod.SkillStates.BasicTank._SECONDARY;
using TanksMod.SkillStates.BasicTank._SECONDARY.ArtilleryCannon;
using TanksMod.SkillStates.BasicTank._SECONDARY.CelestialCannon;
using TanksMod.SkillStates.BasicTank._SECONDARY.HowitzerCannon;
using TanksMod.SkillStates.BasicTank._SECONDARY.Minigun;
using TanksMod.SkillStates.BasicTank._SECONDARY.ObliteratorCannon;
using TanksMod.SkillStates.BasicTank._SECONDARY.PiercingCannon;
using TanksMod.SkillStates.BasicTank._SPECIAL;
using TanksMod.SkillStates.BasicTank._SPECIAL.MiniLandmines;
using TanksMod.SkillStates.BasicTank._SPECIAL.MissleLauncher;
using TanksMod.SkillStates.BasicTank._UTILITY.RipDozer;
using TanksMod.SkillStates.BasicTank._UTILITY.Trencher;
using TanksMod.SkillStates.BasicTank.DashRam;
using TanksMod.SkillStates.BasicTank.Utility;
using TanksMod.SkillStates.BasicXtraTank._POWERCYCLE;
using TanksMod.SkillStates.BasicXtraTank._PRIMARY;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY.ArtilleryCannon;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY.DoubleBarrelCannon;
using TanksMod.SkillStates.BasicXtraTank._SECONDARY.GigaCannon;
using TanksMod.SkillStates.BasicXtraTank._SPECIAL;
using TanksMod.SkillStates.BasicXtraTank._UTILITY;
using TanksMod.SkillStates.BasicXtraTank._UTILITY.PowerCycle;
using TanksMod.SkillStates.BasicXtraTank._UTILITY.PowerCycle.Modes;
using TanksMod.SkillStates.Landmine;
using TanksMod.SkillStates.Projectile;
using TanksMod.SkillStates.Projectile.AAProjectile;
using TanksMod.SkillStates.Projectile.FlamethrowerPelletProjectile;
using TanksMod.States;
using TanksMod.States.Tank;
using TanksMod.States.Tank.XTRA;

namespace TanksMod.Modules
{
    /// <summary>
    /// Static with no fields; all its work happens in RegisterStates.
    /// </summary>
    public static class State
    {
        /// <summary>
        /// Runs straight through with no branches. Each typeof only names a type, so no state
        /// instance is created here. An exception from Content.AddEntityState stops the method and
        /// leaves every later type in the list unregistered.
        /// </summary>
        internal static void RegisterStates()
        {

            ///////////// TANK /////////////////////
            Content.AddEntityState(typeof(GenericTankMain));

            Content.AddEntityState(typeof(Normal));

            Content.AddEntityState(typeof(Flight));

            Content.AddEntityState(typeof(FuelEmpty));

            Content.AddEntityState(typeof(InAir));

            Content.AddEntityState(typeof(ControlLoss));

            Content.AddEntityState(typeof(Crash));

            Content.AddEntityState(typeof(CrashRecover));

            // Passive and crash-related states sit in the movement block, so they are registered
            // together with the states they switch between.
            Content.AddEntityState(typeof(XtraPassive));

            Content.AddEntityState(typeof(ExplodeOnImpact));

            Content.AddEntityState(typeof(DeathState));
            ///////////// TANK /////////////////////

            ///////////// TANK /////////////////////
            Content.AddEntityState(typeof(Empty));
            // Empty and Disabled are placeholder-style states, registered like every other state.
            Content.AddEntityState(typeof(Disabled));

            // Base classes such as this one get their own line; listing subclasses here does not
            // list their base.
            Content.AddEntityState(typeof(TankAimThrowableBase));

            //Primary
            Content.AddEntityState(typeof(MachineGun));

            // The four shotgun states are idle, pull back, shoot and reload; each one that is
            // entered needs its own registration.
            Content.AddEntityState(typeof(IdleShotgun));
            Content.AddEntityState(typeof(PullBackShotgun));
            Content.AddEntityState(typeof(ReloadShotgun));
            Content.AddEntityState(typeof(ShootShotgun));

            Content.AddEntityState(typeof(GrenadeLauncher));

            Content.AddEntityState(typeof(MicroMissleLauncher));

            Content.AddEntityState(typeof(Flamethrower));

            // These three shock and burn states are listed under primaries along with the other
            // primary weapon states.
            Content.AddEntityState(typeof(BurnNearbyTargets));
            Content.AddEntityState(typeof(ActivateSelfShock));
            Content.AddEntityState(typeof(ShockCooldown));
            //~Primary

            //Secondary
            Content.AddEntityState(typeof(CritCannon));

            Content.AddEntityState(typeof(ShootHowitzerCannon));
            Content.AddEntityState(typeof(ChargeHowitzerCannon));

            Content.AddEntityState(typeof(KnockerCannon));

            Content.AddEntityState(typeof(CalibratePiercingCannon));
            Content.AddEntityState(typeof(ShootPiercingCannonProjectile));
            Content.AddEntityState(typeof(ShootPiercingCannonHitScan));


            Content.AddEntityState(typeof(BasicCannon));



            Content.AddEntityState(typeof(FrenchGun));


            Content.AddEntityState(typeof(AACannon));


            Content.AddEntityState(typeof(DetonateNearTarget));


            Content.AddEntityState(typeof(ShootSplashCannon));


            // The full path fixes which CelestialCannon type is meant. SkillStates resolves to
            // TanksMod.SkillStates because this code sits inside the TanksMod namespace.
            Content.AddEntityState(typeof(SkillStates.BasicTank._SECONDARY.CelestialCannon.CelestialCannon));
            // Charge, full and super variants, then the cool-off state, are each registered
            // separately.
            Content.AddEntityState(typeof(CelestialCannonCharge));
            Content.AddEntityState(typeof(CelestialCannonChargeSuper));
            Content.AddEntityState(typeof(CelestialCannonFull));
            Content.AddEntityState(typeof(CelestialCannonFullSuper));
            Content.AddEntityState(typeof(CelestialCannonCoolOff));


            // Charge, cooldown and shoot states of the obliterator cannon are three types, all
            // needed for its sequence.
            Content.AddEntityState(typeof(ChargeObliteratorCannon));
            Content.AddEntityState(typeof(CooldownObliteratorCannon));
            Content.AddEntityState(typeof(ShootObliteratorCannon));

            
            Content.AddEntityState(typeof(AutoCannon));


            // Three minigun states against four minigun sound events in Sounds; the spinning sound
            // has no state of its own.
            Content.AddEntityState(typeof(Minigun_WhineUp));
            Content.AddEntityState(typeof(Minigun_WhineDown));
            Content.AddEntityState(typeof(Minigun_Fire));


            //~Secondary

            //DashStuff
            Content.AddEntityState(typeof(Plow));
            Content.AddEntityState(typeof(Spikes));
            Content.AddEntityState(typeof(Turbo));
            //~DashStuff

            //Utility
            Content.AddEntityState(typeof(SuperJump));


            // RipDozer charging and dash are separate states, registered after BullDozer.
            Content.AddEntityState(typeof(BullDozer));

            Content.AddEntityState(typeof(RipDozerCharging));
            Content.AddEntityState(typeof(RipDozerDash));


            // Burrow has two possible outcomes, success and failure, and each outcome state is
            // listed.
            Content.AddEntityState(typeof(Burrow));

            Content.AddEntityState(typeof(EmergeSuccessful));
            Content.AddEntityState(typeof(EmergeFailed));
            //~Utility

            //Special
            Content.AddEntityState(typeof(DropLandmine));



            // Aiming and dropping the mini mines are two states.
            Content.AddEntityState(typeof(AimMiniMines));
            Content.AddEntityState(typeof(DropMiniMines));


            Content.AddEntityState(typeof(BarrelLauncher));


            Content.AddEntityState(typeof(SelfDestruct));


            // Aim, fire and lower form the missile launcher's sequence; all three are listed.
            Content.AddEntityState(typeof(AimMissleLauncher));
            Content.AddEntityState(typeof(FireMissleLauncher));
            Content.AddEntityState(typeof(LowerMissleLauncher));


            Content.AddEntityState(typeof(Evade));
            //~Special
            ///////////// TANK /////////////////////



            ///////////// LANDMINE /////////////////
            Content.AddEntityState(typeof(BaseMineState));

            // These names resolve through the using for TanksMod.SkillStates.Landmine.
            Content.AddEntityState(typeof(BaseMineArmingState));

            Content.AddEntityState(typeof(Arm));

            Content.AddEntityState(typeof(MineArmingUnarmed));

            Content.AddEntityState(typeof(MineArmingWeak));

            Content.AddEntityState(typeof(MineArmingFull));

            Content.AddEntityState(typeof(PreDetonate));

            Content.AddEntityState(typeof(Detonate));

            Content.AddEntityState(typeof(WaitForStick));

            Content.AddEntityState(typeof(WaitForTarget));
            ///////////// LANDMINE /////////////////



            ///////////// MINILANDMINE /////////////
            Content.AddEntityState(typeof(SkillStates.MiniLandmine.BaseMineState));

            // These names match the landmine block above but come from SkillStates.MiniLandmine,
            // which has no using directive, so the full path keeps the two sets apart and
            // registers both.
            Content.AddEntityState(typeof(SkillStates.MiniLandmine.BaseMineArmingState));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.Arm));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.MineArmingUnarmed));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.MineArmingWeak));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.MineArmingFull));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.PreDetonate));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.Detonate));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.WaitForStick));

            Content.AddEntityState(typeof(SkillStates.MiniLandmine.WaitForTarget));
            ///////////// MINILANDMINE /////////////

            ///////////// XTRA SHIPPINGPOD /////////
            Content.AddEntityState(typeof(Pods.ShippingContainerPod.ContainerPodBaseState));
            // Pods has no using directive, so it resolves as TanksMod.Pods from this namespace.
            Content.AddEntityState(typeof(Pods.ShippingContainerPod.Descent));
            Content.AddEntityState(typeof(Pods.ShippingContainerPod.Landed));
            Content.AddEntityState(typeof(Pods.ShippingContainerPod.PreRelease));
            Content.AddEntityState(typeof(Pods.ShippingContainerPod.Release));
            Content.AddEntityState(typeof(Pods.ShippingContainerPod.ReleaseFinished));
            ///////////// XTRA SHIPPINGPOD /////////

            Content.AddEntityState(typeof(Pods.XtraDropImpactPod.Decent));

            ///////////// XTRA /////////////////

            //Primary
            Content.AddEntityState(typeof(BobSempleTurret));
            // PA_EMP is listed among the Xtra primaries.
            Content.AddEntityState(typeof(PA_EMP));
            Content.AddEntityState(typeof(Calliope));
            Content.AddEntityState(typeof(RapidAutoCannon));
            //~Primary


            //Secondary
            Content.AddEntityState(typeof(RogueCannon));
            // Pairs with the PA_OppensNukeCannonSound field in Sounds.
            Content.AddEntityState(typeof(PA_OppensNuke));
            Content.AddEntityState(typeof(AimArtilleryCannon));
            Content.AddEntityState(typeof(FireArtilleryCannon));
            Content.AddEntityState(typeof(CryoCannon));
            Content.AddEntityState(typeof(DoubleBarrelCannon));
            // Fire-once and fire-double are separate states after the base double-barrel state, so
            // each firing mode can be entered on its own.
            Content.AddEntityState(typeof(DoubleBarrelCannonFireOnce));
            Content.AddEntityState(typeof(DoubleBarrelCannonFireDouble));
            Content.AddEntityState(typeof(BritishCannon));
            // GigaCannon's Idle, Fire and FireHitScan are written with full paths, which pins down
            // which of these common names is meant.
            Content.AddEntityState(typeof(SkillStates.BasicXtraTank._SECONDARY.GigaCannon.Idle));
            Content.AddEntityState(typeof(SkillStates.BasicXtraTank._SECONDARY.GigaCannon.Fire));
            Content.AddEntityState(typeof(SkillStates.BasicXtraTank._SECONDARY.GigaCannon.FireHitScan));
            //~Secondary

            //Utility
            Content.AddEntityState(typeof(Jets));
            Content.AddEntityState(typeof(PA_Overclock));
            // The class shares its name with its namespace, so it is written with the full path;
            // SwitchIdle on the next line is also written in full.
            Content.AddEntityState(typeof(SkillStates.BasicXtraTank._UTILITY.PowerCycle.PowerCycle));
            Content.AddEntityState(typeof(SkillStates.BasicXtraTank._UTILITY.PowerCycle.SwitchIdle));
            // The confirm and SwitchTo states resolve through the PowerCycle using directive.
            Content.AddEntityState(typeof(SwitchConfirm));
            Content.AddEntityState(typeof(SwitchToBase));
            Content.AddEntityState(typeof(SwitchTo_Mobility));
            Content.AddEntityState(typeof(SwitchTo_Defense));
            Content.AddEntityState(typeof(SwitchTo_Offense));
            //~Utility



            //PowerCycle
            Content.AddEntityState(typeof(Mobility));
            // Mode states from PowerCycle.Modes; Offense has a separate OffensePost state that
            // also needs registering.
            Content.AddEntityState(typeof(Defense));
            Content.AddEntityState(typeof(Offense));
            Content.AddEntityState(typeof(OffensePost));
            //PowerCycle

            //Special
            Content.AddEntityState(typeof(Shields));
            // Blasticular has no using directive, so its two states are written with full paths.
            Content.AddEntityState(typeof(SkillStates.BasicXtraTank._SPECIAL.Blasticular.BlasticularFiring));
            Content.AddEntityState(typeof(SkillStates.BasicXtraTank._SPECIAL.Blasticular.BlasticularCooldown));
            //~Special

            ///////////// XTRA /////////////////

            Content.AddEntityState(typeof(SkillStates.BasicNemesisTank._PRIMARY.Blaster));
        }
    }
}
