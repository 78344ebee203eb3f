namespace UnityFramework.Misc {
    using UnityEngine.EventSystems;

    /// <summary>
    /// Receiver of animation events; the clips call its methods by name.
    /// </summary>
    public interface IAnimationEvents : IEventSystemHandler {
    }
}
