/*
 * Marks a renderer whose materials can be recoloured, either main and emission colours or emission
 * only, and works out which materials that applies to.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class ModelIdentifier : MonoBehaviour
    {
        [HideInInspector] public Renderer renderer;

        /// <summary>
        /// Init must run before renderer or materials are used. An empty materials array is filled
        /// from the renderer, and any null entry logs an error with its index and replaces the
        /// whole array with the renderer's materials, dropping the hand-picked list.
        /// </summary>
        public void Init()
        {
            renderer = GetComponent<Renderer>();

            if (materials.Length == 0) materials = renderer.materials;
            else
            {
                for (int i = 0; i < materials.Length; i++)
                {
                    if (materials[i] == null)
                    {
                        Log.Error(string.Format("{0}: {1} is null!", gameObject.name, i));
                        materials = renderer.materials;
                    }
                }
            }
        }

        public enum ColorType
        {
            Colorable,
            ColorableEmissionOnly
        }

        [Header("Color")]
        [Tooltip("Colorable: Apply adjustments to MainColor and EmissionColor.\n\nColorableEmissionOnly: Apply adjustments only to EmissionColor.  Keeps MainColor white.")]
        public ColorType colorType;

        [Tooltip("If you have multiple materials assigned on this model, you can add specific materials here.  If the list is empty, it will autofill from the this Renderer's materials.")]
        public Material[] materials;
    }
}
