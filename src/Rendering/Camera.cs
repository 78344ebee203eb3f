/*
 * Hands all camera movement to a swappable state object. Each LateUpdate passes the transform, the
 * followed target, the lock-on target and the settings to State, which may change targetPosition
 * and cameraRotateSpeed through ref. SwitchState, SetHorizontalAngle and SetPlayerTarget only
 * store values for the next LateUpdate.
 */
namespace UnityFramework.Rendering {
    using UnityEngine;
    using CameraStates;

    /// <summary>
    /// Follows the player through the current camera state, which runs every LateUpdate and may
    /// switch to another.
    /// </summary>
    public class Camera : MonoBehaviour, ICamera {
        public Transform target;
        public float cameraMoveSpeed = 5f;
        public float cameraRotateSpeed = 90f;
        public float distance = 6f;

        private Vector3 targetPosition;
        private float angle;

        public ICameraState State { get; private set; } = new DefaultCameraState();
        public Transform PlayerTarget { get; private set; }

        public void LateUpdate() {
            State.LateUpdate(transform, target, ref targetPosition, PlayerTarget, cameraMoveSpeed, ref cameraRotateSpeed, distance, angle);
        }

        public void SwitchState(ICameraState state) {
            State = state;
        }

        public void SetHorizontalAngle(float angle) {
            this.angle = angle;
        }

        public void SetPlayerTarget(Transform playerTarget) {
            PlayerTarget = playerTarget;
        }
    }
}
