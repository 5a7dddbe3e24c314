/*
 * Holds the settings for one character body as plain public fields, each with a default: name and
 * subtitle tokens, color, portrait and crosshair, base stats, per-level growth, body flags, and
 * aim and camera positions. Any field left unset keeps the value written here, such as 100 health,
 * 12 damage and 7 move speed.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules
{
    internal class BodyInfo
    {
        public string bodyName = "";
        public string bodyNameToken = "";
        public string subtitleNameToken = "";
        public Color bodyColor = Color.white;
        public float sortPosition = 100f;

        public Texture characterPortrait = null;
        public GameObject crosshair = null;

        public float maxHealth = 100f;
        public float healthRegen = 0f;
        public float armor = 0f;
        public float shield = 0f;

        public int jumpCount = 1;

        public float damage = 12f;
        public float attackSpeed = 1f;
        public float crit = 1f;

        public float moveSpeed = 7f;
        public float acceleration = 80f;
        public float jumpPower = 15f;

        public bool autoCalculateLevelStats = true;

        public float healthGrowth = 30f;
        public float regenGrowth = 0f;
        public float armorGrowth = 0f;
        public float shieldGrowth = 0f;
        public float damageGrowth = 2.4f;
        public float attackSpeedGrowth = 0f;
        public float critGrowth = 0f;
        public float moveSpeedGrowth = 0f;
        public float jumpPowerGrowth = 0f;

        /// <summary>
        /// Only ImmuneToExecutes is set by default, so combine further flags with | rather than
        /// assigning, or this one is lost.
        /// </summary>
        public CharacterBody.BodyFlags flags = CharacterBody.BodyFlags.ImmuneToExecutes;

        /// <summary>
        /// The aim origin and the camera pivot both default to 1.6 units above the body's origin.
        /// </summary>
        public Vector3 aimOriginPosition = new Vector3(0f, 1.6f, 0f);
        public Vector3 cameraPivotPosition = new Vector3(0f, 1.6f, 0f);
        public float cameraParamsDepth = -10f;
    }
}
