/*
 * Builds colour-variant skins for a character model. CreateSkinColor copies the model's default
 * renderer infos and gives each one a tinted copy of its material, adding a bundle texture when
 * one loads. CreateRecolorIcon makes the skin's swatch icon.
 */
using RoR2;
using System.Linq;
using UnityEngine;

namespace TanksMod.Modules
{
    internal static class Skins
    {
        // A skin named tokenPrefix + nameSuffix whose materials carry the texture textureName tinted with color.
        public static SkinDef CreateSkinColor(CharacterModel model, CharacterModel.RendererInfo[] defaultRendererInfos, string tokenPrefix, string nameSuffix, string textureName, Color color)
        {
            SkinDef skinDef = ScriptableObject.CreateInstance<SkinDef>();
            skinDef.name = tokenPrefix + nameSuffix;
            skinDef.nameToken = tokenPrefix + nameSuffix;
            skinDef.icon = CreateRecolorIcon(color);
            skinDef.rootObject = model.gameObject;

            // If the bundle is not loaded or has no asset of that name, texture stays null. The
            // materials then keep their own main texture and only the tint changes.
            Texture texture = Assets.mainAssetBundle ? Assets.mainAssetBundle.LoadAsset<Texture>(textureName) : null;
            // The copy has the same length as the defaults, so each skin entry lines up index by
            // index with its default renderer.
            CharacterModel.RendererInfo[] rendererInfos = new CharacterModel.RendererInfo[defaultRendererInfos.Length];
            defaultRendererInfos.CopyTo(rendererInfos, 0);
            for (int i = 0; i < rendererInfos.Length; i++)
            {
                // A renderer with no default material is left as copied rather than given a new
                // material.
                if (rendererInfos[i].defaultMaterial == null) continue;
                // new Material(source) makes a separate material, so tinting it leaves the shared
                // default material untouched.
                Material material = new Material(rendererInfos[i].defaultMaterial);
                material.color = color;
                if (texture) material.mainTexture = texture;
                rendererInfos[i].defaultMaterial = material;
            }
            skinDef.rendererInfos = rendererInfos;
            return skinDef;
        }

        // A plain square swatch of the colour.
        public static Sprite CreateRecolorIcon(Color color)
        {
            // A 32×32 texture holds 1024 pixels, all set to the colour. Apply uploads them to the
            // GPU, and the sprite's pivot is its centre.
            const int size = 32;
            Texture2D texture = new Texture2D(size, size);
            texture.SetPixels(Enumerable.Repeat(color, size * size).ToArray());
            texture.Apply();
            return Sprite.Create(texture, new Rect(0f, 0f, size, size), new Vector2(0.5f, 0.5f));
        }
    }
}
