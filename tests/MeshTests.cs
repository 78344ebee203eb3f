/*
 * Checks the mesh helpers: a flash that swaps a mesh's vertex colours to one colour and back, and
 * merging children's meshes into SubMesh children of at most 32767 vertices.
 */
using System.Linq;
using UnityEngine;
using UnityFramework.Mesh;
using Xunit;
using UnityMesh = UnityEngine.Mesh;

namespace Tests {
    public class MeshTests : SceneTest {
        private static GameObject Child(GameObject parent, string name, int vertexCount, Vector3 position) {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            child.transform.position = position;
            // A negative count gives no mesh at all, which the Empty child uses.
            child.AddComponent<MeshFilter>().sharedMesh = vertexCount < 0 ? null : new UnityMesh { vertices = new Vector3[vertexCount] };
            return child;
        }

        [Fact]
        public void ImpactFlashAlternatesAndEndsOnTheOriginalColours() {
            var gameObject = new GameObject("Box");
            var shared = new UnityMesh { vertices = new Vector3[2], colors = new[] { new Color(1, 0, 0, 1), new Color(0, 0, 1, 1) } };
            gameObject.AddComponent<MeshFilter>().sharedMesh = shared;
            var effects = gameObject.AddComponent<MeshEffects>();
            effects.color = new Color(0, 1, 0, 1);
            Frames(1);
            var mesh = gameObject.GetComponent<MeshFilter>().mesh;

            // The flash colour shows at once on both vertices, then original and flash swap every
            // two frames, ending on the original.
            effects.ImpactFlash(0.15f);
            Assert.Equal(new[] { effects.color, effects.color }, mesh.colors);
            Frames(2);
            Assert.Equal(shared.colors, mesh.colors);
            Frames(2);
            Assert.Equal(effects.color, mesh.colors[1]);
            Frames(2);
            Assert.Equal(shared.colors, mesh.colors);
            // The mesh being flashed is its own copy, not the shared one.
            Assert.NotSame(shared, mesh);
        }

        [Fact]
        public void CombineSplitsPast32767VerticesAndReplacesTheChildren() {
            var parent = new GameObject("Terrain");
            Child(parent, "A", 20000, new Vector3(1, 0, 0));
            Child(parent, "B", 12767, Vector3.zero);
            Child(parent, "Empty", -1, Vector3.zero);
            Child(parent, "C", 1, Vector3.zero);
            var material = new Material();

            // A and B fill the first mesh to exactly 32767 (20000 + 12767), so C's one vertex
            // starts a second, and Empty adds nothing.
            var meshes = Tools.CombineMeshesFromChildren(parent, 8, material);
            Assert.Equal(new[] { 32767, 1 }, meshes.Select(m => m.vertexCount));
            // A's first vertex, at its origin, ends up moved by A's position to (1, 0, 0).
            Assert.Equal(new Vector3(1, 0, 0), meshes[0].vertices[0]);
            Frames(1);

            // A frame later the children are just the two SubMesh objects on layer 8, with mesh
            // and material on filter, collider and renderer.
            Assert.Equal(new[] { "SubMesh0", "SubMesh1" }, Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject.name));
            var subMesh = parent.transform.GetChild(1).gameObject;
            Assert.Equal(8, subMesh.layer);
            Assert.Same(meshes[1], subMesh.GetComponent<MeshFilter>().mesh);
            Assert.Same(meshes[1], subMesh.GetComponent<MeshCollider>().sharedMesh);
            Assert.Same(material, subMesh.GetComponent<MeshRenderer>().material);
            Assert.Empty(Named("A"));

            Child(parent, "D", 3, Vector3.zero);
            // Passing false leaves the new SubMesh0 with no collider mesh.
            Tools.CombineMeshesFromChildren(parent, 8, null, false);
            Frames(1);
            Assert.Null(Named("SubMesh0").Single().GetComponent<MeshCollider>().sharedMesh);
        }
    }
}
