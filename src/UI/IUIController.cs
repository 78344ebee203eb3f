namespace UnityFramework.UI {
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Builds the levels.
    /// </summary>
    public interface IUIController : IEventSystemHandler {
        void StartNewLevel(Vector3 position);
    }
}
