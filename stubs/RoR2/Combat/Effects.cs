// Stand-in for RoR2's EffectManager, EffectData, EffectComponent, VFXAttributes and DestroyOnTimer: no effect is shown, each request is recorded; a sound effect posts its sound event.
using System.Collections.Generic;
using System.Linq;
using RoR2.Audio;
using UnityEngine;

namespace RoR2
{
    public class EffectData
    {
        public Vector3 origin, start;
        public Quaternion rotation = Quaternion.identity;
        public float scale = 1f, genericFloat;
        public Color32 color;
        public GameObject rootObject;
        public HurtBox hurtBox;
        public void SetHurtBoxReference(HurtBox hurtBox) { this.hurtBox = hurtBox; rootObject = hurtBox ? hurtBox.gameObject : null; }
    }

    public static class EffectManager
    {
        public static readonly List<string> requested = new List<string>();

        /// <summary>
        /// Only records the prefab's name, or "null" when there is none; RoR2 instead instantiates
        /// the effect and, when transmit is set, sends it to clients.
        /// </summary>
        public static void SpawnEffect(GameObject effectPrefab, EffectData effectData, bool transmit) => requested.Add(effectPrefab ? effectPrefab.name : "null");
        public static void SimpleEffect(GameObject effectPrefab, Vector3 position, Quaternion rotation, bool transmit) =>
            SpawnEffect(effectPrefab, new EffectData { origin = position, rotation = rotation }, transmit);
        public static void SimpleImpactEffect(GameObject effectPrefab, Vector3 hitPos, Vector3 normal, bool transmit) =>
            SpawnEffect(effectPrefab, new EffectData { origin = hitPos, rotation = normal == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(normal) }, transmit);
        /// <summary>
        /// The muzzle name is ignored and the object's own position is used; RoR2 finds the muzzle
        /// under the body's model instead.
        /// </summary>
        public static void SimpleMuzzleFlash(GameObject effectPrefab, GameObject obj, string muzzleName, bool transmit) =>
            SpawnEffect(effectPrefab, new EffectData { origin = obj ? obj.transform.position : Vector3.zero }, transmit);
        public static void SimpleSoundEffect(NetworkSoundEventIndex soundEventIndex, Vector3 position, bool transmit)
        {
            requested.Add("sound#" + (int)soundEventIndex);
            foreach (var def in ContentManagement.ContentManager.allLoadedContentPacks.SelectMany(p => p.networkSoundEventDefs)) if (def.index == soundEventIndex) AkSoundEngine.PostEvent(def.eventName, null);
        }
    }

    public class EffectComponent : MonoBehaviour
    {
        public bool positionAtReferencedTransform, parentToReferencedTransform, applyScale;
        public string soundName;
    }

    public class VFXAttributes : MonoBehaviour
    {
        public enum VFXPriority { Always }
        public VFXPriority vfxPriority;
    }

    public class DestroyOnTimer : MonoBehaviour
    {
        public float duration;
        float age;
        void FixedUpdate() { age += Time.fixedDeltaTime; if (age >= duration) Destroy(gameObject); }
    }
}
