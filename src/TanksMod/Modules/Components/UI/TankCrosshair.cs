/*
 * Builds a crosshair from code and keeps it in step with its public fields. Create assembles two
 * rings, each with a tank image nested inside. Every frame, Update copies the four colors and
 * turns the two tank images by the current pitch and roll angles. Charge bars are kept in a list
 * keyed by barTargetName. SetChargeBarUI makes a bar the first time a name is used, and after that
 * only updates its text, its display type and one of its two sizes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TanksMod.Modules.Components.UI
{
    public class TankCrosshair : MonoBehaviour
    {
        public List<ChargeBar> chargeBars = new List<ChargeBar>();

        public Color pitchRingColor = Color.white;
        public Color rollRingColor = Color.white;
        public Color pitchTankColor = Color.white;
        public Color rollTankColor = Color.white;

        public float currentPitchAngle;
        public float currentRollAngle;
        public float softLimitAngle;
        public float hardLimitAngle;

        public Image pitchRing;
        public Image rollRing;
        public Image pitchTank;
        public Image rollTank;

        public static TankCrosshair Create(Transform parent)
        {
            TankCrosshair crosshair = NewPart<TankCrosshair>("TankCrosshair", parent);
            crosshair.pitchRing = NewPart<Image>("PitchRing", crosshair.transform);
            crosshair.rollRing = NewPart<Image>("RollRing", crosshair.transform);
            // The tank images are children of their rings, so moving or scaling a ring carries its
            // tank image along with it.
            crosshair.pitchTank = NewPart<Image>("PitchTank", crosshair.pitchRing.transform);
            crosshair.rollTank = NewPart<Image>("RollTank", crosshair.rollRing.transform);
            return crosshair;
        }

        static T NewPart<T>(string name, Transform parent) where T : Component
        {
            GameObject part = new GameObject(name);
            // With worldPositionStays false, the new object's identity local transform is kept, so
            // each part starts at its parent's origin.
            part.transform.SetParent(parent, false);
            return part.AddComponent<T>();
        }

        void Update()
        {
            pitchRing.color = pitchRingColor;
            rollRing.color = rollRingColor;
            pitchTank.color = pitchTankColor;
            rollTank.color = rollTankColor;

            // Only the z angle is set, which turns the image within the screen plane. For example,
            // currentPitchAngle 15 tilts the pitch tank 15 degrees from its ring.
            pitchTank.transform.localEulerAngles = new Vector3(0, 0, currentPitchAngle);
            rollTank.transform.localEulerAngles = new Vector3(0, 0, currentRollAngle);
        }

        public ChargeBar GetChargeBar(string name)
        {
            // Destroyed entries fail the Unity null test and are skipped. Returns null when no
            // live bar has that name.
            return chargeBars.Find(bar => bar && bar.barTargetName == name);
        }

        public void SetChargeBarUI(string name, string text, ChargeBar.TargetUI target, float value, ChargeBar.SizeTextDisplayType display)
        {
            ChargeBar bar = GetChargeBar(name);
            if (!bar)
            {
                bar = NewPart<ChargeBar>(name, transform);
                bar.barTargetName = name;
                // Bars are stacked 40 units apart below the crosshair. With two bars already in
                // the list, the new one is placed at y -120, because the count is taken before the
                // new bar is added.
                bar.transform.localPosition = new Vector3(0, -40f * (chargeBars.Count + 1), 0);
                // The text, bar and thin_bar parts are created but not stored. Only fan, pieCicle
                // and ring are kept as references on the bar.
                NewPart<Text>("text", bar.transform);
                NewPart<Image>("bar", bar.transform);
                NewPart<Image>("thin_bar", bar.transform);
                bar.fan = NewPart<Image>("fan", bar.transform).gameObject;
                bar.pieCicle = NewPart<Image>("pieCicle", bar.transform);
                bar.ring = NewPart<Image>("ring", bar.transform);
                chargeBars.Add(bar);
            }

            bar.barUIText = text;
            bar.sizeTextDisplayType = display;
            // ThickBar sets size. Every other target sets thinSize instead.
            if (target == ChargeBar.TargetUI.ThickBar) bar.size = value;
            else bar.thinSize = value;
        }

        public void DestroyAndClearChargeBars()
        {
            foreach (var bar in chargeBars)
            {
                if (bar) Destroy(bar.gameObject);
            }
            // Clearing the list after destroying the bars empties it, so the next bar made starts
            // again at y -40.
            chargeBars.Clear();
        }
    }
}
