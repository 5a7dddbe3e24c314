// Stand-in for the Item Display Placement Helper mod: its plug-in, which builds the editor HUD's named panels while the editor scene is active.
using BepInEx;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ItemDisplayPlacementHelper
{
    [BepInPlugin("com.KingEnderBrine.ItemDisplayPlacementHelper", "ItemDisplayPlacementHelper", "1.6.0")]
    public class ItemDisplayPlacementHelperPlugin : BaseUnityPlugin
    {
        public const string EditorSceneName = "KingEnderBrine_IDRS_Editor";
        public static GameObject hud;

        private void Update()
        {
            if (!hud && SceneManager.GetActiveScene().name == EditorSceneName) hud = CreateHUD();
        }

        // The HUD with the panels other mods look up by name: ItemPlacementHUD/Right Panel/AnimatorParameters.
        public static GameObject CreateHUD()
        {
            var root = new GameObject("ItemPlacementHUD");
            var right = new GameObject("Right Panel");
            right.transform.SetParent(root.transform, false);
            new GameObject("AnimatorParameters").transform.SetParent(right.transform, false);
            return root;
        }
    }
}
