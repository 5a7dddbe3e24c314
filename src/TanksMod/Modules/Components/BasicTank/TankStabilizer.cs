/*
 * Tilts a model to follow the ground. Each physics step casts short rays down from several origins
 * and pushes an up vector away from the nearby hit points. While the motor is grounded, the model
 * eases toward that up vector, which is also stored for GetCalculatedUp.
 */
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
    public class TankStabilizer : MonoBehaviour
    {
        public TankMotor motor;
        public Transform normalReference;
        public Transform modelToRotate;
        public Transform[] raycastOrigins;

        private Vector3 calculatedUp;

        private void FixedUpdate()
        {
            if (!motor) return;

            float raycastDistance = 2;
            // The curve is rebuilt on every call.
            AnimationCurve curve = new AnimationCurve(new Keyframe[] { new Keyframe(0, 0), new Keyframe(0.75f, 0.1f), new Keyframe(1, 1) });

            Vector3 ups = normalReference.up;

            foreach (Transform t in raycastOrigins)
            {
                RaycastHit hit;
                // The mask excludes only the Water layer.
                if (Physics.Raycast(t.position, -normalReference.up, out hit, raycastDistance, ~(1 << LayerMask.NameToLayer("Water"))))
                {
                    // Weight comes from the curve at 2 minus the hit distance. A hit at 1 gets
                    // weight 1, at 1.25 about 0.1, and at 2 zero, so closer ground pushes harder.
                    ups += (modelToRotate.position - hit.point) * curve.Evaluate(raycastDistance - hit.distance) * 0.1f;
                }
            }

            if (motor.isGrounded)
            {
                Quaternion rotateTowards = Quaternion.FromToRotation(modelToRotate.up, ups) * modelToRotate.rotation;
                modelToRotate.rotation = Quaternion.Lerp(modelToRotate.rotation, rotateTowards, 5 * Time.deltaTime);
            }

            calculatedUp = ups;
        }

        public Vector3 GetCalculatedUp()
        {
            return calculatedUp;
        }
    }
}
