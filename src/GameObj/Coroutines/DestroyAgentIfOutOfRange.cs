using System.Collections;
using UnityEngine;

namespace UnityFramework.GameObj.Coroutines {
    /// <summary>
    /// Destroys its object once it is farther than range from where it started.
    /// </summary>
    public class DestroyAgentIfOutOfRange : MonoBehaviour {
        public float range = 20f;

        public void Start() {
            StartCoroutine(DestroyIfOutOfRange(transform.position));
        }

        private IEnumerator DestroyIfOutOfRange(Vector3 startPosition) {
            while(Vector3.Distance(startPosition, transform.position) <= range) {
                yield return null;
            }

            Destroy(gameObject);
        }
    }
}
