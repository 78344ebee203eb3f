namespace UnityFramework.Input {
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// The player's input controller.
    /// </summary>
    public interface IController : IEventSystemHandler {
        void SetTarget(GameObject target);
        void EnableGameInput(bool isEnabled);
    }
}
