/*
 * Keeps the attached TrailRenderer from emitting until EnableTrailRenderer is called, and turns
 * emission off again on DisableTrailRenderer.
 */
namespace UnityFramework.Effects {
    using UnityEngine;

    /// <summary>
    /// Emits the weapon trail only between the attack clip's events.
    /// </summary>
    [RequireComponent(typeof(TrailRenderer))]
    public class WeaponTrail : MonoBehaviour, IWeaponTrail {
        private TrailRenderer trailRenderer;

        public void Start() {
            trailRenderer = GetComponent<TrailRenderer>();
            // The renderer emits by default, so without this a trail would show before the first
            // enable.
            trailRenderer.emitting = false;
        }

        public void EnableTrailRenderer() {
            trailRenderer.emitting = true;
        }

        public void DisableTrailRenderer() {
            trailRenderer.emitting = false;
        }
    }
}
