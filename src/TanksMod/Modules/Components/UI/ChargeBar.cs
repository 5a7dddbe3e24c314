/*
 * Drives a charge indicator from the public size and thinSize values, which other code sets: a
 * thick bar with a text label, a thin bar, a spinning fan and a radial pie fill. Start caches the
 * child objects named "text", "bar" and "thin_bar" and sets both current colors to their start
 * colors. After that, Update redraws every part each frame from the current fields, and nothing in
 * this class changes size, thinSize or the colors.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TanksMod.Modules.Components.UI
{
    public class ChargeBar : MonoBehaviour
    {
        public enum SizeTextDisplayType
        {
            None,
            Percent,
        }
        public string barTargetName;

        [Header("Text")]
        public string barUIText;
        public SizeTextDisplayType sizeTextDisplayType;
        public GameObject fan;
        public Image pieCicle;
        public Image ring;

        [Header("Thick Bar")]
        public Color startColor = Color.white;
        public Color endColor = Color.red;

        public Color color;

        [Space(10)]
        public float size;

        [Header("Thin Bar")]
        public Color startThinColor = Color.white;
        public Color endThinColor = Color.red;

        public Color thinColor;

        [Space(10)]
        public float thinSize;

        private Text textUI;
        private GameObject barObj;
        private GameObject thinObj;

        private Image bar;
        private Image thinBar;

        public enum TargetUI
        {
            ThickBar,
            ThinBar,
        }

        void Start()
        {
            textUI = transform.Find("text").GetComponent<Text>();
            barObj = transform.Find("bar").gameObject;
            thinObj = transform.Find("thin_bar").gameObject;

            bar = barObj.GetComponent<Image>();
            thinBar = thinObj.GetComponent<Image>();

            color = startColor;
            thinColor = startThinColor;
        }

        void Update()
        {

            if (barObj)
            {
                Bar();
            }

            if (thinObj)
            {
                ThinBar();
            }

            // The fan spins at 100 + 200 × size degrees per second: size 0 gives 100, size 0.5
            // gives 200 and size 1 gives 300.
            fan.transform.Rotate(0, 0, (100 + (200 * size)) * Time.deltaTime);

            pieCicle.fillAmount = size;
            pieCicle.color = color;
        }

        void Bar()
        {
            // The label shows one decimal place, so size 0.425 reads "42.5%". The text is not
            // clamped: size 1.3 shows "130.0%" while the bar below stays full.
            string percent = (size * 100f).ToString("0.0");
            switch (sizeTextDisplayType)
            {
                case SizeTextDisplayType.None:
                    textUI.text = barUIText ?? "";
                    break;
                case SizeTextDisplayType.Percent:
                    textUI.text = percent + "%";
                    break;
            }

            // Only the x scale changes, so the bar grows from its pivot, and clamping keeps it
            // within its full width.
            barObj.transform.localScale = new Vector3(Mathf.Clamp(size, 0, 1), 1, 1);
            bar.color = color;
        }

        void ThinBar()
        {
            thinObj.transform.localScale = new Vector3(Mathf.Clamp(thinSize, 0, 1), 1, 1);
            thinBar.color = thinColor;
        }
    }
}
