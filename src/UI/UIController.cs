namespace UnityFramework.UI {
    using UnityEngine;

    /// <summary>
    /// Holds the current level and replaces it with a new one.
    /// </summary>
    public class UIController : MonoBehaviour, IUIController {
        public GameObject levelPrefab;
        public GameObject level;

        /// <summary>
        /// Destroys the current level and builds a new one at position, under this object.
        /// </summary>
        public void StartNewLevel(Vector3 position) {
            Destroy(level);
            level = Instantiate(levelPrefab, position, Quaternion.identity, transform);
        }
    }
}
