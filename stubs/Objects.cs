// Stand-in for Unity's object model: objects, components, transforms, scripts and coroutines.
// Each transform keeps its own world pose; a parent only forms the hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        internal virtual bool IsAlive => !destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || !a.IsAlive, bNull = b is null || !b.IsAlive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) {
            if (obj is not null) Engine.destroys.Add((obj, Time.time + t));
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Scene().SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// Copies the object and its descendants into the scene; references inside the copy point
        /// into the copy. Public fields are copied, others keep their initial values.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) {
            var map = new Dictionary<Object, Object>();
            var delta = rotation * Quaternion.Inverse(original.transform.rotation);
            var copy = Copy(original, map, original.transform.position, position, delta);
            copy.transform.SetParent(parent);
            foreach (var pair in map.Where(p => p.Key is Component)) {
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                }
            }
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map, Vector3 from, Vector3 to, Quaternion delta) {
            // Copies keep the original name and start active whatever its activeSelf; Unity adds
            // "(Clone)" to the root's name and copies the active state.
            var copy = new GameObject(original.name) { layer = original.layer, isStatic = original.isStatic };
            copy.transform.position = to + delta * (original.transform.position - from);
            copy.transform.rotation = delta * original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => c is not Transform)) {
                map[component] = copy.AddComponent(component.GetType(), false);
            }
            foreach (var child in original.transform.children) {
                Copy(child.gameObject, map, from, to, delta).transform.SetParent(copy.transform);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object obj) return map.TryGetValue(obj, out var copy) ? copy : obj;
            // Arrays, like other non-Object values, are returned shared and not remapped; Unity
            // copies serialized arrays and remaps references inside them.
            if (value is not IList list || value is Array) return value;
            var newList = (IList)Activator.CreateInstance(value.GetType());
            foreach (var item in list) newList.Add(Remap(item, map));
            return newList;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;

        public int layer;
        public bool isStatic;
        public bool activeSelf = true;

        /// <summary>
        /// Unity names an unnamed new GameObject "New Game Object" instead.
        /// </summary>
        public GameObject(string name = "GameObject") {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform), false);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable or OnDisable on the scripts affected.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool addRequired) {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (addRequired && !components.Any(required.type.IsInstanceOfType)) AddComponent(required.type, true);
            }
            // Unity calls Awake and OnEnable inside AddComponent on an active object; this method
            // calls no script method.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too; Unity's parameterless overload skips inactive
        /// objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool IsAlive => !destroyed && gameObject.IsAlive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 eulerAngles {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Matrix4x4 localToWorldMatrix => new Matrix4x4 { position = position, rotation = rotation };

        public Transform parent {
            get => parentTransform;
            set => SetParent(value);
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent) {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);

        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
    }

    public class MonoBehaviour : Component {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield now; the frame step resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            var coroutine = new Coroutine { routine = routine };
            coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutine.done = true;
    }

    public class Coroutine {
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float time;

        internal void Resume() {
            done = done || !routine.MoveNext();
            frame = Engine.frame + 1;
            // Only WaitForSeconds delays past the next frame; a yielded Coroutine or IEnumerator,
            // which Unity waits on until it ends, is ignored.
            time = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal bool IsDue => !done && Engine.frame >= frame && Time.time >= time;
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        internal readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}
