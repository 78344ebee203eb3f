/*
 * Mesh helpers. The first merges the child meshes of a parent into as few combined meshes as fit
 * under a vertex cap, gives each one a new static child with a renderer and an optional collider,
 * and destroys each GameObject that carried a source filter. The second builds a solid vertex
 * colour array sized to a mesh.
 */
namespace UnityFramework.Mesh {
    using System.Collections.Generic;
    using Extensions;
    using UnityEngine;
    using UnityEngine.Rendering;
    using Color = UnityEngine.Color;
    using GameObject = UnityEngine.GameObject;

    public class Tools {
        /// <summary>
        /// Filters are packed greedily in the order returned. When the next mesh would push the
        /// running count past 32767 vertices, the pending batch is combined and a new batch starts
        /// with that mesh. For example, meshes of 20000, 10000 and 5000 vertices yield two meshes
        /// of 30000 and 5000.
        /// </summary>
        public static List<UnityEngine.Mesh> CombineMeshesFromChildren(GameObject parent, int layer, Material material = null, bool hasCollider = true) {
            var meshes = new List<UnityEngine.Mesh>();

            var originalMeshFilters = parent.GetComponentsInChildren<MeshFilter>();

            var tempCombineInstanceList = new List<CombineInstance>();

            var totalVertices = 0;
            for (var i = 0; i < originalMeshFilters.Length; i++) {
                if (originalMeshFilters[i].sharedMesh != null) {
                    var combineInstance = new CombineInstance {
                        mesh = originalMeshFilters[i].sharedMesh,
                        transform = originalMeshFilters[i].transform.localToWorldMatrix
                    };

                    var vertices = totalVertices + originalMeshFilters[i].sharedMesh.vertexCount;

                    if (vertices > 32767) {
                        var newMesh = new UnityEngine.Mesh();
                        newMesh.CombineMeshes(tempCombineInstanceList.ToArray());

                        meshes.Add(newMesh);

                        tempCombineInstanceList = new List<CombineInstance>();
                        totalVertices = originalMeshFilters[i].sharedMesh.vertexCount;
                    }
                    else {
                        totalVertices = vertices;
                    }

                    tempCombineInstanceList.Add(combineInstance);
                }

                // Every filter's GameObject is destroyed here, including those with no mesh.
                // Object.Destroy takes effect after the current frame.
                Object.Destroy(originalMeshFilters[i].gameObject);
            }

            // Combines the last, partial batch. If no meshes were found, nothing is added and no
            // child is created.
            if (tempCombineInstanceList.Count > 0) {
                var newMesh = new UnityEngine.Mesh();
                newMesh.CombineMeshes(tempCombineInstanceList.ToArray());
                meshes.Add(newMesh);
            }

            foreach (var newMesh in meshes) {
                // IndexOf numbers the children by list position, giving SubMesh0, SubMesh1 and so
                // on.
                var subMeshGo = new GameObject(string.Format("SubMesh{0}", meshes.IndexOf(newMesh)));
                subMeshGo.transform.SetParent(parent.transform);
                subMeshGo.isStatic = true;
                subMeshGo.layer = layer;

                var subMeshFilter = subMeshGo.AddComponentIfNotExist<MeshFilter>();
                var subMeshRenderer = subMeshGo.AddComponentIfNotExist<MeshRenderer>();
                var subMeshCollider = subMeshGo.AddComponentIfNotExist<MeshCollider>();

                if (material != null) {
                    subMeshRenderer.material = material;
                }

                subMeshFilter.mesh.Clear();
                subMeshFilter.mesh = newMesh;

                // The collider's mesh is cleared first and only reassigned when hasCollider is
                // true. Otherwise the MeshCollider stays without a mesh.
                subMeshCollider.sharedMesh = null;

                subMeshRenderer.shadowCastingMode = ShadowCastingMode.TwoSided;

                if (hasCollider) {
                    subMeshCollider.sharedMesh = subMeshFilter.mesh;
                }

                subMeshGo.SetActive(true);
            }

            parent.SetActive(true);

            return meshes;
        }

        /// <summary>
        /// Only the vertex count of mesh is read; the mesh is not modified. Every entry of the
        /// returned array equals color.
        /// </summary>
        public static Color[] SetVertexColours(UnityEngine.Mesh mesh, Color color) {
            var meshVertices = mesh.vertices;
            var meshColors = new Color[meshVertices.Length];

            for (var i = 0; i < meshVertices.Length; i++) {
                meshColors[i] = color;
            }

            return meshColors;
        }
    }
}
