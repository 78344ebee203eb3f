/*
 * A breakable container: every damage hit plays an impact sound and effect, and the first hit
 * opens it, flashing the mesh, triggering an animation and spawning each item prefab as a child of
 * the container.
 */
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using UnityFramework.EventSystems;
using UnityFramework.Extensions;
using UnityFramework.Damageables;
using UnityFramework.Misc;
using UnityFramework.Mesh;
using GameObject = UnityEngine.GameObject;

namespace UnityFramework.GameObj.Objects {
    public class Container : MonoBehaviour, IContainer {
        public GameObject impactEffect;
        public List<GameObject> itemPrefabs;
        
        [EventRef]
        public string impactSFX;
        [EventRef]
        public string openSFX;
        [EventRef]
        public string itemSFX;

        /// <summary>
        /// Set only at the end of Open; ApplyDamage checks it so later hits still play effects but
        /// spawn no more items.
        /// </summary>
        private bool isOpen = false;

        public void ApplyDamage() {
            RuntimeManager.PlayOneShot(impactSFX, transform.position);

            gameObject.InstantiateThenDestroy(impactEffect, 3);

            if(!isOpen) {
                Open();
            }
        }

        public void Open() {
            RuntimeManager.PlayOneShot(openSFX, transform.position);

            ExecuteEvents.ExecuteDown<IMeshEffects>(gameObject, null, (a, b) => a.ImpactFlash(3));  
            ExecuteEvents.ExecuteUp<IAnimator>(gameObject, null, (a, b) => a.TriggerImpactAnimation());

            RuntimeManager.PlayOneShot(itemSFX, transform.position);

            foreach(GameObject itemPrefab in itemPrefabs) {
                // Random.Range with ints excludes its upper bound, so each item gets a yaw from 0
                // to 359 degrees, 0.25 units above the container.
                GameObject item = Instantiate(itemPrefab, transform.position + Vector3.up * 0.25f, Quaternion.Euler(0, Random.Range(0, 360), 0));
                item.transform.SetParent(gameObject.transform);
            }

            isOpen = true;
        }
    }
}
