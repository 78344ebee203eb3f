using UnityEngine;
using FMODUnity;
using UnityFramework.EventSystems;
using UnityFramework.Extensions;
using UnityFramework.Misc;
using GameObject = UnityEngine.GameObject;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// Hit points: a hit that leaves some plays Impact, otherwise FinalImpact, whose clip ends the
    /// actor in smoke.
    /// </summary>
    public class Health : MonoBehaviour, IHealth {
        public int health = 3;
        public GameObject smokeCloudPrefab;
        public GameObject fallImpactPrefab;

        [EventRef]
        public string smokeCloudSFX;

        public void ApplyDamage(int damage) {
            health -= damage;

            if(health > 0) ExecuteEvents.Execute<IAnimator>(gameObject, null, (a, b) => a.TriggerImpactAnimation());
            else ExecuteEvents.Execute<IAnimator>(gameObject, null, (a, b) => a.TriggerFinalImpactAnimation());
        }

        public void SmokeCloudEfect() {
            gameObject.InstantiateThenDestroy(smokeCloudPrefab, 3);
            Destroy(gameObject);
        }

        public void SmokeCloudSFX() {
            RuntimeManager.PlayOneShot(smokeCloudSFX, transform.position);
        }

        /// <summary>
        /// Explicit, so the clip's FallImpactEffect event on this object reaches it once, through
        /// AnimationEvents.
        /// </summary>
        void IHealth.FallImpactEffect() {
            gameObject.InstantiateThenDestroy(fallImpactPrefab, 3);
        }
    }
}
