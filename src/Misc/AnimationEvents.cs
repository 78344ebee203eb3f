/*
 * Relays calls to handler interfaces through ExecuteEvents.ExecuteDown, starting from this
 * GameObject with null event data. Each method targets exactly one interface member: IHealth for
 * the death and fall effects, IWeaponTrail for toggling the trail, and IWeapon for toggling the
 * collider.
 */
namespace UnityFramework.Misc {
    using UnityEngine;
    using EventSystems;
    using GameObj.Actors;
    using Effects;

    public class AnimationEvents : MonoBehaviour, IAnimationEvents {
        public void DeathEffect() {
            ExecuteEvents.ExecuteDown<IHealth>(gameObject, null, (a, b) => a.SmokeCloudEfect());
        }

        public void DeathEffectSFX() {
            ExecuteEvents.ExecuteDown<IHealth>(gameObject, null, (a, b) => a.SmokeCloudSFX());
        }

        public void FallImpactEffect() {
            ExecuteEvents.ExecuteDown<IHealth>(gameObject, null, (a, b) => a.FallImpactEffect());
        }

        public void EnableWeaponTrail() {
            ExecuteEvents.ExecuteDown<IWeaponTrail>(gameObject, null, (a, b) => a.EnableTrailRenderer());
        }

        public void DisableWeaponTrail() {
            ExecuteEvents.ExecuteDown<IWeaponTrail>(gameObject, null, (a, b) => a.DisableTrailRenderer());
        }

        /// <summary>
        /// damage is captured by the lambda and passed unchanged to each IWeapon receiver's
        /// EnableCollider.
        /// </summary>
        public void EnableWeaponCollider(int damage) {
            ExecuteEvents.ExecuteDown<IWeapon>(gameObject, null, (a, b) => a.EnableCollider(damage));
        }

        public void DisableWeaponCollider() {
            ExecuteEvents.ExecuteDown<IWeapon>(gameObject, null, (a, b) => a.DisableCollider());
        }
    }
}
