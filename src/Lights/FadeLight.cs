/*
 * On Start, sets the attached Light to the configured intensity and runs a coroutine that lowers
 * it by speed per second, one step per frame. The coroutine destroys the whole GameObject once the
 * value reaches zero or below.
 */
namespace UnityFramework.Lights {
    using System.Collections;
    using UnityEngine;

    [RequireComponent(typeof(Light))]
    public class FadeLight : MonoBehaviour {
        private Light light;

        public float intensity = 1f;
        public float speed = 2f;

        public void Start() {
            light = GetComponent<Light>();
            light.intensity = intensity;

            StartCoroutine(FadeLightCoroutine());
        }

        public IEnumerator FadeLightCoroutine() {
            var currentIntensity = intensity;

            while (currentIntensity > 0) {
                light.intensity = currentIntensity;

                yield return null;

                // The decrement comes after the yield, so each value is shown for one frame. For
                // example, intensity 1 at speed 2 fades out in about half a second.
                currentIntensity -= speed * Time.deltaTime;
            }

            Destroy(gameObject);
        }
    }
}
