/*
 * Reads player input each frame and turns it into messages to the character's movement, animator,
 * targeting and camera handlers. It covers analog movement with speed easing, camera turning,
 * lock-on toggling with matching move and camera states, attacks, and a roll or jump chosen by
 * context. All of it is skipped while EnableGameInput has turned input off, and SetTarget supplies
 * the target that decides which lock-on camera state is used.
 */
using UnityEngine;
using FMODUnity;
using UnityFramework.Misc;
using UnityFramework.GameObj.Actors;
using UnityFramework.GameObj.Actors.MoveStates;
using UnityFramework.EventSystems;
using Animator = UnityEngine.Animator;

namespace UnityFramework.Input {
    [RequireComponent(typeof(Animator))]
    public class Controller : MonoBehaviour, IController {
        /// <summary>
        /// Speed lost per second once movement input stops; from full speed 1 it reaches 0 after a
        /// third of a second.
        /// </summary>
        private float fallOffSpeed = 3f;
        private float currentSpeed; 
        /// <summary>
        /// Both flags are passed by reference to the Axis helpers so their state persists across
        /// frames; isLockOnDown is also read by the roll branch to pick lock-on jumps instead of a
        /// roll.
        /// </summary>
        private bool isLockOnUp = true;
        private bool isLockOnDown = false;
        private bool isEnabled = true;
        private Animator animator;
        private GameObject target;

        [EventRef]
        public string lockOnSFX;
        [EventRef]
        public string releaseLockOnSFX;

        public void Start() {
            animator = GetComponent<Animator>();
        }

        public void Update() {
            if(isEnabled) {
                float x = UnityEngine.Input.GetAxis(Axis.MoveHorizontal);
                float z = UnityEngine.Input.GetAxis(Axis.MoveVertical);

                if(x != 0 || z != 0) {
                    // Stick magnitude is capped at 1, so a diagonal of (1, 1), magnitude about
                    // 1.41, moves at full speed 1 and no faster.
                    currentSpeed = Mathf.Clamp01(new Vector2(x, z).magnitude);

                    ExecuteEvents.Execute<IAnimator>(gameObject, null, (a, b) => a.SetAnimatorSpeed(currentSpeed));

                    ExecuteEvents.Execute<IMove>(gameObject, null, (a, b) => a.Locomotion(x, z, currentSpeed));
                } else {
                    // With no input the speed eases down instead of dropping at once: at 60 frames
                    // per second it falls by 0.05 per frame, and the clamp holds it at 0.
                    currentSpeed = Mathf.Clamp01(currentSpeed - fallOffSpeed * Time.deltaTime);

                    ExecuteEvents.Execute<IAnimator>(gameObject, null, (a, b) => a.SetAnimatorSpeed(currentSpeed));

                    ExecuteEvents.Execute<IMove>(gameObject, null, (a, b) => a.Locomotion(0, 0, currentSpeed));
                }
                
                float angle = UnityEngine.Input.GetAxis(Axis.CameraHorizontalController);
                // While the right mouse button is held, the mouse axis replaces the controller
                // axis for turning the camera.
                if(UnityEngine.Input.GetMouseButton(1)) angle = UnityEngine.Input.GetAxis(Axis.CameraHorizontalMouse);
                
                if(Axis.GetAxisDown(Axis.LockOn, ref isLockOnDown)) {
                    RuntimeManager.PlayOneShot(lockOnSFX);

                    ExecuteEvents.ExecuteDown<ITarget>(gameObject, null, (a, b) => a.SetLockOn(true));
                    ExecuteEvents.Execute<IMove>(gameObject, null, (a, b) => a.SwitchState(new LockOnStrafeMoveState()));
                    ExecuteEvents.Execute<IAnimator>(gameObject, null, (a, b) => a.SetStrafing(true));
                    // Without a target the camera uses the no-target lock-on state, so locking on
                    // still changes the view.
                    if(target != null) ExecuteEvents.ExecuteUp<Rendering.ICamera>(gameObject, null, (a, b) => a.SwitchState(new Rendering.CameraStates.LockOnCameraState(true)));
                    else ExecuteEvents.ExecuteUp<Rendering.ICamera>(gameObject, null, (a, b) => a.SwitchState(new Rendering.CameraStates.LockOnNoTargetCameraState(true)));
                } else if(Axis.GetAxisUp(Axis.LockOn, ref isLockOnUp)) {
                    RuntimeManager.PlayOneShot(releaseLockOnSFX);

                    ExecuteEvents.ExecuteDown<ITarget>(gameObject, null, (a, b) => a.SetLockOn(false));
                    ExecuteEvents.Execute<IMove>(gameObject, null, (a, b) => a.SwitchState(new DefaultMoveState()));
                    ExecuteEvents.Execute<IAnimator>(gameObject, null, (a, b) => a.SetStrafing(false));
                    ExecuteEvents.ExecuteUp<Rendering.ICamera>(gameObject, null, (a, b) => a.SwitchState(new Rendering.CameraStates.DefaultCameraState()));
                }

                // The camera receives an angle every frame, zero included, so turning stops as
                // soon as input ends.
                if(angle != 0) {
                    ExecuteEvents.ExecuteUp<Rendering.ICamera>(gameObject, null, (a, b) => a.SetHorizontalAngle(angle));
                } else {
                    ExecuteEvents.ExecuteUp<Rendering.ICamera>(gameObject, null, (a, b) => a.SetHorizontalAngle(0));
                }

                if(UnityEngine.Input.GetButtonDown(Axis.Attack)) ExecuteEvents.ExecuteDown<IAnimator>(gameObject, null, (a, b) => a.TriggerAttackAnimation());

                // Roll or Jump
                if(UnityEngine.Input.GetButtonDown(Axis.RollJump)) {
                    ExecuteEvents.ExecuteDown<IMove>(gameObject, null, (a, b) => a.SetMoveDirection(x, z));
                    ExecuteEvents.ExecuteDown<IMove>(gameObject, null, (a, b) => a.SetLocalMoveDirection());
                    // Direction comes from the animator's local floats: the axis with the larger
                    // magnitude wins, and its sign picks jump attack or backflip on Z, right or
                    // left jump on X; equal magnitudes, such as both zero, trigger nothing.
                    if(isLockOnDown) {
                        if(Mathf.Abs(animator.GetFloat(AnimatorFloat.localZ)) > Mathf.Abs(animator.GetFloat(AnimatorFloat.localX))) {
                            if(animator.GetFloat(AnimatorFloat.localZ) > 0) ExecuteEvents.ExecuteDown<IAnimator>(gameObject, null, (a, b) => a.TriggerJumpAttackAnimation());
                            else if(animator.GetFloat(AnimatorFloat.localZ) < 0) ExecuteEvents.ExecuteDown<IAnimator>(gameObject, null, (a, b) => a.TriggerBackflipAnimation());
                        } else if(Mathf.Abs(animator.GetFloat(AnimatorFloat.localX)) > Mathf.Abs(animator.GetFloat(AnimatorFloat.localZ))) {
                            if(animator.GetFloat(AnimatorFloat.localX) > 0) ExecuteEvents.ExecuteDown<IAnimator>(gameObject, null, (a, b) => a.TriggerJumpRightAnimation());
                            else if(animator.GetFloat(AnimatorFloat.localX) < 0) ExecuteEvents.ExecuteDown<IAnimator>(gameObject, null, (a, b) => a.TriggerJumpLeftAnimation());
                        }
                    } else {
                        // Without lock-on the same button always rolls.
                        ExecuteEvents.ExecuteDown<IAnimator>(gameObject, null, (a, b) => a.TriggerRollAnimation());
                    }
                }
            }
        }

        public void SetTarget(GameObject target) {
            this.target = target;
        }

        /// <summary>
        /// Disabling leaves currentSpeed as it is, since the easing only runs inside Update's
        /// enabled branch.
        /// </summary>
        public void EnableGameInput(bool isEnabled) {
            this.isEnabled = isEnabled;
        }
    }
}
