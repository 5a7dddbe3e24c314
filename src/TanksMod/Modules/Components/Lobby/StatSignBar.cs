/*
 * Shows one stat as a bar, a formatted number and a colored bonus label, all refreshed every frame
 * from the public fields. The bar's x scale is statValue's position between the minimum and
 * maximum, clamped to 0–1. With the defaults, 40 gives 0.4 and 150 gives 1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TanksMod.Modules.Components.Lobby
{
    public class StatSignBar : MonoBehaviour
    {
        [Header("References")]
        public RectTransform bar;
        public Text number;
        public Text bonus;

        [Header("Values")]
        public float statValue = 0f;

        public float bonusStatValue = 0f;

        public string numberFormat = "0";
        public float minimumStatValue = 0f;
        public float maximumStatValue = 100f;

        void Update()
        {
            float newScale = Mathf.InverseLerp(minimumStatValue, maximumStatValue, statValue);

            this.bar.localScale = new Vector3(newScale, 1f, 1f);

            // Zero clears the label, a positive bonus shows green with a plus sign, and a negative
            // one shows red with a minus sign. The sign is written by hand because the absolute
            // value is formatted, so -5 with format "0" shows "-5".
            if (bonusStatValue == 0)
            {
                ResetBonus();
            }

            if (bonusStatValue > 0)
            {
                SetPositiveBonus(bonusStatValue);
            }

            if (bonusStatValue < 0)
            {
                SetNegativeBonus(bonusStatValue);
            }

            number.text = statValue.ToString(this.numberFormat);
            number.color = Color.white;
        }

        void SetPositiveBonus(float value)
        {
            this.bonus.text = "+" + Mathf.Abs(value).ToString(this.numberFormat);
            this.bonus.color = Color.green;
        }

        void SetNegativeBonus(float value)
        {
            this.bonus.text = "-" + Mathf.Abs(value).ToString(this.numberFormat);
            this.bonus.color = Color.red;
        }

        void ResetBonus()
        {
            this.bonus.text = "";
            this.bonus.color = Color.white;
        }
    }
}
