namespace TanksMod.SkillStates.Projectile.AAProjectile
{
    // The AA shell detonates near its target as the scepter's GA shell does.
    internal class DetonateNearTarget : TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates.Projectile.GAProjectile.DetonateNearTarget
    {
    }
}
