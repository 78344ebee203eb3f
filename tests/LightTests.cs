/*
 * Checks three light scripts: sun angles, a self-destroying fade and a range that grows to a cap.
 */
using UnityEngine;
using UnityFramework.Lights;
using Xunit;

namespace Tests {
    public class LightTests : SceneTest {
        [Fact]
        public void DirectionalLightSetsGameAndMenuAnglesKeepingZ() {
            var sun = new GameObject("Sun").AddComponent<DirectionalLight>();
            sun.transform.eulerAngles = new Vector3(10, 20, 30);

            sun.SetGameLighting();
            // Game and menu set x and y to fixed values while z keeps the 30 set above.
            Near(new Vector3(58, 331, 30), sun.transform.eulerAngles);
            sun.SetMenuLighting();
            Near(new Vector3(65, 320, 30), sun.transform.eulerAngles);
        }

        [Fact]
        public void FadeLightFadesThenDestroysItsObject() {
            var fade = new GameObject("Flash").AddComponent<FadeLight>();
            var light = fade.GetComponent<Light>();
            Frames(1);
            Assert.Equal(1f, light.intensity);
            Frames(5);
            // At 1 after a frame, lower after five, gone after twelve more.
            Assert.InRange(light.intensity, 0.5f, 0.8f);
            Frames(12);
            Assert.True(fade.gameObject == null);
        }

        [Fact]
        public void GrowLightGrowsFromZeroAndEndsAtRange() {
            var grow = new GameObject("Glow").AddComponent<GrowLight>();
            grow.speed = 1.6f;
            var light = grow.GetComponent<Light>();
            Frames(1, 0.1f);
            Assert.Equal(0f, light.range);
            Frames(10, 0.1f);
            // Ten steps of 0.1 add up to 1, and speed 1.6 makes about 1.6; ten more would reach
            // 3.2, so the range stops at 3.
            Assert.InRange(light.range, 1.5f, 1.7f);
            Frames(10, 0.1f);
            Assert.Equal(3f, light.range);
        }
    }
}
