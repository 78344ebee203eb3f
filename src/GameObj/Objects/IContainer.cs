using UnityEngine.EventSystems;

namespace UnityFramework.Damageables {
    /// <summary>
    /// Something that opens when hit.
    /// </summary>
    public interface IContainer : IEventSystemHandler {
        void ApplyDamage();
    }
}
