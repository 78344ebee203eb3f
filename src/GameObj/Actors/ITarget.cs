using UnityEngine.EventSystems;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// Picks the lock-on target.
    /// </summary>
    public interface ITarget : IEventSystemHandler {
        void SetLockOn(bool isLockOn);
    }
}
