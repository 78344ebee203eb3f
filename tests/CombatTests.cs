/*
 * Builds small scenes by hand, steps the engine a set number of frames and checks combat: a timed
 * attack clip that damages an enemy and breaks a container, a mausoleum encounter that runs once
 * and leaves loot, and a portal that only a character controller can use. Sounds are read back
 * from the lists RuntimeManager fills.
 */
using System.Collections.Generic;
using System.Linq;
using FMODUnity;
using UnityEngine;
using UnityFramework.Audio;
using UnityFramework.Effects;
using UnityFramework.GameObj.Actors;
using UnityFramework.GameObj.Objects;
using UnityFramework.GameObj.Terrain;
using UnityFramework.Misc;
using UnityFramework.UI;
using Xunit;
using GameAnimator = UnityFramework.Misc.Animator;
using Animator = UnityEngine.Animator;

namespace Tests {
    public class CombatTests : SceneTest {
        /// <summary>
        /// Files the clip's events, each a time, a name and an int, under the clip name on the
        /// actor's UnityEngine Animator.
        /// </summary>
        private static GameObject Actor(string name, Vector3 position, string clip, params (float, string, int)[] events) {
            var actor = new GameObject(name);
            actor.transform.position = position;
            actor.AddComponent<GameAnimator>();
            actor.AddComponent<AnimationEvents>();
            actor.AddComponent<SphereCollider>();
            actor.GetComponent<Animator>().clips[clip] = events;
            return actor;
        }

        [Fact]
        public void AttackClipHitsContainerAndEnemyUntilItDiesInSmoke() {
            // Trail on from 0 to 0.3 and weapon collider on from 0.1 to 0.2; only
            // EnableWeaponCollider carries a non-zero int, 2.
            var player = Actor("Player", Vector3.zero, "Attack", (0, "EnableWeaponTrail", 0), (0.1f, "EnableWeaponCollider", 2), (0.2f, "DisableWeaponCollider", 0), (0.3f, "DisableWeaponTrail", 0));
            player.AddComponent<Weapon>().GetComponent<SphereCollider>().radius = 1;
            var trail = player.AddComponent<WeaponTrail>().GetComponent<TrailRenderer>();
            var enemy = Actor("Enemy", new Vector3(1, 0, 0), "FinalImpact", (0.1f, "DeathEffectSFX", 0), (0.2f, "FallImpactEffect", 0), (0.5f, "DeathEffect", 0));
            var health = enemy.AddComponent<Health>();
            (health.smokeCloudPrefab, health.fallImpactPrefab, health.smokeCloudSFX) = (Engine.Prefab(new GameObject("Smoke")), Engine.Prefab(new GameObject("Dust")), "smoke");
            var container = new GameObject("Container").AddComponent<Container>();
            // Enemy and container each sit 1 unit from the player, at the weapon's radius of 1.
            container.transform.position = new Vector3(-1, 0, 0);
            container.gameObject.AddComponent<SphereCollider>();
            (container.impactEffect, container.itemPrefabs) = (Engine.Prefab(new GameObject("Spark")), new List<GameObject> { Engine.Prefab(new GameObject("Item")) });
            Frames(1);
            Assert.False(trail.emitting);

            player.GetComponent<GameAnimator>().TriggerAttackAnimation();
            Frames(2);
            Assert.True(trail.emitting);
            Frames(10);
            Assert.False(trail.emitting);
            // One hit leaves the enemy at 1 health with its Impact flag set, and the container
            // drops one Item.
            Assert.Equal(1, health.health);
            Assert.True(enemy.GetComponent<Animator>().GetBool("Impact"));
            Assert.Single(Named("Item"));

            player.GetComponent<GameAnimator>().TriggerAttackAnimation();
            Frames(12);
            // The second hit lowers health by 2 again, to -1, plays the smoke sound and leaves one
            // Dust, while the container drops no further Item.
            Assert.Equal(-1, health.health);
            Assert.Contains("smoke", RuntimeManager.played);
            Assert.Single(Named("Dust"));
            Assert.Single(Named("Item"));
            // The dying enemy outlives the hit and compares equal to null only twelve frames
            // later, leaving one Smoke.
            Assert.False(enemy == null);
            Frames(12);
            Assert.True(enemy == null);
            Assert.Single(Named("Smoke"));
        }

        [Fact]
        public void MausoleumEncounterRunsOnceAndDropsTheLoot() {
            var game = new GameObject("Game");
            // Ambience is playing first, so the end can check that battle music gives way to it.
            game.AddComponent<AudioListener>().FadeInAmbience("ambience");
            var mausoleum = new GameObject("Mausoleum").AddComponent<Mausoleum>();
            mausoleum.transform.SetParent(game.transform);
            // The trigger sphere has radius 3 around (10, 0, 0), so the visitor at (8, 0, 0), 2
            // away, is inside.
            mausoleum.transform.position = new Vector3(10, 0, 0);
            mausoleum.GetComponent<SphereCollider>().radius = 3;
            mausoleum.chest = new GameObject("Chest");
            mausoleum.chest.transform.SetParent(mausoleum.transform);
            mausoleum.enemyPrefab = Engine.Prefab(new GameObject("Enemy"));
            mausoleum.enemyPrefab.AddComponent<GameAnimator>();
            mausoleum.smokeCloudPrefab = Engine.Prefab(new GameObject("Smoke"));
            mausoleum.containerExplosionPrefab = Engine.Prefab(new GameObject("Loot"));
            mausoleum.containerExplosionPrefab.AddComponent<ContainerExplosion>().itemPrefabs = new List<GameObject> { Engine.Prefab(new GameObject("Item")) };
            (mausoleum.numberOfEnemies, mausoleum.battleMusic, mausoleum.ambienceSFX) = (3, "battle", "ambience");
            var visitor = new GameObject("Visitor").AddComponent<CharacterController>();
            Frames(1);

            visitor.transform.position = new Vector3(8, 0, 0);
            Frames(1);
            Assert.Equal(new[] { "battle" }, RuntimeManager.playing);
            // Entry starts the encounter in that frame: battle music replaces ambience, the chest
            // is gone and four Smoke appear, one more than the enemies.
            Assert.True(mausoleum.chest == null);
            var enemies = Named("Enemy");
            Assert.Equal(4, Named("Smoke").Length);
            // Enemies stand 6 from the centre, 120 degrees apart: (-5.196, 3) has length sqrt(27 +
            // 9) = 6, as do (5.196, 3) and (0, -6).
            Near(new Vector3(10 - 5.196f, 0, 3), enemies[0].transform.position);
            Near(new Vector3(10 + 5.196f, 0, 3), enemies[1].transform.position);
            Near(new Vector3(10, 0, -6), enemies[2].transform.position);
            // Each faces the centre: from (5.196, 3) the way in is (-5.196, -3), at heading
            // atan2(-5.196, -3) = -120, that is 240.
            Angle(240, enemies[1].transform.eulerAngles.y);
            Assert.False(enemies[0].GetComponent<Animator>().GetBool("Intro"));
            Frames(1);
            Assert.True(enemies.All(e => e.GetComponent<Animator>().GetBool("Intro")));

            visitor.transform.position = Vector3.zero;
            Frames(1);
            visitor.transform.position = new Vector3(8, 0, 0);
            Frames(1);
            Assert.Equal(3, Named("Enemy").Length);

            Object.Destroy(enemies[0]);
            Object.Destroy(enemies[1]);
            Frames(2);
            enemies[2].transform.position = new Vector3(12, 0, -5);
            Frames(1);
            Object.Destroy(enemies[2]);
            Frames(3);
            // With all enemies gone, ambience is back and one Loot sits where the last enemy was
            // moved, parented to the mausoleum; its Item follows a frame later.
            Assert.Equal(new[] { "ambience" }, RuntimeManager.playing);
            var loot = Named("Loot").Single();
            Near(new Vector3(12, 0, -5), loot.transform.position);
            Assert.Same(mausoleum.transform, loot.transform.parent);
            Frames(1);
            Assert.Single(Named("Item"));
        }

        [Fact]
        public void PortalBuildsTheNextLevelOnlyForACharacterController() {
            var ui = new GameObject("Game").AddComponent<UIController>();
            ui.levelPrefab = Engine.Prefab(new GameObject("Level"));
            var portal = new GameObject("Portal").AddComponent<Portal>();
            portal.gameObject.AddComponent<SphereCollider>();
            portal.transform.SetParent(ui.levelPrefab.transform);
            portal.transform.position = new Vector3(0, 0, 10);
            ui.level = Object.Instantiate(ui.levelPrefab, Vector3.zero, Quaternion.identity, ui.transform);
            var ball = new GameObject("Ball").AddComponent<SphereCollider>();
            var player = new GameObject("Player").AddComponent<CharacterController>();
            Frames(1);

            var first = ui.level;
            ball.transform.position = new Vector3(0, 0, 10);
            Frames(1);
            Assert.Same(first, ui.level);
            player.transform.position = new Vector3(0, 0, 10);
            Frames(1);
            // Only one object is named Level, the new ui.level, placed at the old portal so its
            // own portal lies at z = 20, under the same parent.
            var level = Named("Level").Single();
            Assert.Same(ui.level, level);
            Near(new Vector3(0, 0, 10), level.transform.position);
            Near(new Vector3(0, 0, 20), Named("Portal").Single().transform.position);
            Assert.Same(ui.transform, level.transform.parent);
        }
    }
}
