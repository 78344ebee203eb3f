/*
 * Releases loot as soon as it exists: Start plays the item sound once and spawns each item prefab
 * 0.25 units up with a random yaw, parented to itself.
 */
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;

namespace UnityFramework.GameObj.Objects {
	public class ContainerExplosion : MonoBehaviour {
		public List<GameObject> itemPrefabs;

        [EventRef]
        public string itemSFX;

		public void Start() {
            RuntimeManager.PlayOneShot(itemSFX, transform.position);

            foreach(GameObject itemPrefab in itemPrefabs) {
                GameObject item = Instantiate(itemPrefab, transform.position + Vector3.up * 0.25f, Quaternion.Euler(0, Random.Range(0, 360), 0));
                item.transform.SetParent(gameObject.transform);
            }
		}
	}
}
