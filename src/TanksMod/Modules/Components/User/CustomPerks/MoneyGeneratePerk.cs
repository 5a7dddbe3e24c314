/*
 * Pays the owning master money on a repeating timer once BeginGeneratingMoney has been called.
 * Before that call, and whenever the master or its body is missing, the timer does not count down.
 * Start keeps the inspector timer value so that each payout can reset to it.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.User.CustomPerks
{
    public class MoneyGeneratePerk : MonoBehaviour
    {
        public float generateTimer = 5f;
        public int moneyPerEndTime = 3;
        public int moneyIncreasePerLevel = 2;
        private float initialGenerateTimer;

        [HideInInspector]
        public CharacterMaster master;
        private bool generate;

        private void Start()
        {
            initialGenerateTimer = generateTimer;
            generateTimer = initialGenerateTimer;
        }

        public void Update()
        {
            if (generate && master != null && master.GetBody() != null)
            {
                generateTimer -= Time.deltaTime;
                if (generateTimer < 0f)
                {
                    // The payout grows with body level, truncated to an integer. With the
                    // defaults, level 1 gives 3 and level 4 gives 3 + 2 × 3 = 9.
                    int money = this.moneyPerEndTime + this.moneyIncreasePerLevel * ((int)master.GetBody().level - 1);
                    master.GiveMoney((uint)(money));
                    // The timer resets to the full interval, so any overshoot past zero is
                    // dropped.
                    generateTimer = initialGenerateTimer;
                }
            }
        }

        public void BeginGeneratingMoney()
        {
            generate = true;
        }
    }
}
