/*
 * Lock-on camera state for when playerTarget is null. It follows target at full cameraMoveSpeed
 * and, if built with isRotatingToTarget, turns to match target's own yaw. Nonzero angle input
 * requests DefaultCameraState, and a non-null playerTarget requests LockOnCameraState without
 * auto-rotation.
 */
namespace UnityFramework.Rendering.CameraStates {
    using UnityEngine;
    using EventSystems;

    public class LockOnNoTargetCameraState : ICameraState {
        private bool isRotatingToTarget;
        /// <summary>
        /// A fixed gain: the camera turns at 6 times the remaining yaw difference per second. For
        /// example, 30 degrees off turns at 180 degrees per second, slowing as the gap closes.
        /// </summary>
        private float rotateSpeed = 6f;

        public LockOnNoTargetCameraState(bool isRotatingToTarget) {
            this.isRotatingToTarget = isRotatingToTarget;
        }

        public void LateUpdate(Transform transform, Transform target, ref Vector3 targetPosition, Transform playerTarget, float cameraMoveSpeed, ref float cameraRotateSpeed, float distance, float angle) {
            if (playerTarget == null) {
                if (angle != 0) {
                    ExecuteEvents.Execute<ICamera>(transform.gameObject, null, (a, b) => a.SwitchState(new DefaultCameraState()));
                }
                targetPosition = Vector3.Lerp(targetPosition, target.position, cameraMoveSpeed * Time.deltaTime);
                transform.position = targetPosition - (transform.forward * distance);
                transform.position = new Vector3(transform.position.x, distance * 0.5f, transform.position.z);

                if (isRotatingToTarget) {
                    // Compares against target's own facing rather than a direction to another
                    // object. Since the camera sits back along its forward, matching yaw puts it
                    // behind where target faces.
                    var deltaAngle = Mathf.DeltaAngle(target.eulerAngles.y, transform.eulerAngles.y);
                    transform.RotateAround(targetPosition, Vector3.up, -1 * deltaAngle * rotateSpeed * Time.deltaTime);
                }

                transform.LookAt(targetPosition + Vector3.up);
            }
            else {
                ExecuteEvents.Execute<ICamera>(transform.gameObject, null, (a, b) => a.SwitchState(new LockOnCameraState(false)));
            }
        }
    }
}
