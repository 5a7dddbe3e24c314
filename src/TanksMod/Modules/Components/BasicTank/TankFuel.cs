/*
 * Tracks a tank's fuel every frame: it clamps the fuel pools, measures how fast fuel is falling,
 * keeps a running total of fuel burned, and refills fuel once a recharge delay has run out. Any
 * drop in currentFuelAmount since the last frame restarts that delay, however the drop was caused,
 * and so does being in flight according to the TankController. The delay counts down only while
 * both skill3 and jump are released.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
    public class TankFuel : MonoBehaviour
    {
        public TankController controller;

        public float newFuelAmount;
        public float previousFuelAmount;
        public float expectedFuelAmount;
        public float previousFuelAmountForBurnRate;

        //base stats
        public float baseFuelAmount = StaticValues.fuelAmount;
        public float baseJumpFuelConsumption = StaticValues.passive_jumpThrust_FuelConsumption;
        public float baseFuelRechargeRate = StaticValues.refuelRate;
        public float baseDelayRechargeTime = StaticValues.delayRefuelTime;

        public float newJumpFuelConsumption;
        public float newFuelRechargeRate;
        public float newDelayRechargeTime;
        public float currentDelayRechargeTime;

        public float currentFuelAmount;

        public float currentBurnRate;
        public float fuelBurned;
        private float previousFuelBurned;
        private float resetFuelBurnedValueTimed;

        private void Start()
        {
            controller = GetComponent<TankController>();

            // Capacity is a fixed 1000 here, not baseFuelAmount, and every pool starts full.
            newFuelAmount = 1000;
            previousFuelAmount = newFuelAmount;
            expectedFuelAmount = newFuelAmount;

            currentFuelAmount = newFuelAmount;

            newJumpFuelConsumption = baseJumpFuelConsumption;
            newFuelRechargeRate = baseFuelRechargeRate;
            newDelayRechargeTime = baseDelayRechargeTime;

            currentDelayRechargeTime = baseDelayRechargeTime;

            previousFuelBurned = fuelBurned;
        }

        private void Update()
        {
            newFuelAmount = Mathf.Clamp(newFuelAmount, 0, Mathf.Infinity);

            // Each pool is kept within 0 to capacity, so a refill step that overshoots capacity is
            // trimmed on the next frame.
            currentFuelAmount = Mathf.Clamp(currentFuelAmount, 0, newFuelAmount);

            previousFuelAmount = Mathf.Clamp(previousFuelAmount, 0, newFuelAmount);
            expectedFuelAmount = Mathf.Clamp(expectedFuelAmount, 0, newFuelAmount);

            newFuelRechargeRate = Mathf.Clamp(newFuelRechargeRate, 0, Mathf.Infinity);
            newDelayRechargeTime = Mathf.Clamp(newDelayRechargeTime, 0.1f, Mathf.Infinity);

            // Only drops count, because a rise clamps to 0. For example, current fuel at 900
            // against a lagging 1000 gives -100, and at a deltaTime of 0.02 fuelBurned grows by 2.
            currentBurnRate = Mathf.Clamp((currentFuelAmount - previousFuelAmountForBurnRate), -1000, 0);
            // A Lerp with t equal to deltaTime closes that fraction of the gap each frame, so the
            // burn reading fades out gradually instead of at once.
            previousFuelAmountForBurnRate = Mathf.Lerp(previousFuelAmountForBurnRate, currentFuelAmount, Time.deltaTime);

            fuelBurned += -(currentBurnRate * Time.deltaTime);

            // fuelBurned is zeroed once it has stayed exactly unchanged for more than 5 seconds.
            // The timer is then pinned at 5, so the reset repeats every frame until burning
            // resumes.
            if (previousFuelBurned != fuelBurned)
            {
                resetFuelBurnedValueTimed = 0;
                previousFuelBurned = fuelBurned;
            }
            else
            {
                resetFuelBurnedValueTimed += Time.deltaTime;
                if (resetFuelBurnedValueTimed > 5)
                {
                    fuelBurned = 0;
                    previousFuelBurned = 0;
                    resetFuelBurnedValueTimed = 5;
                }
            }

            // A drop restarts the delay and pulls expectedFuelAmount down with it. In both
            // branches previousFuelAmount catches up, so each drop is counted only once.
            if (currentFuelAmount < previousFuelAmount)
            {
                currentDelayRechargeTime = newDelayRechargeTime;

                previousFuelAmount = currentFuelAmount;
                expectedFuelAmount = currentFuelAmount;
            }
            else
            {
                previousFuelAmount = currentFuelAmount;
            }

            // While expectedFuelAmount is above current fuel, or while in flight, the delay is
            // held at full length, so refilling can only begin after landing.
            if (expectedFuelAmount > currentFuelAmount || !controller.IsNotInFlight())
            {
                currentDelayRechargeTime = newDelayRechargeTime;
            }

            if (currentDelayRechargeTime > 0)
            {
                // Holding skill3 or jump pauses the countdown without restarting it.
                if (!controller.input.skill3.down && !controller.input.jump.down) currentDelayRechargeTime -= Time.deltaTime;
            }

            if (currentDelayRechargeTime <= 0)
            {
                // Both pools refill by rate × deltaTime. The delay is pinned at 0, so refilling
                // continues until a drop restarts it.
                if (currentFuelAmount < newFuelAmount) currentFuelAmount += (Time.deltaTime * newFuelRechargeRate);
                if (expectedFuelAmount < newFuelAmount) expectedFuelAmount += (Time.deltaTime * newFuelRechargeRate);

                currentDelayRechargeTime = 0;
            }
        }

        /// <summary>
        /// With the lagging value at 0, any fuel level reads as a rise, so the burn rate stays 0
        /// until fuel falls below the lagging value as it eases back up.
        /// </summary>
        public void ResetFuelAmountForBurnRate()
        {
            previousFuelAmountForBurnRate = 0;
        }

        public void ResetFuelBurnedAmount()
        {
            // previousFuelBurned is left unchanged here, so the next Update sees a change and
            // restarts the 5-second timer.
            currentBurnRate = 0;
            previousFuelAmountForBurnRate = 0;
            fuelBurned = 0f;
        }
    }
}
