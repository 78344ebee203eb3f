/*
 * Covers player movement, lock-on targeting and the camera states it switches between, and the
 * choice between roll and jumps, all by setting input axes and stepping frames. The constructor
 * parents the player under the camera and points the camera at it. Hold sets the move, lock-on and
 * controller camera axes together, so any of them it is not given is released for those frames.
 */
using UnityEngine;
using UnityFramework.GameObj.Actors;
using UnityFramework.Input;
using UnityFramework.Rendering.CameraStates;
using Xunit;
using GameAnimator = UnityFramework.Misc.Animator;
using GameCamera = UnityFramework.Rendering.Camera;

namespace Tests {
    /// <summary>
    /// A camera with the player under it, as the scene joins them; input goes through the
    /// Controller.
    /// </summary>
    public class PlayerTests : SceneTest {
        private readonly GameCamera camera;
        private readonly GameObject player;
        private readonly Animator animator;

        public PlayerTests() {
            camera = new GameObject("Camera").AddComponent<GameCamera>();
            player = new GameObject("Player");
            player.transform.SetParent(camera.transform);
            player.AddComponent<GameAnimator>();
            player.AddComponent<Controller>();
            player.AddComponent<Move>();
            player.AddComponent<Target>();
            camera.target = player.transform;
            animator = player.GetComponent<Animator>();
        }

        private static GameObject Enemy(Vector3 position) {
            var enemy = new GameObject("Enemy");
            enemy.transform.position = position;
            enemy.AddComponent<Health>();
            return enemy;
        }

        private static void Hold(int frames, float x = 0, float z = 0, float lockOn = 0, float camera = 0) {
            Engine.SetInput(Axis.MoveHorizontal, x);
            Engine.SetInput(Axis.MoveVertical, z);
            Engine.SetInput(Axis.LockOn, lockOn);
            Engine.SetInput(Axis.CameraHorizontalController, camera);
            Frames(frames);
        }

        [Fact]
        public void MovesAlongTheStickTurningOnlyOutsideLockOn() {
            Hold(30, x: 1);
            // About 4 units in 30 frames of 1/30 s is roughly 4 units per second. The player turns
            // to face +x, a yaw of 90.
            Near(new Vector3(4, 0, 0), player.transform.position, 0.2f);
            Angle(90, player.transform.eulerAngles.y);
            Assert.Equal(1, animator.GetFloat("Speed"));

            Hold(5);
            Near(new Vector3(4, 0, 0), player.transform.position, 0.2f);
            // Speed eases down rather than dropping at once: it is under 0.6 after 5 idle frames
            // and 0 after 15.
            Assert.True(animator.GetFloat("Speed") < 0.6f);
            Hold(10);
            Assert.Equal(0, animator.GetFloat("Speed"));

            // Lock-on is engaged a frame ahead. The 15 frames of backward input then move the
            // player 2 units along -z without turning it from 90.
            Hold(1, lockOn: 1);
            Hold(15, z: -1, lockOn: 1);
            Near(new Vector3(4, 0, -2), player.transform.position, 0.2f);
            Angle(90, player.transform.eulerAngles.y);
        }

        [Fact]
        public void LockOnFollowsTheNearestTargetAndReleaseRestoresDefaults() {
            var near = Enemy(new Vector3(5, 0, 0));
            var far = Enemy(new Vector3(0, 0, 8));
            // The enemy at distance 5 is picked over the one at distance 8.
            Hold(1, lockOn: 1);
            Assert.Same(near.transform, camera.PlayerTarget);
            Assert.IsType<LockOnCameraState>(camera.State);
            Assert.True(animator.GetBool("IsStrafing"));

            // Frames the player and the target, looking from the player toward the target.
            Hold(90, lockOn: 1);
            Angle(90, camera.transform.eulerAngles.y, 5);
            // A yaw of 90 looks along +x toward the target, and a negative x puts the camera
            // behind the player.
            Assert.True(camera.transform.position.x < 0);

            Hold(1, lockOn: 1, camera: 1);
            Assert.IsType<LockOnFreeCameraState>(camera.State);

            Object.Destroy(near);
            Hold(2, lockOn: 1);
            Assert.Same(far.transform, camera.PlayerTarget);
            Object.Destroy(far);
            Hold(2, lockOn: 1);
            Assert.IsType<LockOnNoTargetCameraState>(camera.State);

            Hold(1);
            Assert.Null(camera.PlayerTarget);
            Assert.IsType<DefaultCameraState>(camera.State);
            Assert.False(animator.GetBool("IsStrafing"));
            Hold(3, x: -1);
            Angle(270, player.transform.eulerAngles.y);
        }

        [Fact]
        public void LockOnWithNothingInRangeSwingsBehindThePlayer() {
            // An enemy 11 units away is too far to be locked onto.
            Enemy(new Vector3(0, 0, 11));
            player.transform.eulerAngles = new Vector3(0, 90, 0);
            Hold(60, lockOn: 1);
            Assert.Null(camera.PlayerTarget);
            Assert.IsType<LockOnNoTargetCameraState>(camera.State);
            // With no target, the camera swings to the player's yaw of 90, behind it.
            Angle(90, camera.transform.eulerAngles.y, 5);

            var enemy = Enemy(new Vector3(0, 0, 3));
            // Holding lock-on picks up an enemy that comes into range without a new press; here
            // that takes two frames.
            Hold(1, lockOn: 1);
            Hold(1, lockOn: 1);
            Assert.Same(enemy.transform, camera.PlayerTarget);
            Assert.IsType<LockOnCameraState>(camera.State);

            Object.Destroy(enemy);
            // The earlier loss of every target left the no-target state. Losing this one while
            // controller camera input is held ends in DefaultCameraState instead.
            Hold(3, lockOn: 1, camera: 1);
            Assert.IsType<DefaultCameraState>(camera.State);
        }

        [Fact]
        public void AttackRollsAndJumpsByTheDominantLocalAxis() {
            // Press holds the stick for a frame, then adds RollJump for one more frame. It checks
            // that only the expected trigger among the five is set, and null expects none.
            void Press(string expected, float x, float z, float lockOn) {
                Hold(1, x, z, lockOn);
                Engine.SetInput(Axis.RollJump, 1);
                Hold(1, x, z, lockOn);
                Engine.SetInput(Axis.RollJump, 0);
                foreach (var trigger in new[] { "Roll", "JumpAttack", "Backflip", "JumpRight", "JumpLeft" }) {
                    Assert.Equal(trigger == expected, animator.GetBool(trigger));
                }
            }

            Engine.SetInput(Axis.Attack, 1);
            Hold(1);
            Assert.True(animator.GetBool("Attack"));
            // Without lock-on the press rolls. With lock-on it picks a jump from the larger of the
            // stick's forward and sideways parts, so (0.3, -1) gives Backflip.
            Press("Roll", 0, 1, 0);
            Press("JumpAttack", 0, 1, 1);
            Press("Backflip", 0.3f, -1, 1);
            Press("JumpRight", 1, 0, 1);
            Press("JumpLeft", -1, 0.5f, 1);
            // Equal axes fire no new jump, so the JumpLeft still set is the one from the press
            // above. The ten frames let it time out, and the next diagonal sets nothing.
            Press("JumpLeft", 1, 1, 1);
            Hold(10, lockOn: 1);
            Press(null, 1, 1, 1);
            player.transform.eulerAngles = new Vector3(0, 90, 0);
            // With the player facing +x, a stick pushed along +x counts as forward.
            Press("JumpAttack", 1, 0, 1);
        }

        [Fact]
        public void DefaultCameraFollowsAndOrbitsByControllerOrHeldMouse() {
            player.transform.position = new Vector3(0, 0, 4);
            Hold(60);
            // The camera settles 3 units up, facing +z from behind the player at z=4.
            Assert.Equal(3, camera.transform.position.y, 3);
            Angle(0, camera.transform.eulerAngles.y);
            Assert.True(camera.transform.position.z < 4);

            Hold(30, camera: 1);
            Angle(90, camera.transform.eulerAngles.y);
            Engine.SetInput(Axis.CameraHorizontalMouse, -1);
            Hold(30);
            Angle(90, camera.transform.eulerAngles.y);
            Engine.SetInput("Mouse1", 1);
            // With Mouse1 held, the mouse's -1 turns the camera back to 0 even though the
            // controller axis stays at +1; without Mouse1 it did not turn the camera.
            Hold(30, camera: 1);
            Angle(0, camera.transform.eulerAngles.y);
        }
    }
}
