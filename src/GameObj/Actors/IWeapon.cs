using UnityEngine.EventSystems;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// A weapon whose collider deals damage while enabled.
    /// </summary>
    public interface IWeapon : IEventSystemHandler {
        void EnableCollider(int damage);
        void DisableCollider();
    }
}
