/*
 * Lock-on camera state that frames target and playerTarget together and can also swing round to
 * look along the direction from target to playerTarget. When they are more than 2 units apart it
 * follows the midpoint between playerTarget and a point 2 units behind target; otherwise it
 * follows target itself. Either way it moves at half cameraMoveSpeed. Any nonzero angle input
 * requests LockOnFreeCameraState, and a null playerTarget requests LockOnNoTargetCameraState
 * without auto-rotation.
 */
namespace UnityFramework.Rendering.CameraStates {
    using UnityEngine;
    using EventSystems;

    public class LockOnCameraState : ICameraState {
        private float startTime;
        private bool isRotatingToTarget;

        public LockOnCameraState(bool isRotatingToTarget) {
            this.isRotatingToTarget = isRotatingToTarget;
            // startTime is taken at construction, so timeSinceStart counts from when this state
            // object was created.
            startTime = Time.time;
        }

        /// <summary>
        /// Starts false and, once set, stays true for this instance. Setting it switches the turn
        /// rate from the fixed gain of 6 to a gain proportional to the remaining angle.
        /// </summary>
        private bool isAtTargetRotation = false;
        private float rotateSpeed = 6f;

        public void LateUpdate(Transform transform, Transform target, ref Vector3 targetPosition, Transform playerTarget, float cameraMoveSpeed, ref float cameraRotateSpeed, float distance, float angle) {
            if (playerTarget != null) {
                if (angle != 0) {
                    ExecuteEvents.Execute<ICamera>(transform.gameObject, null, (a, b) => a.SwitchState(new LockOnFreeCameraState()));
                }
                var timeSinceStart = Time.time - startTime;

                var directionToPlayer = (playerTarget.gameObject.transform.position - target.position).normalized;
                directionToPlayer.y = 0;
                // With target at the origin and playerTarget at (6,0,0), the direction is (1,0,0),
                // the point behind target is (-2,0,0) and the midpoint is (2,0,0).
                if (Vector3.Distance(playerTarget.gameObject.transform.position, target.position) > 2f) {
                    var midpointBetweenLockOnAndPlayer = (target.position + (-directionToPlayer * 2f) + playerTarget.position) / 2f;
                    targetPosition = Vector3.Lerp(targetPosition, midpointBetweenLockOnAndPlayer, cameraMoveSpeed * 0.5f * Time.deltaTime);
                }
                else {
                    targetPosition = Vector3.Lerp(targetPosition, target.position, cameraMoveSpeed * 0.5f * Time.deltaTime);
                }
                transform.position = targetPosition - (transform.forward * distance);
                transform.position = new Vector3(transform.position.x, distance * 0.5f, transform.position.z);

                if (directionToPlayer != Vector3.zero && isRotatingToTarget) {
                    // angleToPlayer is the yaw of the flat direction from target to playerTarget.
                    // DeltaAngle gives the camera's yaw minus it, wrapped to -180..180, and
                    // rotating by its negative turns the camera toward that yaw.
                    var angleToPlayer = Quaternion.LookRotation(directionToPlayer, Vector3.up).eulerAngles.y;

                    var deltaAngle = Mathf.DeltaAngle(angleToPlayer, transform.eulerAngles.y);
                    // Switches to the proportional gain once the camera is within 1 degree or
                    // after half a second. For example, at 0.7 s, 0.7 % 60 = 0.7 > 0.5.
                    if (!isAtTargetRotation && (Mathf.Abs(deltaAngle) < 1f || timeSinceStart % 60 > 0.5f)) {
                        isAtTargetRotation = true;
                    }

                    if (isAtTargetRotation) {
                        // The turn rate becomes 0.025 times the angle squared. 40 degrees off
                        // turns at 40 degrees per second, while 10 degrees off turns at 2.5.
                        // Before this, 90 degrees off turns at 540 degrees per second.
                        rotateSpeed = Mathf.Abs(deltaAngle * 0.025f);
                    }

                    transform.RotateAround(targetPosition, Vector3.up, -1 * deltaAngle * rotateSpeed * Time.deltaTime);
                }

                transform.LookAt(targetPosition + Vector3.up);
            }
            else {
                ExecuteEvents.Execute<ICamera>(transform.gameObject, null, (a, b) => a.SwitchState(new LockOnNoTargetCameraState(false)));
            }
        }
    }
}
