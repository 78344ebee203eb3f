using UnityEngine.EventSystems;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// Takes damage and plays the death and fall effects.
    /// </summary>
    public interface IHealth : IEventSystemHandler {
        void ApplyDamage(int damage);
        void SmokeCloudEfect();
        void SmokeCloudSFX();
        void FallImpactEffect();
    }
}
