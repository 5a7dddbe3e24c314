/*
 * Applies a body colour, a glow colour and a texture to the renderers of every ModelIdentifier
 * under this object. It writes through MaterialPropertyBlocks, so the material assets themselves
 * are not edited. Awake builds one flat list of property blocks plus a start offset for each
 * model. Update compares the public current* fields with the last applied values and reapplies all
 * three whenever any differ, which makes those fields the input that other components write.
 * Outside the lobby and logbook, applying the glow also sets the start colour of the handler's
 * particle systems.
 */
using System.Linq;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TanksMod.Modules.Components
{
    public class ColorRuntime : MonoBehaviour
    {
        /// <summary>
        /// Set in Start only when a ModelLocator is present. Otherwise it stays null and particle
        /// tinting is skipped.
        /// </summary>
        public ComponentsHandler handler;

        [HideInInspector]
        public Color currentGlowColor = Color.white;
        [HideInInspector]
        public Color currentBodyColor = Color.white;

        /// <summary>
        /// Specular and smoothness are written only inside ChangeBodyColor. Changing them alone
        /// does not make Update reapply anything.
        /// </summary>
        [HideInInspector]
        public float currentSpecularStrength = 1.0f;
        [HideInInspector]
        public float currentSpecularExponent = 1.0f;
        [HideInInspector]
        public float currentSmoothness = 0.0f;

        /// <summary>
        /// Start sets these to black, so the first Update reapplies everything unless both current
        /// colours are black. previousTexture starts null for the same reason.
        /// </summary>
        private Color previousGlowColor;
        private Color previousBodyColor;

        [HideInInspector]
        public Texture currentTexture;
        private Texture previousTexture;

        [HideInInspector]
        public System.Collections.Generic.List<ModelIdentifier> configurableModels = new System.Collections.Generic.List<ModelIdentifier>();

        /// <summary>
        /// renderers[i] matches configurableModels[i], and _matOffsets[i] is where model i's blocks
        /// start in _matProperties. Example: Colorable with 2 materials gives offset 0 and blocks
        /// 0–1; a non-colorable model gives offset 2 and no blocks; a Colorable model with 3
        /// materials gives offset 2 and blocks 2–4.
        /// </summary>
        private System.Collections.Generic.List<UnityEngine.Renderer> renderers = new System.Collections.Generic.List<UnityEngine.Renderer>();
        private System.Collections.Generic.List<MaterialPropertyBlock> _matProperties = new System.Collections.Generic.List<MaterialPropertyBlock>();
        private System.Collections.Generic.List<int> _matOffsets = new System.Collections.Generic.List<int>();

        private bool colorCorrected;

        private void Awake()
        {
            // Passing true also collects inactive children.
            configurableModels = GetComponentsInChildren<ModelIdentifier>(true).ToList();
            for (int i = 0; i < configurableModels.Count; i++)
            {
                ModelIdentifier component = configurableModels[i];
                component.Init();
                // The offset is recorded before this model's blocks are added, so it points at its
                // first block.
                _matOffsets.Add(_matProperties.Count);

                if(component.colorType == ModelIdentifier.ColorType.Colorable || component.colorType == ModelIdentifier.ColorType.ColorableEmissionOnly)
                {
                    foreach(var mat in component.materials)
                    {
                        _matProperties.Add(new MaterialPropertyBlock()); 
                    }
                }

                renderers.Add(component.renderer);
            }
        }

        private void Start()
        {
            if (GetComponent<RoR2.ModelLocator>())
                handler = GetComponent<RoR2.ModelLocator>().modelTransform.GetComponent<ComponentsHandler>();

            currentGlowColor = Color.white;
            currentBodyColor = Color.white;

            // Minion-leash bodies get a random skin from the model's skin controller. Otherwise, a
            // skin controller on this object applies skin 0 and the ORIGINAL colours.
            if (GetComponent<RoR2.Items.MinionLeashBodyBehavior>() != null)
            {
                RoR2.ModelSkinController controller = GetComponent<RoR2.ModelLocator>().modelTransform.GetComponent<RoR2.ModelSkinController>();
                controller.ApplySkinAsync(UnityEngine.Random.Range(0, controller.skins.Length));
            }
            else if(GetComponent<RoR2.ModelSkinController>() != null)
            {
                RoR2.ModelSkinController controller = GetComponent<RoR2.ModelSkinController>();
                controller.ApplySkinAsync(0);

                currentBodyColor = StaticColors.ColorBodyValue(StaticColors.BodyColors.ORIGINAL);
                currentGlowColor = StaticColors.ColorGlowValue(StaticColors.GlowColors.ORIGINAL);
            }

            previousGlowColor = Color.black;
            previousBodyColor = Color.black;

            // Overrides any texture assigned before Start.
            currentTexture = StaticTextures.textures[0];
            
        }

        private void Update()
        {
            // Any single change reapplies all three in a fixed order. Glow goes last so that its
            // _Color write for Colorable models uses currentBodyColor.
            if (previousBodyColor != currentBodyColor || previousGlowColor != currentGlowColor || previousTexture != currentTexture)
            {
                ChangeTexture(currentTexture);
                ChangeBodyColor(currentBodyColor);
                ChangeGlowColor(currentGlowColor);
            }
        }

        public void ChangeTexture(Texture texture)
        {
            for (int i = 0; i < configurableModels.Count; i++)
            {
                if (configurableModels[i] == null)
                {
                    continue;
                }
                ModelIdentifier component = configurableModels[i];
                for (int j = 0; j < component.materials.Length; j++)
                {

                    // A null texture leaves the block's existing _MainTex, but the block is still
                    // pushed to the renderer.
                    if (texture) _matProperties[_matOffsets[i] + j].SetTexture("_MainTex", texture);
                    renderers[i].SetPropertyBlock(this._matProperties[_matOffsets[i] + j]);
                }
            }
            previousTexture = texture;
        }

        public void ChangeBodyColor(Color color)
        {
            for (int i = 0; i < configurableModels.Count; i++)
            {
                if (configurableModels[i] == null)
                {
                    continue;
                }
                ModelIdentifier component = configurableModels[i];
                for (int j = 0; j < component.materials.Length; j++)
                {
                    // Only Colorable models take the body colour. Every block gets the specular
                    // and smoothness values.
                    if (component.colorType == ModelIdentifier.ColorType.Colorable) _matProperties[_matOffsets[i] + j].SetColor("_Color", color); 
                    _matProperties[_matOffsets[i] + j].SetFloat("_SpecularStrength", currentSpecularStrength);
                    _matProperties[_matOffsets[i] + j].SetFloat("_SpecularExponent", currentSpecularExponent);
                    _matProperties[_matOffsets[i] + j].SetFloat("_Smoothness", currentSmoothness);
                    renderers[i].SetPropertyBlock(this._matProperties[_matOffsets[i] + j]);
                }
            }
            previousBodyColor = color;
        }

        public void ChangeGlowColor(Color color)
        {
            for(int i = 0; i < configurableModels.Count; i++)
            {
                if (configurableModels[i] == null)
                {
                    continue;
                }
                ModelIdentifier component = configurableModels[i];
                switch (component.colorType)
                {
                    case ModelIdentifier.ColorType.Colorable:
                        for (int j = 0; j < component.materials.Length; j++)
                        {
                            _matProperties[_matOffsets[i] + j].SetColor("_Color", currentBodyColor);
                            // Colorable models keep the body colour as base and take the glow as
                            // emission.
                            _matProperties[_matOffsets[i] + j].SetColor("_EmColor", color);
                            renderers[i].SetPropertyBlock(this._matProperties[_matOffsets[i] + j]);
                        }
                        break;
                    case ModelIdentifier.ColorType.ColorableEmissionOnly:
                        for (int j = 0; j < component.materials.Length; j++)
                        {
                            // Emission-only models are forced to a white base so that only
                            // _EmColor carries the colour.
                            _matProperties[_matOffsets[i] + j].SetColor("_Color", Color.white);
                            _matProperties[_matOffsets[i] + j].SetColor("_EmColor", color);
                            renderers[i].SetPropertyBlock(this._matProperties[_matOffsets[i] + j]);
                        }
                        break;
                }
            }
            // Particles are tinted only outside the lobby and logbook scenes, and only when a
            // handler with particle identifiers exists.
            if(SceneManager.GetActiveScene().name != "lobby" && SceneManager.GetActiveScene().name != "logbook")
            {
                if(handler != null && handler.particleIdentifiers != null)
                {
                    foreach(var particle in handler.particleIdentifiers)
                    {
                        if (particle == null)
                        {
                            continue;
                        }
                        if (particle.particleSystem == null)
                        {
                            continue;
                        }
                        if (particle.particleSystem.GetComponent<ParticleSystemRenderer>() == null)
                        {
                            continue;
                        }
                        // True for UNASSIGNED, ThrusterJump or ThrusterJumpSupport particles. They
                        // take currentGlowColor, not the color argument, and are written only when
                        // the colour differs.
                        if (!(particle.type != ParticleIdentifier.ParticleType.UNASSIGNED && particle.type != ParticleIdentifier.ParticleType.ThrusterJump) || particle.type == ParticleIdentifier.ParticleType.ThrusterJumpSupport)
                        {
                            if(particle.particleSystem.startColor != currentGlowColor)
                                particle.particleSystem.startColor = currentGlowColor;
                        }
                    }
                }
            }
            previousGlowColor = color;
        }
    }
}
