// Stand-in for Unity's built-in components: animator, light, colliders, meshes and trails, with
// only the members the game calls. Nothing is rendered and there is no physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// Float, bool and trigger parameters. The host may give a trigger a clip of animation events;
    /// the trigger is then consumed and the events call methods by name on this object's scripts.
    /// </summary>
    public class Animator : Component {
        public Dictionary<string, (float time, string method, int value)[]> clips = new Dictionary<string, (float, string, int)[]>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private (float time, string method, int value)[] clip;
        private float clipTime;
        private int nextEvent;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;

        internal void Step() {
            if (clip != null) {
                clipTime += Time.deltaTime;
            } else {
                var name = clips.Keys.FirstOrDefault(GetBool);
                if (name == null) return;
                ResetTrigger(name);
                (clip, clipTime, nextEvent) = (clips[name], 0, 0);
            }
            for (; nextEvent < clip.Length && clip[nextEvent].time <= clipTime; nextEvent++) {
                Engine.SendMessage(gameObject, clip[nextEvent].method, clip[nextEvent].value);
            }
            if (nextEvent == clip.Length) clip = null;
        }
    }

    public class Light : Component {
        public float intensity;
        public float range;
    }

    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual float Radius => -1;
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;

        internal override float Radius => radius;
    }

    public class CharacterController : Collider {
        public float radius = 0.5f;

        internal override float Radius => radius;

        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class MeshCollider : Collider {
        public Mesh sharedMesh;
    }

    public class Mesh : Object {
        private Vector3[] vertexArray = new Vector3[0];
        private Color[] colorArray = new Color[0];

        public Vector3[] vertices {
            get => (Vector3[])vertexArray.Clone();
            set => vertexArray = (Vector3[])value.Clone();
        }

        public Color[] colors {
            get => (Color[])colorArray.Clone();
            set => colorArray = (Color[])value.Clone();
        }

        public int vertexCount => vertexArray.Length;

        public void Clear() => (vertexArray, colorArray) = (new Vector3[0], new Color[0]);

        /// <summary>
        /// Joins the instances' vertices, each moved by its transform.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine) =>
            vertexArray = combine.SelectMany(c => c.mesh.vertexArray.Select(c.transform.MultiplyPoint3x4)).ToArray();

        internal Mesh Copy() => (Mesh)MemberwiseClone();
    }

    public struct CombineInstance {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    /// <summary>
    /// mesh gives this filter its own copy of the shared mesh, as in Unity.
    /// </summary>
    public class MeshFilter : Component {
        public Mesh sharedMesh;
        private Mesh ownMesh;

        public Mesh mesh {
            get {
                if (ownMesh is null || !ReferenceEquals(ownMesh, sharedMesh)) ownMesh = sharedMesh = sharedMesh is null ? new Mesh() : sharedMesh.Copy();
                return ownMesh;
            }
            set => ownMesh = sharedMesh = value;
        }
    }

    public class MeshRenderer : Component {
        public Material material;
        public Rendering.ShadowCastingMode shadowCastingMode;
    }

    public class Material : Object {
    }

    public class TrailRenderer : Component {
        public bool emitting = true;
    }
}

namespace UnityEngine.Rendering {
    public enum ShadowCastingMode { On, TwoSided }
}
