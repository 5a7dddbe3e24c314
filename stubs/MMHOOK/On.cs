// Stand-in for the generated On. hook namespaces: each hooked method an event keeping its handlers, with orig_ and hook_ delegate types.
namespace On.RoR2.UI
{
    public static class HUD
    {
        public delegate void orig_Awake(global::RoR2.UI.HUD self);
        public delegate void hook_Awake(orig_Awake orig, global::RoR2.UI.HUD self);
        public static event hook_Awake Awake;
    }
}
