using UnityEngine;
using UnityFramework.EventSystems;
using UnityFramework.Input;
using UnityFramework.Rendering;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// While lock-on is held, picks the nearest other actor with Health within range and hands it
    /// up to the controller and the camera.
    /// </summary>
    public class Target : MonoBehaviour, ITarget {
        public float range = 10f;

        private bool isLockOn;
        private GameObject target;

        public void Update() {
            // A target that is destroyed, or none yet, is replaced while lock-on is held.
            if(isLockOn && target == null) SetLockOn(true);
        }

        public void SetLockOn(bool isLockOn) {
            this.isLockOn = isLockOn;
            target = isLockOn ? FindNearest() : null;

            ExecuteEvents.ExecuteUp<IController>(gameObject, null, (a, b) => a.SetTarget(target));
            ExecuteEvents.ExecuteUp<ICamera>(gameObject, null, (a, b) => a.SetPlayerTarget(target == null ? null : target.transform));
        }

        private GameObject FindNearest() {
            GameObject nearest = null;
            var nearestDistance = range;
            foreach(Health health in FindObjectsOfType<Health>()) {
                var distance = Vector3.Distance(transform.position, health.transform.position);
                if(health.gameObject != gameObject && distance <= nearestDistance) {
                    nearest = health.gameObject;
                    nearestDistance = distance;
                }
            }
            return nearest;
        }
    }
}
