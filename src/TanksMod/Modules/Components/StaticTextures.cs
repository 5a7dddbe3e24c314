/*
 * Keeps a list of body textures loaded from the main asset bundle, each with a display name, and
 * turns them into a texture skill family. AddTextureToList appends to textures and names together,
 * so one index addresses both lists. Init must run before CreateTextureSkillFamily, which builds
 * one skill per index in load order. Each skill's icon is a separate Sprite asset looked up by the
 * texture's name.
 */
using R2API;
using RoR2;
using RoR2.Skills;
using System.Collections.Generic;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using UnityEngine;
using Object = UnityEngine.Object;

namespace TanksMod.Modules.Components
{
    class StaticTextures
    {
        /// <summary>
        /// Parallel to names: entry i of each list describes the same texture.
        /// </summary>
        public static List<UnityEngine.Texture> textures = new List<UnityEngine.Texture>();
        public static List<string> names = new List<string>();

        /// <summary>
        /// Loads 13 textures; calling it a second time appends a second copy of each.
        /// </summary>
        public static void Init()
        {
            // The bundle asset name and the display name can differ, e.g. asset Base is listed as
            // Clean.
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Dirty"), "Dirty");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Base"), "Clean");

            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Camo"), "Jagged_Camo");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Camo2"), "Pixel_Camo");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Camo3"), "Paper_Camo");

            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Metal"), "Diamond_Plate");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Metal2"), "Bolted_Plate");

            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("ProceduralSet"), "Procedural_Set");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("ColorfulBlend"), "Colorful_Blend");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Rainbow"), "Gradient_Rainbow");

            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Monochrome"), "Monochrome");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("FluidGalaxy"), "Fluid_Galaxy");
            AddTextureToList(Assets.mainAssetBundle.LoadAsset<Texture>("Space"), "Space");
        }

        public static void AddTextureToList(UnityEngine.Texture texture, string name)
        {
            textures.Add(texture);
            names.Add(name);
        }

        public static GenericSkill CreateTextureSkillFamily(string prefix, GameObject prefab)
        {
            var genericSkill = Skills.CreateGenericSkillWithSkillFamily(prefab, "TextureFamily", true);
            // The loop is bounded by textures.Count, so names must hold at least as many entries,
            // which AddTextureToList keeps true.
            for (int i = 0; i < textures.Count; i++)
            {
                var texture = textures[i];
                var name = names[i];
                var icon = GetTextureIconStoredInAssets(texture);

                var skillDef = CreateTextureSkillDef(prefix, name, icon);
                Skills.AddSkillToFamily(genericSkill.skillFamily, skillDef);
            }
            return genericSkill;
        }

        private static SkillDef CreateTextureSkillDef(string prefix, string texName, Sprite icon)
        {
            var info = new SkillDefInfo
            {
                skillName = texName.Replace(" ", "_"),
                skillNameToken = prefix + "_BASICTANK_BODY_TEXTURE_" + texName.ToUpper() + "_NAME",
                skillDescriptionToken = prefix + "_BASICTANK_BODY_TEXTURE_DESCRIPTION",
                skillIcon = icon
            };

            return Skills.CreateSkillDef(info);
        }

        private static Sprite ConvertTexToSprite(Texture texture)
        {
            return Sprite.Create((Texture2D)texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(texture.width / 2f, texture.height / 2f));
        }

        private static Sprite GetTextureIconStoredInAssets(Texture texture)
        {
            // The icon asset is the texture's name plus _Icon, e.g. Camo2 looks up Camo2_Icon.
            return Assets.mainAssetBundle.LoadAsset<Sprite>(texture.name + "_Icon");
        }
    }
}
