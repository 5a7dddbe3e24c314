/*
 * Animates a power-mode switch and tints its light and indicators by mode. SwitchTo records the
 * new mode and plays the changing-mode animator state. The Play methods play sound effects:
 * Play_Unlatch_Sound also turns the light black, and Play_PowerUp_Sound sets the mode's colour and
 * a brightness boost. Update writes colour times intensity to the _EmColor of the switch light and
 * of each indicator's Mesh child every frame.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.Visuals
{
    public class PowerSwitcherModel : MonoBehaviour
    {
        public Animator animator;
        public int modeID;

        public Color mobilityColor;
        public Color defenseColor;
        public Color offenseColor;
        Color currentColor;
        public float targetIntensity = 3;
        float currentIntensity = 1;

        public MeshRenderer switchLightRenderer;
        public PowerSwitchIndicatorModel[] switchIndicators;

        private void Start()
        {
            // Replaces any Animator assigned in the inspector with the one on this object.
            animator = GetComponent<Animator>();
            currentColor = mobilityColor;
        }

        private void OnEnable()
        {
            foreach (var indicator in switchIndicators)
            {
                indicator.gameObject.SetActive(true);
            }
        }

        private void OnDisable()
        {
            foreach (var indicator in switchIndicators)
            {
                indicator.gameObject.SetActive(false);
            }
        }

        private void Update()
        {
            // The boost decays toward 1 at 2 per second, e.g. from a targetIntensity of 3 back to
            // 1 in one second.
            if (currentIntensity != 1)
            {
                currentIntensity = Mathf.MoveTowards(currentIntensity, 1, Time.deltaTime * 2);
            }

            switchLightRenderer.material.SetColor("_EmColor", currentColor * currentIntensity);

            foreach (var indicator in switchIndicators)
            {
                // Each indicator needs a child named Mesh with a MeshRenderer, and it is looked up
                // again every frame.
                indicator.transform.Find("Mesh").GetComponent<MeshRenderer>().material.SetColor("_EmColor", currentColor * currentIntensity);
            }
        }

        public void SwitchTo(int newModeID)
        {
            animator.Play("PS_ChangingMode");
            modeID = newModeID;
        }

        public void Play_Latch_Sound()
        {
            EffectManager.SimpleSoundEffect(Sounds.powerCycle_Latch_Sound.index, gameObject.transform.position, false);
        }
        public void Play_Unlatch_Sound()
        {
            currentColor = Color.black;
            EffectManager.SimpleSoundEffect(Sounds.powerCycle_Unlatch_Sound.index, gameObject.transform.position, false);
        }
        public void Play_Turn_Sound()
        {
            EffectManager.SimpleSoundEffect(Sounds.powerCycle_Turn_Sound.index, gameObject.transform.position, false);
        }
        public void Play_PowerUp_Sound()
        {
            // Mode IDs 0, 1 and 2 map to mobility, defense and offense; any other ID keeps the
            // current colour, which is black if an unlatch came first.
            switch (modeID)
            {
                case 0:
                    currentColor = mobilityColor;
                    break;

                case 1:
                    currentColor = defenseColor;
                    break;

                case 2:
                    currentColor = offenseColor;
                    break;
            }
            currentIntensity = targetIntensity;
            EffectManager.SimpleSoundEffect(Sounds.powerCycle_PowerUp_Sound.index, gameObject.transform.position, false);
        }
    }
}
