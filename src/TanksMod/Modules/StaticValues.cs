/*
 * Holds the mod's tuning numbers as named fields, grouped by weapon, skill or system: damage
 * coefficients, reload and cooldown times, blast radii, projectile speeds, fuel costs and heat
 * rates. Nothing here runs; the fields only supply values. Every field is const except
 * baseJumpPower, which is static and so can be reassigned while the game runs. Equal figures in
 * different groups, such as the many radii of 5, are separate fields, so each must be edited on
 * its own.
 */
using RoR2;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace TanksMod.Modules
{
    /// <summary>
    /// Being internal and static, the class has no instances, and only code in this assembly can
    /// reach its fields.
    /// </summary>
    internal static class StaticValues
    {
        //GraceCONE
        internal const float primaryForwardDirectionGraceConeFactor = 0.75f;
        /// <summary>
        /// Together with the primary factor above, the five grace cone factors range from 0.5 to
        /// 0.75: three sit at 0.75, special at 0.70 and mainTurret at 0.5.
        /// </summary>
        internal const float specialForwardDirectionGraceConeFactor = 0.70f;
        internal const float mainTurretDirectionGraceConeFactor = 0.5f;
        internal const float mainGunDirectionGraceConeFactor = 0.75f;
        internal const float splashCannonDirectionGraceConeFactor = 0.75f;
        //FUEL
        internal const float fuelAmount = 100;

        /// <summary>
        /// refuelRate is a quarter of fuelAmount, so four applications of 25 bring an empty
        /// 100-point tank back to full; delayRefuelTime is a separate value of 2.
        /// </summary>
        internal const float refuelRate = 25f;
        internal const float delayRefuelTime = 2f;

        //PASSIVE
        internal const float passive_jumpThrust_FuelConsumption = 75f;
        /// <summary>
        /// passive_jumpThrust_FuelConsumption above takes 75 of the 100-point fuelAmount, leaving
        /// 25. The hover multiplier is 1, so it leaves any value it scales unchanged.
        /// </summary>
        internal const float passive_jumpThrust_Multiplier = 40f;
        internal const float passive_jumpHover_Multiplier = 1f;
        internal const float passive_flight_RotationSpeed = 100f;

        //Hoarders Secondary Machine Gun
        internal const float machineGun_Damage_Coefficient = .8f;
        internal const float machineGun_Reload_Time = 4f;

        //Lost Fragment Shotgun
        internal const int shotgun_Ammo_Count = 6;
        /// <summary>
        /// The shotgun pairs a normal and a stunt shot: 12 pellets at 0.75 each against 18 pellets
        /// at 1.5 each. Taken as pellets times coefficient, that is 9 against 27, three times as
        /// much for the stunt shot.
        /// </summary>
        internal const float shotgun_Damage_Coefficient = 0.75f;
        internal const float shotgun_Damage_Stunt_Coefficient = 1.5f;
        internal const float shotgun_Reload_Time = 1f;
        /// <summary>
        /// Pellet and ammo counts are ints while their coefficients are floats; a product such as
        /// 12 * 0.75f is evaluated as float and gives 9.
        /// </summary>
        internal const int shotgun_Pellet_Count = 12;
        internal const int shotgun_Pellet_Stunt_Count = 18;
        internal const float shotgun_noFire_waitTime = 2f;
        /// <summary>
        /// Holds the same 30 as landmine_Mini_AddOneStock_FuelAmount_Requirement further down, but
        /// the two fields do not track each other.
        /// </summary>
        internal const float shotgun_AddOneStock_FuelAmount_Requirement = 30f;

        //Hoarders Secondary Grenade Launcher
        internal const float grenade_launcher_Damage_Coefficient = 2.5f;
        /// <summary>
        /// Four pellets at 2.5 each sum to 10 if every pellet lands, the same figure as
        /// micro_missle_launcher_Damage_Coefficient below.
        /// </summary>
        internal const int grenade_launcher_Pellet_Count = 4;
        internal const float grenade_launcher_reload_time = 4f;
        internal const float grenade_launcher_blast_radius = 5f;

        //Rockstick Launcher
        internal const float micro_missle_launcher_Damage_Coefficient = 10;
        internal const float micro_missle_launcher_reload_time = 3f;
        /// <summary>
        /// This and the damage coefficient above are whole-number literals with no f suffix; an int
        /// literal this small converts to float exactly.
        /// </summary>
        internal const float micro_missle_launcher_blast_radius = 8;

        //Burners Secondary Flamethrower
        internal const float flamethrower_Damage_Coefficient = .25f;
        /// <summary>
        /// Against a fuelAmount of 100, six deductions of 15 use 90 and leave 10, too little for a
        /// seventh.
        /// </summary>
        internal const float flamethrower_Fuel_Consumption = 15f;
        internal const float flamethrower_Burn_Range = 1.5f;
        /// <summary>
        /// Base speed and speed bonus are both 30, so the base plus the full bonus comes to 60 if
        /// the two are added.
        /// </summary>
        internal const float flamethrower_Projectile_Base_Speed = 30f;
        internal const float flamethrower_Projectile_Speed_Bonus = 30f;

        //Guardians Ultr Anntenna
        internal const float ultrantenna_Damage_Coefficient = 2.5f;
        internal const float ultrantenna_BlastRadius = 5f;
        internal const float ultrantenna_ReloadTime = 7f;

        //Hoarders Main Cannon
        internal const float mainCannon_Damage_Coefficient = 12f;
        internal const float mainCannon_CritChance_Damage_Multiplier = .15f;
        internal const float mainCannon_ReloadTime = 7f;
        internal const float mainCannon_BlastRadius = 10f;
        internal const float mainCannon_ProjectileSpeed = 125f;

        //Burners Mortar
        internal const float howitzerCannon_Damage_Coefficient = 70;
        /// <summary>
        /// The proc coefficient of 3 is three times obliteratorCannon_Proc_Coefficient, the only
        /// other proc value in this class.
        /// </summary>
        internal const float howitzerCannon_Proc_Coefficient = 3f;
        internal const float howitzerCannon_ChargeTime = 2f;
        /// <summary>
        /// The explosion force constants run from 3000 (cannonNKII) through 4000 (landmine) and
        /// 5000 (howitzer) to 10000 (obliterator).
        /// </summary>
        internal const float howitzerCannon_Explosion_Force = 5000f;
        /// <summary>
        /// A reload of 16 also appears in rogueCannon_ReloadTime, and the damage coefficient of 70
        /// equals artillery_Min_Damage_Coefficient; all are independent fields.
        /// </summary>
        internal const float howitzerCannon_ReloadTime = 16f;
        internal const float howitzerCannon_BlastRadius = 15f;
        internal const float howitzerCannon_ProjectileSpeed = 75f;

        //Cromwells Cannon
        internal const float cromwellCannon_Damage_Coefficient = 17f;
        internal const float cromwellCannon_ReloadTime = 3f;
        internal const float cromwellCannon_BlastRadius = 5;
        internal const float cromwellCannon_ProjectileSpeed = 150;

        //T - 62 Cannon
        internal const float tSixtyTwoCannon_Damage_Coefficient = 25f;
        /// <summary>
        /// T-62 keeps two damage coefficients: 25 for the projectile and 35 under the HitScan name,
        /// which is 40% higher (25 * 1.4 = 35).
        /// </summary>
        internal const float tSixtyTwoCannon_HitScan_Damage_Coefficient = 35f;
        internal const float tSixtyTwoCannon_ReloadTime = 5f;
        internal const float tSixtyTwoCannon_BlastRadius = 2f;
        internal const float tSixtyTwoCannon_ProjectileSpeed = 170f;
        internal const float tSixtyTwoCannon_Calibration_Time = 1f;

        //French Cannon
        internal const float frenchGun_Damage_Coefficient = 5.5f;

        //Maus Cannon
        internal const float mausCannon_Damage_Coefficient = 54;
        /// <summary>
        /// The Maus damage coefficient of 54 equals doubleBarrelCannon_Damage_Coefficient; editing
        /// one leaves the other at 54.
        /// </summary>
        internal const float mausCannon_ReloadTime = 12f;
        internal const float mausCannon_BlastRadius = 7f;
        internal const float mausCannon_ProjectileSpeed = 200;

        //Minigun
        internal const float minigun_Damage_Coefficient = 0.5f;
        internal const float minigun_FireDamage_Coefficient = .55f;
        /// <summary>
        /// Heat values are fractions of a whole. Summed from zero at .35 per shot, two shots give
        /// 0.70, still under the .75 threshold, and a third gives 1.05.
        /// </summary>
        internal const float minigun_HeatPercentage_Trigger_Threshold = .75f;
        internal const float minigun_Heat_BuildUp_PerShot = .35f;
        internal const float minigun_Heat_Cooldown_Rate = .25f;
        /// <summary>
        /// The punish cooldown rate of 0.1 is well under the normal 0.25;
        /// blast_Overheat_Punish_CooldownRate further down uses the same 0.1.
        /// </summary>
        internal const float minigun_Overheat_Punish_Cooldown_Rate = 0.1f;

        //AA_Cannon
        internal const float aaCannon_Damage_Coefficient = 3f;
        internal const float aaCannon_blastRadius = 5.5f;
        /// <summary>
        /// Multiplied by the coefficient of 3 above, a blast multiplier of 2.5 gives 7.5.
        /// </summary>
        internal const float aaCannon_Blast_Damage_Multiplier = 2.5f;
        /// <summary>
        /// This speed penalty is a fraction (0.6), while the power cycle speed values further down
        /// are whole numbers such as 70.
        /// </summary>
        internal const float aaCannon_walkSpeedPenalty_Coefficient = 0.6f;
        /// <summary>
        /// The impact radius of 2 is separate from, and smaller than, aaCannon_blastRadius at 5.5.
        /// </summary>
        internal const float aaCannon_ImpactBlastRadius = 2f;
        internal const float aaCannon_ProjectileSpeed = 200;
        //PA_Cannon
        internal const float cannonMKII_Damage_Max_Coefficient = 55f;
        /// <summary>
        /// cannonMKII damage spans 22 to 55, so the max is 2.5 times the min; cannonMKII_MaxRange
        /// of 150 sits beside them.
        /// </summary>
        internal const float cannonMKII_Damage_Min_Coefficient = 22f;
        internal const float cannonMKII_MaxRange = 150f;
        internal const float cannonMKII_BulletSpeed = 50;

        internal const float cannonNKII_Explosion_Force = 3000;

        internal const float cannonMKII_Pellet_Damage_Coefficient = 0.049999997f;
        internal const float cannonMKII_ReloadTime = 10f;
        internal const float cannonMKII_BlastRadius = 16f;
        /// <summary>
        /// cannonMKII has two speed fields: BulletSpeed 50 above and ProjectileSpeed 80 here.
        /// </summary>
        internal const float cannonMKII_ProjectileSpeed = 80;

        //Celestial Cannon
        internal const float celestialCannon_Damage_Coefficient = 18f;
        /// <summary>
        /// Celestial damage steps from 18 to 45 to 90 for the normal, charge and super charge
        /// shots, which is 2.5 times and then 2 times the step before.
        /// </summary>
        internal const float celestialCannon_Damage_Charge_Coefficient = 45f;
        internal const float celestialCannon_Damage_SuperCharge_Coefficient = 90f;
        /// <summary>
        /// The max fuel use of 100 equals the whole fuelAmount; the min of 40 is under half of it.
        /// </summary>
        internal const float celestialCannon_Fuel_Min_Consumption = 40f;
        internal const float celestialCannon_Fuel_Max_Consumption = 100f;
        /// <summary>
        /// Going from the min of 40 to the max of 100 covers 60 units, which is four drains of 15.
        /// </summary>
        internal const float celestialCannon_Fuel_DrainRate = 15f;
        internal const float celestialCannon_Charge_Time = 2f;
        internal const float celestialCannon_SuperCharge_Time = 3f;
        internal const float celestialCannon_SuperCharge_Delay = 0.5f;

        //Obliterator Cannon
        internal const float obliteratorCannon_ReloadTime = 21f;
        /// <summary>
        /// This field and obliteratorCannon_BlastRadius below both hold 5, so a change to one is
        /// not seen through the other.
        /// </summary>
        internal const float obliteratorCannon_ExplosionRadius = 5f;
        /// <summary>
        /// 120 is the obliterator's damage coefficient, below artillery's max of 140 and
        /// sd_Damage_Coefficient at 1000.
        /// </summary>
        internal const float obliteratorCannon_Damage_Coefficient = 120f;
        internal const float obliteratorCannon_Proc_Coefficient = 1f;
        internal const float obliteratorCannon_ChargeTime = 2f;
        internal const float obliteratorCannon_Explosion_Force = 10000f;
        /// <summary>
        /// ChargeTime 2, CooldownTime 4 and ReloadTime 21 are three independent timings for the
        /// same cannon.
        /// </summary>
        internal const float obliteratorCannon_CooldownTime = 4f;
        internal const float obliteratorCannon_BlastRadius = 5;
        internal const float obliteratorCannon_ProjectileSpeed = 200;

        //AutoCannon
        internal const float autoCannon_Damage_Coefficient = 20f;
        /// <summary>
        /// The last-shell values shift each normal one: a multiplier of 2 turns the 20 coefficient
        /// into 40, speed rises from 150 to 200 and blast radius falls from 7 to 4.
        /// </summary>
        internal const float autoCannon_Damage_LastShell_Multiplier = 2f;

        internal const float autoCannon_ReloadTime = 14f;

        internal const float autoCannon_Projectile_Speed = 150f;
        internal const float autoCannon_Projectile_LastShell_Speed = 200f;

        internal const float autoCannon_Projectile_BlastRadius = 7f;
        internal const float autoCannon_Projectile_LastShell_BlastRadius = 4f;

        /// <summary>
        /// Last-shell knockback is split into two values: 100 for the projectile and a power of 1
        /// for the player.
        /// </summary>
        internal const float autoCannon_Projectile_LastShell_KnockbackForce = 100f;
        internal const float autoCannon_Player_Knockback_LastShell_Power = 1f;

        //BOB Ram
        internal const float dashRam_Cooldown = 2f;
        internal const float dashRam_Damage_Coefficient = 10f;
        /// <summary>
        /// Measured against a fuelAmount of 100, the min consumption of 50 is half the tank, and
        /// the fuel gain of 40 returns less than that.
        /// </summary>
        internal const float dashRam_FuelConsumption_Min = 50f;
        internal const float dashRam_Damage_Multiplier = 1.5f;
        internal const float dashRam_FuelGain = 40f;
        internal const float dashRam_Damage_Bleed_Coefficient = 5.5f;
        internal const float dashRam_Bleed_FuelAmount = 50f;
        internal const float dashRam_Bleed_FuelConsumption_Min = 50f;
        /// <summary>
        /// The bleed max of 125 exceeds the whole fuelAmount of 100, and the bleed fuel amount of
        /// 50 equals the bleed min.
        /// </summary>
        internal const float dashRam_Bleed_FuelConsumption_Max = 125f;
        internal const float dashRam_Constant_Cooldown = 1f;
        internal const float dashRam_Damage_Constant_Coefficient = 2.5f;
        internal const float dashRam_Constant_FuelConsumption_Drain = 30f;
        internal const float dashRam_Constant_FuelConsumption_RamGain = 20f;
        /// <summary>
        /// With one drain of 30 and one ram gain of 20 applied, the constant ram comes out 10 fuel
        /// down; its speed multiplier is 2.5.
        /// </summary>
        internal const float dashRam_Constant_SpeedMultiplier = 2.5f;

        //BOB Noob Jump
        internal const float superJumpRam_Damage_Constant_Coefficient = 25f;
        /// <summary>
        /// superJumpRam uses between 50 and 75 fuel; the max matches
        /// passive_jumpThrust_FuelConsumption.
        /// </summary>
        internal const float superJumpRam_FuelConsumption_Min = 50f;
        internal const float superJumpRam_FuelConsumption_Max = 75f;
        internal const float superjump_Jump_Power_Multiplier = 3f;
        /// <summary>
        /// A speed multiplier of 4 is the largest here, above dashRam_Constant_SpeedMultiplier at
        /// 2.5 and ma_speedMultiplier at 1.7.
        /// </summary>
        internal const float superjump_Speed_Multiplier = 4f;
        internal const float superjump_Jump_Power_Reduction_Multiplier = 1.25f;

        //Machine Assault
        internal const float ma_Cooldown = 1f;
        /// <summary>
        /// Machine Assault has its own fuel amount of 50, half the general fuelAmount; the repair
        /// drone below likewise has its own 25.
        /// </summary>
        internal const float ma_fuelAmount = 50f;
        internal const float ma_Initial_Ram_Damage_Coefficient = 3.5f;
        internal const float ma_Push_Damage_Coefficient = 2f;
        /// <summary>
        /// Against ma_fuelAmount of 50, two deductions of 20 use 40 and leave 10.
        /// </summary>
        internal const float ma_FuelConsumption = 20f;
        internal const float ma_speedMultiplier = 1.7f;

        //Repair Drone
        internal const float rd_Cooldown = 7f;
        internal const float rd_fuelAmount = 25f;
        internal const float rd_Damage_Coefficient = 40f;
        internal const float rd_chargeTime = 1f;
        /// <summary>
        /// A consumption of 100 equals fuelAmount and is four times rd_fuelAmount of 25; the
        /// failed-charge punishment of 35 is a separate, smaller cost.
        /// </summary>
        internal const float rd_FuelConsumption = 100f;
        internal const float rd_FailedCharge_FuelPunishment = 35f;

        //Trench raider
        internal const float trench_Damage_Coefficient = 9;
        /// <summary>
        /// Five applications of 20 use up a full 100-point tank.
        /// </summary>
        internal const float trench_FuelConsumptionPerSecond = 20;
        internal const float trench_BlastRadius = 10f;

        //Landmine
        internal const float landmine_CooldownTime = 10f;
        /// <summary>
        /// The full and Mini landmine pair up as cooldown 10 against 3, damage 30 against 7.5 and
        /// radius 10 against 5; the mini damage is a quarter of the full.
        /// </summary>
        internal const float landmine_Damage_Coefficient = 30f;
        internal const float landmine_Explosion_Force = 4000f;
        internal const float landmine_Explosion_Radius = 10;
        internal const float landmine_Mini_CooldownTime = 3f;
        internal const float landmine_Mini_Damage_Coefficient = 7.5f;
        internal const float landmine_Mini_Explosion_Radius = 5;
        /// <summary>
        /// Range 25 and spread 5 have no counterpart among the full landmine values.
        /// </summary>
        internal const float landmine_Mini_Range = 25f;
        internal const float landmine_Mini_Spread = 5f;
        internal const float landmine_Mini_AddOneStock_FuelAmount_Requirement = 30f;

        //JVui Barrel
        internal const float barrel_CooldownTime = 14f;
        internal const float barrel_Damage_Coefficient = 65f;
        /// <summary>
        /// The stunt coefficient of 55 is lower than the normal 65 above it.
        /// </summary>
        internal const float barrel_Stunt_Damage_Coefficient = 55f;
        /// <summary>
        /// The zone multiplier is a fraction: 0.14 times the 65 coefficient gives 9.1.
        /// </summary>
        internal const float barrel_Zone_Total_Damage_Multiplier = .14f;
        internal const float barrel_impact_Damage_Coefficient = 1f;
        internal const float barrel_Blast_Radius = 18f;
        internal const float barrel_Zone_Radius = 8f;
        internal const float barrel_Lifetime = 5;
        /// <summary>
        /// Both lifetimes are int literals; the after-impact value of 7 is 2 longer than the base
        /// lifetime of 5.
        /// </summary>
        internal const float barrel_Lifetime_After_Impact = 7;
        internal const float barrel_Fuel_Consumption = 25f;

        //Sonic Detonator
        internal const float sd_Damage_Coefficient = 1000f;
        /// <summary>
        /// 1000 is by far the largest coefficient in the class; sd_Range is 35.
        /// </summary>
        internal const float sd_Range = 35f;

        //Mephistopheles
        internal const float ml_CooldownTime = 30f;
        /// <summary>
        /// Mephistopheles damage spans 9 to 30 with a max flight time of 1.5;
        /// calliope_Max_Damage_FlightTime below holds the same 1.5 in its own field.
        /// </summary>
        internal const float ml_Min_Damage_Coefficient = 9;
        internal const float ml_Max_Damage_Coefficient = 30f;
        internal const float ml_Damage_Max_FlightTime = 1.5f;
        /// <summary>
        /// Among the range values only artillery_Range, at 1000, is larger than 350.
        /// </summary>
        internal const float ml_Range = 350f;
        internal const float ml_Blast_Radius = 10;

        //Evade
        internal const float evade_Damage_Coefficient = 1.5f;
        internal const float evade_CooldownTime = 12;
        internal const float evade_BlastRadius = 10f;

        //Base frame buffs
        internal const float passive_armor = 30;
        internal const float burstThrusters_Jump_FuelConsumption = 25f;

        /// <summary>
        /// Hover costs are 10 base, 25 to ascend and 5 to descend, so ascending costs five times as
        /// much as descending.
        /// </summary>
        internal const float hoverThrusters_BaseFuelConsuption = 10f;
        internal const float hoverThrusters_AscendFuelConsuption = 25f;
        internal const float hoverThrusters_DescendFuelConsuption = 5f;
        /// <summary>
        /// This is the one static non-const field, so it can be assigned at run time, and every
        /// reader then sees the new value.
        /// </summary>
        internal static float baseJumpPower = 13.5f;
        internal const float passive_Ram_DamageCoefficient = .25f;
        /// <summary>
        /// A multiplier of 1 leaves whatever it scales unchanged; for example, 0.25 stays 0.25.
        /// </summary>
        internal const float passive_Ram_TruckKan_Bonus_DamageCoefficientMultiplier = 1f;
        internal const float passive_Booster_Burn_DamageCoefficient = 1f;

        //TOS 20mm
        internal const float bobSempleTurret_Damage_Coefficient = 2;

        //PA_EMP
        internal const float PA_EMP_Damage_Coefficient = 20;
        /// <summary>
        /// A radius of 25 is also the value of bigBadCannon_Max_BlastRadius.
        /// </summary>
        internal const float PA_EMP_BlastRadius = 25f;
        //swarmer rocket launcher
        internal const float calliope_Min_Damage_Coefficient = 12;
        /// <summary>
        /// The calliope max damage of 24 is twice the min of 12, and the reload is counted per
        /// rocket.
        /// </summary>
        internal const float calliope_Max_Damage_Coefficient = 24;
        internal const float calliope_Reload_Time_Per_Rocket = 5;
        internal const float calliope_Blast_Radius = 10f;
        internal const float calliope_Projectile_Speed = 200;
        internal const float calliope_Max_Damage_FlightTime = 1.5f;

        //RapidAutocannon
        internal const float rapidAutoCannon_Damage_Coefficient = 5f;
        internal const float rapidAutoCannon_Blast_Radius = 5f;
        internal const float rapidAutoCannon_ProjectileSpeed = 200;
        /// <summary>
        /// The ammo count is an int, 12, the same number as shotgun_Pellet_Count.
        /// </summary>
        internal const int rapidAutoCannon_AmmoCount = 12;
        internal const float rapidAutoCannon_ReloadTime = 4f;

        //Rogue Cannon
        internal const float rogueCannon_Damage_Coefficient = 75;
        internal const float rogueCannon_ReloadTime = 16f;
        internal const float rogueCannon_BlastRadius = 12.5f;
        internal const float rogueCannon_ProjectileSpeed = 120;

        //PA_Oppensnuke
        internal const float PA_OppensNuke_DamageCoefficient = 90;
        /// <summary>
        /// 90 also appears in celestialCannon_Damage_SuperCharge_Coefficient as an independent
        /// field.
        /// </summary>
        internal const float PA_OppensNuke_BlastRadius = 18f;

        //Artillery

        internal const float artillery_Min_Damage_Coefficient = 70;
        /// <summary>
        /// Artillery doubles from min to max in both damage (70 to 140) and blast range (8 to 16).
        /// </summary>
        internal const float artillery_Max_Damage_Coefficient = 140;
        internal const float artillery_Min_BlastRange = 8;
        internal const float artillery_Max_BlastRange = 16;

        internal const float artillery_ReloadTime = 20;
        /// <summary>
        /// 1000 is the largest range value in the class; drop power 10 and max-damage time 2 are
        /// separate settings.
        /// </summary>
        internal const float artillery_Range = 1000;
        internal const float artillery_Projectile_Speed = 200;
        internal const float artillery_Projectile_DropPower = 10;
        internal const float artillery_MaxDamage_Time = 2;


        //Cryo Cannon
        internal const float cryoCannon_Damage_Coefficient = 15;
        internal const float cryoCannon_Blast_Radius = 10;
        internal const float cryoCannon_ReloadTime = 5;
        internal const float cryoCannon_ProjectileSpeed = 150;

        //Cannon Man ii
        internal const float doubleBarrelCannon_Damage_Coefficient = 54;
        internal const float doubleBarrelCannon_BlastRadius = 9f;
        internal const float doubleBarrelCannon_ReloadTime = 13f;
        internal const float doubleBarrelCannon_ProjectileSpeed = 125;
        /// <summary>
        /// The reduced charge-up of 0.5 is a fifth of the full 2.5.
        /// </summary>
        internal const float doubleBarrelCannon_ChargeUpTime = 2.5f;
        internal const float doubleBarrelCannon_ReducedChargeUpTime = 0.5f;
        //brit cannon
        internal const float britCannon_Damage_Coefficient = 24;
        internal const float britCannon_Blast_Radius = 3;
        internal const float britCannon_ProjectileSpeed = 200;
        /// <summary>
        /// A reload of 3 matches cromwellCannon_ReloadTime.
        /// </summary>
        internal const float britCannon_ReloadTime = 3;

        //big bad cannon
        internal const float bigBadCannon_Min_ReloadTime = 4;
        /// <summary>
        /// bigBadCannon keeps min and max pairs for reload (4 to 30), projectile speed (50 to 150),
        /// damage (20 to 110) and blast radius (10 to 25), along with an int cap of 10 charges.
        /// </summary>
        internal const float bigBadCannon_Max_ReloadTime = 30;
        internal const float bigBadCannon_Min_ProjectileSpeed = 50;
        internal const float bigBadCannon_Max_ProjectileSpeed = 150;
        internal const int bigBadCannon_Max_Charges = 10;
        internal const float bigBadCannon_ChargeUp_Time = 1;
        /// <summary>
        /// This percentage is written as 80, a whole number, not as 0.8.
        /// </summary>
        internal const float bigBadCannon_MovementSpeedReductionPercentage = 80;
        internal const float bigBadCannon_Min_Damage_Coefficient = 20;
        internal const float bigBadCannon_Max_Damage_Coefficient = 110;
        internal const float bigBadCannon_Min_BlastRadius = 10;
        internal const float bigBadCannon_Max_BlastRadius = 25;
        /// <summary>
        /// This reload of 15 is a field apart from the min and max reload times above and lies
        /// between them.
        /// </summary>
        internal const float bigBadCannon_ReloadTime = 15;

        //Jets
        internal const float jets_Min_ThrustPowerMultiplier = 1.25f;
        /// <summary>
        /// Thrust spans 1.25 to 2; added three times from the min, a buildup of .25 reaches the max
        /// (1.25 + 0.75 = 2).
        /// </summary>
        internal const float jets_Max_ThrustPowerMultiplier = 2f;
        internal const float jets_Thrust_BuildupRate = .25f;
        internal const float jets_Fuel_DrainRate = 70f;

        //PowerCyle
        internal const float power_Cycle_Evade_AttackSpeed_Reduction = 50;
        /// <summary>
        /// Power cycle values are whole numbers such as 50, 100 and 500, not fractions like the 0.6
        /// speed penalty above.
        /// </summary>
        internal const float power_Cycle_Evade_Cooldown_Increase = 50;
        internal const float power_Cycle_Evade_Speed_Increase = 50;
        internal const float power_Cycle_Evade_ThrustPower_Increase = 10;
        internal const float power_Cycle_Evade_EnginePower_Increase = 50;

        internal const float power_Cycle_Defense_Speed_Reduction = 70;
        internal const float power_Cycle_Defense_ThrustPower_Reduction = 100;
        /// <summary>
        /// An armor increase of 500 is the largest power cycle value; passive_armor is 30.
        /// </summary>
        internal const float power_Cycle_Defense_Armor_Increase = 500;

        internal const float power_Cycle_Offense_Damage_Increase = 100;
        internal const float power_Cycle_Offense_Cooldown_Reduction = 50;
        internal const float power_Cycle_Offense_AttackSpeed_Increase = 50;


        //ShieldGenerator Special Skill Shields
        internal const float shields_StartDelay = .35f;
        /// <summary>
        /// The start delay of .35 is a small fraction of the 4 lifetime.
        /// </summary>
        internal const float shields_LifeTime = 4f;

        //Berzerker Rifle
        internal const float blast_DamageCoefficient = 15f;
        /// <summary>
        /// A shot count stored as a float, so 1 / 12f gives a fraction of about 0.083 rather than
        /// integer 0.
        /// </summary>
        internal const float blast_HeatRate_ShotsTillOverheat = 12f;
        internal const float blast_CooldownRate = 0.3f;
        internal const float blast_Overheat_Punish_CooldownRate = 0.1f;
        internal const float blast_BlastRadius = 10f;
        internal const float blast_ProjectileSpeed = 125f;

        //Special Heat Discharge
        internal const float SPECIAL_Empty_FuelBonus = 200f;

        //PA_Overclock
        internal const float PA_Overclock_ImpactRadius = 16f;
        /// <summary>
        /// The impact values (radius 16, coefficient 60) are larger than the jump values (radius
        /// 10, coefficient 10).
        /// </summary>
        internal const float PA_Overclock_ImpactDamageCoefficient = 60f;
        internal const float PA_Overclock_JumpRadius = 10f;
        internal const float PA_Overclock_JumpDamageCoefficient = 10f;

        //Blaster
        internal const float Blaster_Damage_Coefficient = 1.5f;

    }
}
