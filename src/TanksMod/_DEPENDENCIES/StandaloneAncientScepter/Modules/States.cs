/*
 * Registers every entity state type used by the scepter skills and projectiles with the mod's
 * Content list. This includes each skill's activation state and the follow-up states those skills
 * move into, such as the shoot, fire, wind-down and firing states. It also includes
 * DetonateNearTarget, which drives the G/A projectile's state machine. Any new upgraded state
 * referenced in Skills or Projectiles needs a matching line here.
 */
using TanksMod.Modules;
using TanksMod.SkillStates.Projectile.AAProjectile;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.Modules
{
    using Content = TanksMod.Modules.Content;
    public static class States
    {
        internal static void RegisterStates()
        {
            // Charge and shoot are registered as a pair. The skill only names the charge state,
            // but the shoot state is entered from it and must be known too.
            Content.AddEntityState(typeof(SkillStates.HowitzerCannon.Upgraded_ChargeHowitzerCannon));
            Content.AddEntityState(typeof(SkillStates.HowitzerCannon.Upgraded_ShootHowitzerCannon));

            Content.AddEntityState(typeof(SkillStates.Minigun.Upgraded_Minigun_Fire));
            Content.AddEntityState(typeof(SkillStates.Minigun.Upgraded_Minigun_WhineDown));
            Content.AddEntityState(typeof(SkillStates.Minigun.Upgraded_Minigun_WhineUp));

            Content.AddEntityState(typeof(SkillStates.Upgraded_CritCannon));
            Content.AddEntityState(typeof(SkillStates.Upgraded_FrenchGun));
            Content.AddEntityState(typeof(SkillStates.Upgraded_KnockerCannon));
            Content.AddEntityState(typeof(SkillStates.Upgraded_PiercingCannon));
            Content.AddEntityState(typeof(SkillStates.Upgraded_BasicCannon));
            Content.AddEntityState(typeof(SkillStates.Upgraded_AACannon));
            Content.AddEntityState(typeof(SkillStates.Projectile.GAProjectile.DetonateNearTarget));
            Content.AddEntityState(typeof(SkillStates.Upgraded_ArtillaryCannon));

            // Only the charging state is named in the skill definition. The firing state is
            // created by the charging state, so it is listed separately here.
            Content.AddEntityState(typeof(SkillStates.CelestialCannon.Upgraded_CelestialCannonCharging));
            Content.AddEntityState(typeof(SkillStates.CelestialCannon.Upgraded_CelestialCannonFiring));

            Content.AddEntityState(typeof(SkillStates.ObliteratorCannon.Upgraded_ChargeObliteratorCannon));
            Content.AddEntityState(typeof(SkillStates.ObliteratorCannon.Upgraded_ShootObliteratorCannon));
        }
    }
}
