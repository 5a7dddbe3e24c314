/*
 * Lets a model part follow another transform and switch itself on or off by matching a selected
 * skill id against its activeOnIds list. While enabled, Update copies the override position every
 * frame. SetActiveById and GetActiveObjectById both use GetMatchingId, and both do nothing when
 * the list is empty.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class ObjectHandler : MonoBehaviour
    {
        public Transform targetPositionOverride;
        public bool enablePositionOverride = true;


        [Header("On Loadout Skill Activation.")]
        public SkillType skillType = SkillType.None;
        [Tooltip("Gets the current selected skill id in-game based on assigned skillType.  If the ids in the list match the current skill's id, the model activates (appear).  Otherwise deactivates (disappear).")]
        public int[] activeOnIds;

        public enum SkillType
        {
            None,
            Primary,
            Secondary,
            Utility,
            Special,
            Hull,
            Turret,
        }

        private void Update()
        {
            if (enablePositionOverride)
            {
                if (targetPositionOverride != null)
                    transform.position = targetPositionOverride.position;
            }
        }

        public void SetActiveById(int id)
        {
            // An empty list leaves the object's active state untouched rather than hiding it.
            if (activeOnIds.Length > 0)
            {
                if (GetMatchingId(id))
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns this GameObject only when the list is non-empty and contains the id. Otherwise
        /// it returns null, whether or not the object is active.
        /// </summary>
        public GameObject GetActiveObjectById(int id)
        {
            GameObject actObj = null;
            if (activeOnIds.Length > 0)
            {
                if (GetMatchingId(id))
                {
                    actObj = gameObject;
                }
            }

            return actObj;
        }

        /// <summary>
        /// Scans every entry in order, so duplicates in the list change nothing.
        /// </summary>
        bool GetMatchingId(int id)
        {
            bool matches = false;
            foreach (int activeId in activeOnIds)
            {
                if (id == activeId) matches = true;
            }

            return matches;
        }
    }
}
