namespace UnityFramework.Lights {
    using UnityEngine.EventSystems;

    /// <summary>
    /// The sun light's handler type.
    /// </summary>
    public interface IDirectionalLight : IEventSystemHandler {
    }
}
