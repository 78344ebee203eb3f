namespace UnityFramework.Rendering {
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// The camera: runs the current state and takes its inputs.
    /// </summary>
    public interface ICamera : IEventSystemHandler {
        void SwitchState(ICameraState state);
        void SetHorizontalAngle(float angle);
        void SetPlayerTarget(Transform playerTarget);
    }
}
