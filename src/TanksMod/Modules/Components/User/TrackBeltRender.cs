/*
 * Scrolls a track belt's textures each physics step by overriding material values through a
 * MaterialPropertyBlock on this object's renderer. The offset value, set from outside this class,
 * is turned into a running texture offset that grows every step.
 */
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class TrackBeltRender : MonoBehaviour
    {
        public Renderer beltRender;
        public Vector3 meshRenderBoundSize;
        public float offset;
        public bool reverse;
        public float speedMultiplier = 0.01f;
        private float currentSpeed;
        [HideInInspector]
        public MaterialPropertyBlock _matProperty;

        public void Awake()
        {
            // Whatever was assigned in the inspector is replaced by the Renderer on this same
            // object.
            beltRender = GetComponent<Renderer>();
            _matProperty = new MaterialPropertyBlock();
            beltRender.GetPropertyBlock(_matProperty);
        }

        public void FixedUpdate()
        {
            float currentOffset = 0f;

            if (reverse) currentOffset = -offset;
            else currentOffset = offset;

            // The scroll added per physics step is offset × (bounds z / bounds y) ×
            // speedMultiplier. For example, offset 1 on a belt four times longer than it is high,
            // with the default 0.01, adds 0.04 each step.
            currentSpeed += ((currentOffset * (beltRender.localBounds.size.z / beltRender.localBounds.size.y) * speedMultiplier));

            _matProperty.SetFloat("_Cull", 0f);
            _matProperty.SetFloat("_EnableCutout", 1f);
            _matProperty.SetColor("_Color", Color.white);
            _matProperty.SetFloat("_DitherOn", 1f);

            // The running total goes into the vertical texture offset of both the main and normal
            // textures, so the surface detail and its lighting scroll together.
            _matProperty.SetVector("_MainTex_ST", new Vector4(1, 1, 0f, currentSpeed));
            _matProperty.SetVector("_NormalTex_ST", new Vector4(1, 1, 0f, currentSpeed));

            beltRender.SetPropertyBlock(_matProperty);
        }
    }
}
