/*
 * Lock-on camera state steered by the angle input. It follows the same midpoint rule as
 * LockOnCameraState, but at full cameraMoveSpeed, and it orbits by angle times cameraRotateSpeed
 * instead of turning toward playerTarget. It never switches back to the auto-rotating lock-on
 * state itself. When playerTarget is null it requests LockOnNoTargetCameraState without
 * auto-rotation.
 */
namespace UnityFramework.Rendering.CameraStates {
    using UnityEngine;
    using EventSystems;

    public class LockOnFreeCameraState : ICameraState {
        public void LateUpdate(Transform transform, Transform target, ref Vector3 targetPosition, Transform playerTarget, float cameraMoveSpeed, ref float cameraRotateSpeed, float distance, float angle) {
            if (playerTarget != null) {
                var directionToPlayer = (playerTarget.gameObject.transform.position - target.position).normalized;
                directionToPlayer.y = 0;
                // At 2 units apart or closer, the offset midpoint is skipped and the camera
                // follows target directly. Beyond that, it follows the midpoint between
                // playerTarget and a point 2 units behind target.
                if (Vector3.Distance(playerTarget.gameObject.transform.position, target.position) > 2f) {
                    var midpointBetweenLockOnAndPlayer = (target.position + (-directionToPlayer * 2f) + playerTarget.position) / 2f;
                    targetPosition = Vector3.Lerp(targetPosition, midpointBetweenLockOnAndPlayer, cameraMoveSpeed * Time.deltaTime);
                }
                else {
                    targetPosition = Vector3.Lerp(targetPosition, target.position, cameraMoveSpeed * Time.deltaTime);
                }
                transform.position = targetPosition - (transform.forward * distance);
                transform.position = new Vector3(transform.position.x, distance * 0.5f, transform.position.z);

                transform.RotateAround(targetPosition, Vector3.up, angle * cameraRotateSpeed * Time.deltaTime);

                transform.LookAt(targetPosition + Vector3.up);
            }
            else {
                ExecuteEvents.Execute<ICamera>(transform.gameObject, null, (a, b) => a.SwitchState(new LockOnNoTargetCameraState(false)));
            }
        }
    }
}
