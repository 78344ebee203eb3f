using UnityEngine;
using UnityFramework.Damageables;
using UnityFramework.EventSystems;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// A trigger sphere that is on only between the attack clip's events; what it touches then
    /// takes the damage, or opens if it is a container.
    /// </summary>
    [RequireComponent(typeof(SphereCollider))]
    public class Weapon : MonoBehaviour, IWeapon {
        private SphereCollider sphereCollider;
        private int damage;

        public void Start() {
            sphereCollider = GetComponent<SphereCollider>();
            sphereCollider.isTrigger = true;
            sphereCollider.enabled = false;
        }

        public void EnableCollider(int damage) {
            this.damage = damage;
            sphereCollider.enabled = true;
        }

        public void DisableCollider() {
            sphereCollider.enabled = false;
        }

        public void OnTriggerEnter(Collider other) {
            // Other colliders on this object report contacts too; only the enabled weapon hits.
            if(!sphereCollider.enabled) return;

            ExecuteEvents.Execute<IContainer>(other.gameObject, null, (a, b) => a.ApplyDamage());
            ExecuteEvents.Execute<IHealth>(other.gameObject, null, (a, b) => a.ApplyDamage(damage));
        }
    }
}
