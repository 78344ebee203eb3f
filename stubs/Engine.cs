// Stand-in for Unity's player loop, Time and Input: the host builds a scene, sets input and
// steps frames; scripts' magic methods are found by name.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static int frame;

        /// <summary>
        /// Keeps the object and its descendants out of the scene; Instantiate makes live copies.
        /// </summary>
        public static GameObject Prefab(GameObject gameObject) {
            gameObject.isPrefab = true;
            return gameObject;
        }

        public static void SetInput(string name, float value) => Input.values[name] = value;

        /// <summary>
        /// Empties the scene and clears time, input and recorded sounds.
        /// </summary>
        public static void Reset() {
            objects.Clear();
            destroys.Clear();
            touching.Clear();
            frame = 0;
            Time.time = 0;
            Input.values.Clear();
            Input.previous.Clear();
            FMODUnity.RuntimeManager.played.Clear();
            FMODUnity.RuntimeManager.playing.Clear();
        }

        /// <summary>
        /// One frame in Unity's order: Start, trigger contacts, Update, coroutines, animators,
        /// LateUpdate, due destroys.
        /// </summary>
        public static void Step(float deltaTime) {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var script in Scripts().Where(s => !s.started)) {
                script.started = true;
                Send(script, "Start", null);
            }
            Contacts();
            foreach (var script in Scripts().Where(s => s.started)) Send(script, "Update", null);
            foreach (var script in Scripts()) {
                foreach (var coroutine in script.coroutines.ToList()) if (coroutine.IsDue) coroutine.Resume();
                script.coroutines.RemoveAll(c => c.done);
            }
            foreach (var animator in Object.FindObjectsOfType<Animator>()) animator.Step();
            foreach (var script in Scripts().Where(s => s.started)) Send(script, "LateUpdate", null);
            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList()) {
                destroys.Remove(due);
                Remove(due.obj);
            }
            Input.previous = new Dictionary<string, float>(Input.values);
        }

        internal static List<GameObject> Scene() => objects.Where(o => !o.transform.root.gameObject.isPrefab).ToList();

        private static MonoBehaviour[] Scripts() => Object.FindObjectsOfType<MonoBehaviour>();

        /// <summary>
        /// A method name that no script on the object has is skipped silently, unlike Unity's
        /// GameObject.SendMessage, whose default RequireReceiver option logs an error.
        /// </summary>
        internal static void SendMessage(GameObject gameObject, string method, object argument) {
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, method, argument);
        }

        private static void Send(MonoBehaviour script, string method, object argument) {
            var info = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (info != null) info.Invoke(script, info.GetParameters().Length == 0 ? null : new[] { argument });
        }

        /// <summary>
        /// Colliders overlap by radius; a pair that starts to overlap with a trigger in it sends
        /// OnTriggerEnter to the scripts of both objects.
        /// </summary>
        private static void Contacts() {
            // A MeshCollider has no radius here, so it never takes part in a contact, unlike
            // Unity, where mesh colliders collide.
            var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.Radius >= 0).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Count; i++) {
                for (var j = i + 1; j < colliders.Count; j++) {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.Radius + b.Radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
                    SendMessage(a.gameObject, "OnTriggerEnter", b);
                    SendMessage(b.gameObject, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        private static void Remove(Object obj) {
            obj.destroyed = true;
            if (obj is Component component) component.gameObject.components.Remove(component);
            if (obj is not GameObject gameObject) return;
            foreach (var child in gameObject.transform.children.ToList()) Remove(child.gameObject);
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        internal static Dictionary<string, float> previous = new Dictionary<string, float>();

        /// <summary>
        /// Gives the set value at once, unlike Unity, whose GetAxis smooths keyboard and joystick
        /// axes over several frames, so GetAxisRaw below returns the same value.
        /// </summary>
        public static float GetAxis(string axisName) => values.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButtonDown(string buttonName) => GetAxis(buttonName) != 0 && previous.GetValueOrDefault(buttonName) == 0;
        public static bool GetMouseButton(int button) => GetAxis("Mouse" + button) != 0;
    }
}
