// Stand-in for RoR2's Util: rolls, aim spread, look rotations, object lookup by net id; sounds return 0 and play nothing.
using UnityEngine;
using UnityEngine.Networking;

namespace RoR2
{
    public static class Util
    {
        public static uint PlaySound(string soundString, GameObject gameObject) => string.IsNullOrEmpty(soundString) ? 0 : AkSoundEngine.PostEvent(soundString, gameObject);

        /// <summary>
        /// Luck and the master are ignored: a chance of 100 or more always succeeds, 0 or less
        /// never does, and anything else is a single roll, while RoR2 rerolls according to luck.
        /// </summary>
        public static bool CheckRoll(float percentChance, float luck = 0f, CharacterMaster effectOriginMaster = null) =>
            percentChance >= 100f || (percentChance > 0f && Random.Range(0f, 100f) < percentChance);
        public static bool CheckRoll(float percentChance, CharacterMaster effectOriginMaster) => CheckRoll(percentChance, 0f, effectOriginMaster);

        public static Quaternion QuaternionSafeLookRotation(Vector3 forward) => QuaternionSafeLookRotation(forward, Vector3.up);
        public static Quaternion QuaternionSafeLookRotation(Vector3 forward, Vector3 upwards) =>
            forward.sqrMagnitude > Mathf.Epsilon ? Quaternion.LookRotation(forward, upwards) : Quaternion.identity;

        public static Vector3 ApplySpread(Vector3 aimDirection, float minSpread, float maxSpread, float spreadYawScale, float spreadPitchScale, float bonusYaw = 0f, float bonusPitch = 0f)
        {
            Vector3 up = Vector3.up, right = Vector3.Cross(up, aimDirection);
            float x = Random.Range(minSpread, maxSpread), z = Random.Range(0f, 360f);
            Vector3 v = Quaternion.Euler(0f, 0f, z) * (Quaternion.Euler(x, 0f, 0f) * Vector3.forward);
            float y = v.y; v.y = 0f;
            float yaw = (Mathf.Atan2(v.z, v.x) * Mathf.Rad2Deg - 90f + bonusYaw) * spreadYawScale;
            float pitch = (Mathf.Atan2(y, v.magnitude) * Mathf.Rad2Deg + bonusPitch) * spreadPitchScale;
            return Quaternion.AngleAxis(yaw, up) * (Quaternion.AngleAxis(pitch, right) * aimDirection);
        }

        /// <summary>
        /// Any existing object counts as having authority here, while RoR2 checks the object's
        /// network authority.
        /// </summary>
        public static bool HasEffectiveAuthority(GameObject gameObject) => gameObject;

        public static GameObject FindNetworkObject(NetworkInstanceId networkInstanceId) =>
            NetworkServer.active ? NetworkServer.FindLocalObject(networkInstanceId) : ClientScene.FindLocalObject(networkInstanceId);

        public static HurtBox FindBodyMainHurtBox(CharacterBody characterBody)
        {
            if (!characterBody) return null;
            var hbg = characterBody.GetComponentInChildren<HurtBoxGroup>();
            if (hbg && hbg.mainHurtBox) return hbg.mainHurtBox;
            return characterBody.GetComponentInChildren<HurtBox>();
        }
        public static HurtBox FindBodyMainHurtBox(GameObject bodyObject) => bodyObject ? FindBodyMainHurtBox(bodyObject.GetComponent<CharacterBody>()) : null;

        public static NetworkUser LookUpBodyNetworkUser(CharacterBody characterBody) =>
            characterBody && characterBody.isPlayerControlled ? Object.FindObjectOfType<NetworkUser>() : null;
    }
}
