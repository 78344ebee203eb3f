/*
 * Flashes a mesh by swapping its whole vertex colour array between the original colours, cached in
 * Start, and a solid array of the configured colour. Start must run before any flash. Each flash
 * call starts its own coroutine, which alternates the two arrays every 0.05 seconds and ends on
 * the original colours.
 */
namespace UnityFramework.Mesh {
    using Color = UnityEngine.Color;

    using System.Collections;
    using UnityEngine;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(MeshFilter))]
    public class MeshEffects : MonoBehaviour, IMeshEffects {
        private UnityEngine.Mesh mesh;

        public Color color = Color.white;

        private Color[] meshColors;
        private Color[] meshFlashColors;

        public void Start() {
            mesh = GetComponent<MeshFilter>().mesh;

            meshColors = mesh.colors;
            meshFlashColors = Tools.SetVertexColours(mesh, color);
        }

        public void ImpactFlash(float duration) {
            // Twenty swaps per second matches the 0.05 s wait. A duration of 0.3 gives 6 swaps,
            // and the int cast truncates 0.33 s (6.6) to 6 as well.
            var numberOfFlashes = (int)(duration * 20f);

            StartCoroutine(ImpactFlashCoroutine(numberOfFlashes));
        }

        public void ImpactFlash(int numberOfFlashes) {
            StartCoroutine(ImpactFlashCoroutine(numberOfFlashes));
        }

        /// <summary>
        /// An odd count ends on the flash colours just before the final reset. Overlapping calls
        /// interleave, but each one finishes by restoring the colours cached in Start.
        /// </summary>
        private IEnumerator ImpactFlashCoroutine(int numberOfFlashes) {
            var isFlashing = true;
            for (var i = 0; i < numberOfFlashes; i++) {
                if (isFlashing) {
                    mesh.colors = meshFlashColors;
                }
                else {
                    mesh.colors = meshColors;
                }

                isFlashing = !isFlashing;
                yield return new WaitForSeconds(0.05f);
            }

            mesh.colors = meshColors;
        }
    }
}
