// Stand-in for RoR2's RailMotor: a motor that takes a move vector.
using UnityEngine;

namespace RoR2
{
    public class RailMotor : MonoBehaviour
    {
        public Vector3 inputMoveVector;
    }
}
