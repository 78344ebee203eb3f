/*
 * Trigger sphere that, whenever a CharacterController enters, sends StartNewLevel with the
 * portal's position upward to an IUIController; other colliders are ignored.
 */
using UnityEngine;
using UnityFramework.EventSystems;
using UnityFramework.UI;

namespace UnityFramework.GameObj.Terrain {
    public class Portal : MonoBehaviour {
        private SphereCollider sphereCollider;

        public void Start() {
            sphereCollider = GetComponent<SphereCollider>();
            sphereCollider.isTrigger = true;
        }

        public void OnTriggerEnter(Collider other) {
            if(other is CharacterController) {
                ExecuteEvents.ExecuteUp<IUIController>(gameObject, null, (a, b) => a.StartNewLevel(transform.position));
            }
        }
    }
}
