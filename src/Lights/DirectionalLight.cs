/*
 * Switches the light between two fixed orientations, one for gameplay and one for menus, by
 * overwriting only the x and y Euler angles of its transform while keeping z.
 */
namespace UnityFramework.Lights {
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class DirectionalLight : MonoBehaviour, IDirectionalLight {
        public void SetGameLighting() {
            var eulerAngles = transform.eulerAngles;
            eulerAngles.x = 58;
            eulerAngles.y = -29;
            transform.eulerAngles = eulerAngles;
        }

        public void SetMenuLighting() {
            var eulerAngles = transform.eulerAngles;
            eulerAngles.x = 65f;
            eulerAngles.y = -40;
            transform.eulerAngles = eulerAngles;
        }
    }
}
