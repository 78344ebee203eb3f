/*
 * Runs a one-time ambush. The first collider to enter the trigger sphere starts the Event
 * coroutine, which swaps ambience for battle music, removes the chest in a smoke cloud and spawns
 * a ring of enemies. The coroutine then polls every frame until all spawned enemies are destroyed,
 * remembering where the last survivor stood. It drops the container explosion prefab there and
 * swaps the music back to ambience.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using UnityFramework.Audio;
using UnityFramework.EventSystems;
using UnityFramework.Extensions;
using UnityFramework.GameObj.Coroutines;
using UnityFramework.Misc;
using GameObject = UnityEngine.GameObject;

namespace UnityFramework.GameObj.Terrain {
    [RequireComponent(typeof(SphereCollider))]
    public class Mausoleum : MonoBehaviour {
        public GameObject enemyPrefab;
        public GameObject smokeCloudPrefab;
        public GameObject containerExplosionPrefab;
        public GameObject chest;

        public int numberOfEnemies;

        [EventRef]
        public string battleMusic;
        [EventRef]
        public string ambienceSFX;
        [EventRef]
        public string introSFX;
        [EventRef]
        public string smokeCloudSFX;

        private SphereCollider sphereCollider;
        /// <summary>
        /// Filled by SpawnEnemies and emptied by Event as enemies are destroyed; an empty list ends
        /// the battle.
        /// </summary>
        private List<GameObject> enemies = new List<GameObject>();
        /// <summary>
        /// Pose of the last enemy still alive when scanned, used to place the reward once every
        /// enemy is gone.
        /// </summary>
        private Vector3 lastEnemyPosition;
        private Quaternion lastEnemyRotation;
        private bool hasEventStarted;

        public void Start() {
            sphereCollider = GetComponent<SphereCollider>();
            sphereCollider.isTrigger = true;
        }

        public IEnumerator Event() {
            ExecuteEvents.ExecuteDown<IAudioListener>(transform.root.gameObject, null, (a, b) => a.FadeInMusic(battleMusic));
            ExecuteEvents.ExecuteDown<IAudioListener>(transform.root.gameObject, null, (a, b) => a.FadeOutAmbience());

            DestroyChest();
            SpawnEnemies();

            yield return null;
            
            ExecuteEvents.ExecuteDown<IAnimator>(gameObject, null, (a, b) => a.TriggerIntroAnimation());

            // Scans backwards so RemoveAt does not shift unvisited entries; destroyed Unity
            // objects compare equal to null, which is how dead enemies are detected.
            while(enemies.Count > 0) {
                for(int i = enemies.Count - 1; i >= 0; i--) {
                    if(enemies[i] != null) {
                        lastEnemyPosition = enemies[i].transform.position;
                        lastEnemyRotation = enemies[i].transform.rotation;
                    }
                    if(enemies[i] == null) enemies.RemoveAt(i);
                }
                yield return null;
            }

            GameObject containerDestruction = Instantiate(containerExplosionPrefab, lastEnemyPosition, lastEnemyRotation);
            containerDestruction.transform.parent = gameObject.transform;

            ExecuteEvents.ExecuteDown<IAudioListener>(transform.root.gameObject, null, (a, b) => a.FadeInAmbience(ambienceSFX));
            ExecuteEvents.ExecuteDown<IAudioListener>(transform.root.gameObject, null, (a, b) => a.FadeOutMusic());
        }

        public void DestroyChest() {
            RuntimeManager.PlayOneShot(smokeCloudSFX, transform.position);
            gameObject.InstantiateThenDestroy(smokeCloudPrefab, 3);
            Destroy(chest);
        }

        public void SpawnEnemies() {
            RuntimeManager.PlayOneShot(introSFX, transform.position);

            // Integer division, so numberOfEnemies must be above zero; with 4 enemies angleSplit
            // is 90 and they face 90, 180, 270 and 360 degrees, while with 7 it is 51 and the ring
            // ends at 357.
            int angleSplit = 360 / numberOfEnemies;
            int angle = angleSplit;
            for(int i = 0; i < numberOfEnemies; i++) {
                GameObject enemy = Instantiate(enemyPrefab, transform.position, Quaternion.Euler(0, angle, 0));
                enemy.AddComponent<DestroyAgentIfOutOfRange>();
                enemy.transform.SetParent(gameObject.transform);
                // Moves each enemy 6 units back from its facing direction, so the ring surrounds
                // the mausoleum with every enemy facing its centre.
                enemy.transform.position = enemy.transform.position - enemy.transform.forward * 6;
                RuntimeManager.PlayOneShot(smokeCloudSFX, enemy.transform.position);
                enemy.InstantiateThenDestroy(smokeCloudPrefab, 3);
                enemies.Add(enemy);
                angle += angleSplit;
            }
        }

        public void OnTriggerEnter(Collider other) {
            // The flag stops a second entry, by any collider, from starting another Event.
            if(!hasEventStarted) StartCoroutine(Event());
            hasEventStarted = true;
        }
    }
}
