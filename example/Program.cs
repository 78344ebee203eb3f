// The host's part: builds the scene as a Unity scene would hold it, then reads input lines
// "<frames> [Name=value ...]" until the end of input, steps that many frames of 1/30 s with those
// axes and buttons held (others 0), and prints one status line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FMODUnity;
using UnityEngine;
using UnityFramework.Audio;
using UnityFramework.Effects;
using UnityFramework.GameObj.Actors;
using UnityFramework.GameObj.Objects;
using UnityFramework.GameObj.Terrain;
using UnityFramework.Input;
using UnityFramework.Lights;
using UnityFramework.Misc;
using UnityFramework.UI;
using Animator = UnityEngine.Animator;
using GameAnimator = UnityFramework.Misc.Animator;
using GameCamera = UnityFramework.Rendering.Camera;

// Creates a named object under parent at position; with isPrefab it goes through Engine.Prefab,
// which keeps it and its children out of the scene until Instantiate copies it.
GameObject Make(string name, Transform parent, Vector3 position, bool isPrefab = false) {
    var gameObject = isPrefab ? Engine.Prefab(new GameObject(name)) : new GameObject(name);
    gameObject.transform.SetParent(parent);
    gameObject.transform.position = position;
    return gameObject;
}

// An unparented prefab holding one component of type T, used below as the smoke, dust and spark
// effect prefabs.
GameObject Effect<T>(string name) where T : Component {
    var effect = Make(name, null, Vector3.zero, true);
    effect.AddComponent<T>();
    return effect;
}

// Actors: the clips' animation events as (time, method, int argument).
var weaponEvents = new (float, string, int)[] { (0.1f, "EnableWeaponTrail", 0), (0.15f, "EnableWeaponCollider", 2), (0.3f, "DisableWeaponCollider", 0), (0.35f, "DisableWeaponTrail", 0) };
var game = Make("Game", null, Vector3.zero);
var ui = game.AddComponent<UIController>();
var camera = Make("Camera", game.transform, new Vector3(0, 3, -6)).AddComponent<GameCamera>();
camera.gameObject.AddComponent<AudioListener>();
// The player hangs under the camera so that ExecuteUp from the player, as Target.SetLockOn uses
// it, reaches the camera's ICamera handler after the player's own IController.
var player = Make("Player", camera.transform, Vector3.zero);
player.AddComponent<CharacterController>();
player.AddComponent<Animator>().clips = new() { ["Attack"] = weaponEvents, ["JumpAttack"] = weaponEvents };
player.AddComponent<GameAnimator>();
var controller = player.AddComponent<Controller>();
(controller.lockOnSFX, controller.releaseLockOnSFX) = ("lockOn", "releaseLockOn");
player.AddComponent<Move>();
player.AddComponent<Target>();
player.AddComponent<AnimationEvents>();
// Two spheres touch while their centres are closer than the sum of their radii, so this sphere
// reaches a container with the default radius 0.5 within 1.7 units.
player.AddComponent<Weapon>().GetComponent<SphereCollider>().radius = 1.2f;
player.AddComponent<WeaponTrail>();
camera.target = player.transform;
var sun = Make("Sun", game.transform, Vector3.zero);
sun.AddComponent<Light>();
sun.AddComponent<DirectionalLight>().SetGameLighting();

// Prefabs: effects, items, the enemy, the loot and the level.
var item = Make("Item", null, Vector3.zero, true);
var enemy = Make("Enemy", null, Vector3.zero, true);
enemy.AddComponent<SphereCollider>();
enemy.AddComponent<Animator>().clips["FinalImpact"] = new[] { (0.1f, "DeathEffectSFX", 0), (0.3f, "FallImpactEffect", 0), (0.6f, "DeathEffect", 0) };
enemy.AddComponent<GameAnimator>();
enemy.AddComponent<AnimationEvents>();
// With health 3 and the attack's damage argument of 2, the first hit leaves 1 and plays Impact;
// the second leaves -1 and plays FinalImpact, whose clip above ends in DeathEffect.
var health = enemy.AddComponent<Health>();
(health.smokeCloudPrefab, health.fallImpactPrefab, health.smokeCloudSFX) = (Effect<FadeLight>("Smoke"), Effect<FadeLight>("Dust"), "smokeCloud");
var loot = Make("Loot", null, Vector3.zero, true).AddComponent<ContainerExplosion>();
(loot.itemPrefabs, loot.itemSFX) = (new List<GameObject> { item, item, item }, "item");

var level = Make("Level", null, Vector3.zero, true);
var container = Make("Container", level.transform, new Vector3(3, 0, 3)).AddComponent<Container>();
container.gameObject.AddComponent<SphereCollider>();
container.gameObject.AddComponent<GameAnimator>();
var lid = Make("Lid", container.transform, new Vector3(3, 0.5f, 3));
lid.AddComponent<MeshFilter>().sharedMesh = new UnityEngine.Mesh { vertices = new Vector3[8] };
lid.AddComponent<UnityFramework.Mesh.MeshEffects>();
(container.impactEffect, container.itemPrefabs) = (Effect<GrowLight>("Spark"), new List<GameObject> { item, item });
(container.impactSFX, container.openSFX, container.itemSFX) = ("impact", "open", "item");
var mausoleum = Make("Mausoleum", level.transform, new Vector3(0, 0, 15)).AddComponent<Mausoleum>();
mausoleum.GetComponent<SphereCollider>().radius = 3;
mausoleum.chest = Make("Chest", mausoleum.transform, new Vector3(0, 0, 15));
(mausoleum.enemyPrefab, mausoleum.smokeCloudPrefab, mausoleum.containerExplosionPrefab) = (enemy, health.smokeCloudPrefab, loot.gameObject);
(mausoleum.numberOfEnemies, mausoleum.battleMusic, mausoleum.ambienceSFX, mausoleum.introSFX, mausoleum.smokeCloudSFX) = (3, "battleMusic", "ambience", "intro", "smokeCloud");
var portal = Make("Portal", level.transform, new Vector3(0, 0, 30));
portal.AddComponent<SphereCollider>();
portal.AddComponent<Portal>();
ui.levelPrefab = level;
// The live level is a copy under Game; the prefab stays for UIController.StartNewLevel, which
// destroys this copy and builds another.
ui.level = UnityEngine.Object.Instantiate(level, Vector3.zero, Quaternion.identity, game.transform);

var names = new[] { "MoveHorizontal", "MoveVertical", "LockOn", "Attack", "RollJump", "CameraHorizontalController", "CameraHorizontalMouse", "Mouse1" };
// Every public field of AnimatorTrigger, read as a string, so the status line can list which
// trigger flags are set.
var triggers = typeof(AnimatorTrigger).GetFields().Select(f => (string)f.GetValue(null)).ToArray();
var animator = player.GetComponent<Animator>();
GameObject lastLevel = null;
int levels = 0, played = 0;
string line;
while ((line = Console.ReadLine()) != null) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Every known input starts at 0 on each line, so a button that is not named is released.
    var input = names.ToDictionary(n => n, n => 0f);
    // A line is kept only if its first word is a positive frame count and every other word is
    // Name=value with a known name and an invariant-culture number: "30 MoveVertical=1" steps 30
    // frames forward, while "0", "5 Attack" or "5 Jump=1" is skipped.
    var good = words.Length > 0 && int.TryParse(words[0], out var frames) && frames > 0;
    foreach (var pair in words.Skip(1).Select(w => w.Split('='))) {
        if (pair.Length == 2 && input.ContainsKey(pair[0]) && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value)) input[pair[0]] = value;
        else good = false;
    }
    if (!good) {
        Console.WriteLine($"bad line, skipped: {line}");
        continue;
    }
    // All names are set, zeros included; since Input.GetButtonDown compares with the previous
    // frame, a button held on two lines in a row reads as pressed only on the first frame of the
    // first line.
    foreach (var pair in input) Engine.SetInput(pair.Key, pair.Value);
    // words[0] has already passed TryParse, so Parse gives the same count.
    for (var i = 0; i < int.Parse(words[0]); i++) Engine.Step(1 / 30f);

    // levels counts each change of the live level object, so the first line already reports 1.
    if (ui.level != lastLevel) (lastLevel, levels) = (ui.level, levels + 1);
    // Only the sounds recorded since the last status line; Skip takes the old count now, before
    // played moves on.
    var sounds = RuntimeManager.played.Skip(played);
    played = RuntimeManager.played.Count;
    int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
    Console.WriteLine(string.Join(" ",
        $"t={Time.time:0.00} player={player.transform.position} facing={player.transform.eulerAngles.y:0}",
        $"camera={camera.State.GetType().Name} {camera.transform.position}",
        $"target={(camera.PlayerTarget == null ? "none" : camera.PlayerTarget.position.ToString())}",
        $"triggers=[{string.Join(",", triggers.Where(animator.GetBool))}] strafing={animator.GetBool(AnimatorBool.IsStrafing)}",
        $"played=[{string.Join(",", sounds)}] playing=[{string.Join(",", RuntimeManager.playing)}]",
        $"items={Count("Item")} enemies={Count("Enemy")} lights={UnityEngine.Object.FindObjectsOfType<Light>().Length} levels={levels}"));
}
