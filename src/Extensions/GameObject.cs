namespace UnityFramework.Extensions {
    using UnityEngine;

    /// <summary>
    /// Extension methods for UnityEngine.GameObject.
    /// </summary>
    public static class GameObject {
        /// <summary>
        /// Makes the prefab at the object's position and rotation, unparented, and destroys the
        /// copy after seconds.
        /// </summary>
        public static void InstantiateThenDestroy(this UnityEngine.GameObject gameObject, UnityEngine.GameObject prefab, float seconds) {
            Object.Destroy(Object.Instantiate(prefab, gameObject.transform.position, gameObject.transform.rotation), seconds);
        }

        public static T AddComponentIfNotExist<T>(this UnityEngine.GameObject gameObject) where T : Component {
            var component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }
    }
}
