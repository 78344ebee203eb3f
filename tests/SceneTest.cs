using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the stand-in's static world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    /// <summary>
    /// Empties the stand-in's world before each test, and steps frames.
    /// </summary>
    public abstract class SceneTest {
        protected SceneTest() {
            Engine.Reset();
        }

        protected static void Frames(int count, float deltaTime = 1 / 30f) {
            for (var i = 0; i < count; i++) Engine.Step(deltaTime);
        }

        protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
            Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected}, got {actual}");
        }

        protected static void Angle(float expected, float actual, float tolerance = 1) {
            Assert.True(Mathf.Abs(Mathf.DeltaAngle(expected, actual)) < tolerance, $"expected {expected} degrees, got {actual}");
        }

        /// <summary>
        /// Live scene objects with that name.
        /// </summary>
        protected static GameObject[] Named(string name) =>
            Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(o => o.name == name).ToArray();
    }
}
