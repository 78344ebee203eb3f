namespace UnityFramework.Rendering {
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// A camera behaviour that the camera runs every LateUpdate.
    /// </summary>
    public interface ICameraState : IEventSystemHandler {
        void LateUpdate(Transform transform, Transform target, ref Vector3 targetPosition, Transform playerTarget, float cameraMoveSpeed, ref float cameraRotateSpeed, float distance, float angle);
    }
}
