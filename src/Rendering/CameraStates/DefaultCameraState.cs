/*
 * Free-follow camera state. Each LateUpdate eases the shared targetPosition toward target, places
 * the camera distance units back along its current forward at a height of half that distance, and
 * orbits it about the vertical by angle times cameraRotateSpeed per second. It then aims one unit
 * above the point.
 */
using UnityEngine;

namespace UnityFramework.Rendering.CameraStates {
    public class DefaultCameraState : ICameraState {
        public void LateUpdate(Transform transform, Transform target, ref Vector3 targetPosition, Transform playerTarget, float cameraMoveSpeed, ref float cameraRotateSpeed, float distance, float angle) {
            // Lerp by speed times deltaTime closes that fraction of the gap each frame. For
            // example, speed 5 at 0.02 s closes 10%.
            targetPosition = Vector3.Lerp(targetPosition, target.position, cameraMoveSpeed * Time.deltaTime);
            transform.position = targetPosition - (transform.forward * distance);
            transform.position = new Vector3(transform.position.x, distance * 0.5f, transform.position.z);

            transform.RotateAround(targetPosition, Vector3.up, angle * cameraRotateSpeed * Time.deltaTime);

            transform.LookAt(targetPosition + Vector3.up);
        }
    }
}
