// Stand-in for the Item Display Placement Helper mod: its plug-in, which opens its editor scene on a body's model and builds the editor HUD's named panels there.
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

        // What the editor does when the user opens it on a body: loads its scene, builds the HUD and shows the body's model.
        public static GameObject OpenEditor(GameObject bodyPrefab)
        {
            SceneManager.LoadScene(EditorSceneName);
            if (!hud) hud = CreateHUD();
            var model = bodyPrefab.GetComponent<RoR2.ModelLocator>().modelTransform;
            return Object.Instantiate(model.gameObject, Vector3.zero, Quaternion.identity);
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
