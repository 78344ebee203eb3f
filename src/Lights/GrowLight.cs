/*
 * On Start, the attached Light's range grows from zero toward the configured range by speed per
 * second, one step per frame. At the end it is set exactly to range, so the last step cannot leave
 * it short.
 */
namespace UnityFramework.Lights {
    using System.Collections;
    using UnityEngine;

    [RequireComponent(typeof(Light))]
    public class GrowLight : MonoBehaviour {
        private Light light;

        public float range = 3f;
        public float speed = 2f;

        public void Start() {
            light = GetComponent<Light>();
            // This value is overwritten at once: StartCoroutine runs the loop up to its first
            // yield, which sets the range to 0.
            light.range = range;

            StartCoroutine(GrowLightCoroutine());
        }

        public IEnumerator GrowLightCoroutine() {
            for (var currentRange = 0f; currentRange < range; currentRange += speed * Time.deltaTime) {
                light.range = currentRange;

                yield return null;
            }

            light.range = range;
        }
    }
}
