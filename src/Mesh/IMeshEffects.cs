namespace UnityFramework.Mesh {
    using UnityEngine.EventSystems;

    /// <summary>
    /// Mesh effects sent through ExecuteEvents.
    /// </summary>
    public interface IMeshEffects : IEventSystemHandler {
        void ImpactFlash(int numberOfFlashes);
    }
}
