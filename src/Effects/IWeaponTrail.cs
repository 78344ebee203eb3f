namespace UnityFramework.Effects {
    using UnityEngine.EventSystems;

    /// <summary>
    /// Turns the weapon trail on and off.
    /// </summary>
    public interface IWeaponTrail : IEventSystemHandler {
        void EnableTrailRenderer();
        void DisableTrailRenderer();
    }
}
