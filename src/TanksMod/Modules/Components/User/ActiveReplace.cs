/*
 * Each frame, shows targetObject only while the first entry of objects is the highest-indexed
 * active one, and hides it otherwise.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class ActiveReplace : MonoBehaviour
    {
        public GameObject targetObject;
        public GameObject[] objects;

        /// <summary>
        /// Keeps its last value when no object is active, e.g. after index 2 was active, the target
        /// stays hidden.
        /// </summary>
        int currentObjId;

        void Update()
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].activeSelf)
                {
                    currentObjId = i;
                }
            }
            if (currentObjId != 0)
            {
                if (targetObject.activeSelf) targetObject.SetActive(false);
            }
            else
            {
                if (!targetObject.activeSelf) targetObject.SetActive(true);
            }
        }
    }
}
