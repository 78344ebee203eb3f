/*
 * Runs three world objects through the frame loop. A container reacts to damage by playing sounds,
 * animating, tinting its lid mesh, and spawning its item prefabs and an impact effect. A container
 * explosion spawns its items as soon as an instance starts. An agent destroys itself once it moves
 * out of range of where it stood. Items appear a quarter unit above their owner and become its
 * children.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityFramework.GameObj.Coroutines;
using UnityFramework.GameObj.Objects;
using UnityFramework.Mesh;
using Xunit;
using GameAnimator = UnityFramework.Misc.Animator;

namespace Tests {
    public class ObjectTests : SceneTest {
        [Fact]
        public void ContainerDropsItsItemsOnlyOnTheFirstHit() {
            var item = Engine.Prefab(new GameObject("Item"));
            var gameObject = new GameObject("Container");
            gameObject.transform.position = new Vector3(2, 0, 0);
            gameObject.AddComponent<GameAnimator>();
            var lid = new GameObject("Lid");
            lid.transform.SetParent(gameObject.transform);
            // A one-vertex mesh is enough for colors[0] to show the lid's tint after the hit.
            lid.AddComponent<MeshFilter>().sharedMesh = new UnityEngine.Mesh { vertices = new Vector3[1] };
            lid.AddComponent<MeshEffects>();
            var container = gameObject.AddComponent<Container>();
            container.impactEffect = Engine.Prefab(new GameObject("Impact"));
            // The same prefab listed twice yields two items, yet the item sound plays only once
            // per drop.
            container.itemPrefabs = new List<GameObject> { item, item };
            (container.impactSFX, container.openSFX, container.itemSFX) = ("impact", "open", "item");
            Frames(1);

            container.ApplyDamage();
            Assert.Equal(new[] { "impact", "open", "item" }, RuntimeManager.played);
            Assert.True(gameObject.GetComponent<Animator>().GetBool("Impact"));
            Assert.Equal(Color.white, lid.GetComponent<MeshFilter>().mesh.colors[0]);
            Assert.Equal(2, Named("Item").Length);
            Near(new Vector3(2, 0.25f, 0), Named("Item")[0].transform.position);
            Assert.Same(gameObject.transform, Named("Item")[1].transform.parent);

            // A second hit replays only the impact sound and spawns another impact effect. It does
            // not repeat the items or the open sound.
            container.ApplyDamage();
            Assert.Equal(new[] { "impact", "open", "item", "impact" }, RuntimeManager.played);
            Assert.Equal(2, Named("Item").Length);
            Assert.Equal(2, Named("Impact").Length);
            // 91 frames at 1/30 s is just over three seconds, and by then both impact effects are
            // gone.
            Frames(91);
            Assert.Empty(Named("Impact"));
        }

        [Fact]
        public void ContainerExplosionDropsItsItemsWhenMade() {
            var prefab = Engine.Prefab(new GameObject("Loot"));
            var explosion = prefab.AddComponent<ContainerExplosion>();
            explosion.itemPrefabs = new List<GameObject> { Engine.Prefab(new GameObject("Item")) };
            explosion.itemSFX = "item";
            // The prefab itself drops nothing; only an instance placed in the scene does, on its
            // first frame.
            Frames(1);
            Assert.Empty(Named("Item"));

            var loot = Object.Instantiate(prefab, new Vector3(0, 0, 5), Quaternion.identity);
            Frames(1);
            Assert.Equal(new[] { "item" }, RuntimeManager.played);
            Assert.Same(loot.transform, Named("Item")[0].transform.parent);
            Near(new Vector3(0, 0.25f, 5), Named("Item")[0].transform.position);
        }

        [Fact]
        public void AgentIsDestroyedOnlyOutOfRange() {
            var agent = new GameObject("Enemy");
            agent.transform.position = new Vector3(5, 0, 0);
            agent.AddComponent<DestroyAgentIfOutOfRange>().range = 3;
            Frames(1);

            // Range is measured from (5,0,0), where the agent stood on its first frame. A distance
            // of exactly 3 keeps it, and 3.1 removes it.
            agent.transform.position = new Vector3(8, 0, 0);
            Frames(2);
            // Unity's overloaded == reports a destroyed object as null.
            Assert.False(agent == null);
            agent.transform.position = new Vector3(8.1f, 0, 0);
            Frames(1);
            Assert.True(agent == null);
        }
    }
}
