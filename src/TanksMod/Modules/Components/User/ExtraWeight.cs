/*
 * Pairs a name with a weight value as plain serialized data.
 */
using UnityEngine;

namespace TanksMod.Modules.Components.User
{
    public class ExtraWeight : MonoBehaviour
    {
        public string name;
        public float weight;
    }
}
