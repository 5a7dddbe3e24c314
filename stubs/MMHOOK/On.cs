// Stand-in for the generated On. hook namespaces: each hooked method an event keeping its handlers, with orig_ and hook_ delegate types.
namespace On.RoR2.UI
{
    public static class HUD
    {
    }
}
