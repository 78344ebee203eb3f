/*
 * Wraps Unity's Animator. Float and bool parameters are set directly. Triggers are fired through a
 * coroutine that sets the trigger and resets it 0.3 seconds later. Each trigger's coroutine handle
 * is kept in a field, so a new request can stop the pending coroutine and clear its trigger first.
 * Attack-type and jump-type requests cancel their whole group, and the two jump attacks belong to
 * both groups. Start caches the Animator and must run before any call.
 */
namespace UnityFramework.Misc {
    using System.Collections;
    using UnityEngine;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(UnityEngine.Animator))]
    public class Animator : MonoBehaviour, IAnimator {
        private UnityEngine.Animator animator;

        /// <summary>
        /// Handles of the reset coroutines, one per trigger. Each is null until its trigger is
        /// first fired and keeps its handle after the coroutine ends.
        /// </summary>
        private Coroutine attack;
        private Coroutine warningAttack;
        private Coroutine roll;
        private Coroutine jumpAttack;
        private Coroutine warningJumpAttack;
        private Coroutine jumpLeft;
        private Coroutine jumpRight;
        private Coroutine backflip;

        private Coroutine impact;
        private Coroutine finalImpact;

        public void Start() {
            animator = GetComponent<UnityEngine.Animator>();
        }

        /// <summary>
        /// Without the reset, a trigger the controller has not consumed would stay set and could
        /// fire on a later transition. The 0.3 s wait bounds that window.
        /// </summary>
        private IEnumerator SetTriggerAndResetAfterTimeout(string trigger) {
            animator.SetTrigger(trigger);
            yield return new WaitForSeconds(0.3f);
            animator.ResetTrigger(trigger);
        }

        public void SetAnimatorSpeed(float speed) {
            animator.SetFloat(AnimatorFloat.Speed, speed);
        }

        public void SetLocalMoveDirection(Vector3 localMoveDirection) {
            animator.SetFloat(AnimatorFloat.localX, localMoveDirection.x);
            animator.SetFloat(AnimatorFloat.localZ, localMoveDirection.z);
        }

        public void SetStrafing(bool isStrafing) {
            animator.SetBool(AnimatorBool.IsStrafing, isStrafing);
        }

        /// <summary>
        /// Intro is set without a reset coroutine, so it stays set until the controller consumes
        /// it, and no other method clears it.
        /// </summary>
        public void TriggerIntroAnimation() {
            animator.SetTrigger(AnimatorTrigger.Intro);
        }

        /// <summary>
        /// Cancels every attack-type trigger, not only Attack, so a new attack cannot sit alongside
        /// a pending warning or jump attack.
        /// </summary>
        public void TriggerAttackAnimation() {
            StopAttackCoroutinesAndResetTriggers();
            attack = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.Attack));
        }

        public void TriggerWarningAttackAnimation() {
            StopAttackCoroutinesAndResetTriggers();
            warningAttack = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.WarningAttack));
        }

        /// <summary>
        /// Jump-type requests cancel all six jump, roll and backflip triggers, including both jump
        /// attacks, but leave Attack and WarningAttack pending.
        /// </summary>
        public void TriggerRollAnimation() {
            StopJumpCoroutinesAndResetTriggers();
            roll = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.Roll));
        }

        public void TriggerBackflipAnimation() {
            StopJumpCoroutinesAndResetTriggers();
            backflip = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.Backflip));
        }

        public void TriggerJumpRightAnimation() {
            StopJumpCoroutinesAndResetTriggers();
            jumpRight = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.JumpRight));
        }

        public void TriggerJumpLeftAnimation() {
            StopJumpCoroutinesAndResetTriggers();
            jumpLeft = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.JumpLeft));
        }

        /// <summary>
        /// Calls both groups, so the jump attack triggers are stopped and reset twice, which only
        /// repeats the same reset.
        /// </summary>
        public void TriggerJumpAttackAnimation() {
            StopJumpCoroutinesAndResetTriggers();
            StopAttackCoroutinesAndResetTriggers();
            jumpAttack = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.JumpAttack));
        }

        public void TriggerWarningJumpAttackAnimation() {
            StopJumpCoroutinesAndResetTriggers();
            StopAttackCoroutinesAndResetTriggers();
            warningJumpAttack = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.WarningJumpAttack));
        }

        /// <summary>
        /// Impact and FinalImpact cancel only their own previous coroutine, so they can overlap
        /// each other and any attack or jump trigger.
        /// </summary>
        public void TriggerImpactAnimation() {
            StopCoroutineAndResetTrigger(impact, AnimatorTrigger.Impact);
            impact = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.Impact));
        }

        public void TriggerFinalImpactAnimation() {
            StopCoroutineAndResetTrigger(finalImpact, AnimatorTrigger.FinalImpact);
            finalImpact = StartCoroutine(SetTriggerAndResetAfterTimeout(AnimatorTrigger.FinalImpact));
        }

        /// <summary>
        /// The coroutine is passed by value, so the field keeps its handle. ResetTrigger runs even
        /// when coroutine is null.
        /// </summary>
        private void StopCoroutineAndResetTrigger(Coroutine coroutine, string trigger) {
            if (coroutine != null) StopCoroutine(coroutine);
            animator.ResetTrigger(trigger);
        }

        /// <summary>
        /// Public, so other code can clear pending attack triggers without firing a new one.
        /// </summary>
        public void StopAttackCoroutinesAndResetTriggers() {

            StopCoroutineAndResetTrigger(attack, AnimatorTrigger.Attack);
            StopCoroutineAndResetTrigger(warningAttack, AnimatorTrigger.WarningAttack);
            StopCoroutineAndResetTrigger(jumpAttack, AnimatorTrigger.JumpAttack);
            StopCoroutineAndResetTrigger(warningJumpAttack, AnimatorTrigger.WarningJumpAttack);
        }

        public void StopJumpCoroutinesAndResetTriggers() {
            StopCoroutineAndResetTrigger(jumpAttack, AnimatorTrigger.JumpAttack);
            StopCoroutineAndResetTrigger(warningJumpAttack, AnimatorTrigger.WarningJumpAttack);
            StopCoroutineAndResetTrigger(jumpLeft, AnimatorTrigger.JumpLeft);
            StopCoroutineAndResetTrigger(jumpRight, AnimatorTrigger.JumpRight);
            StopCoroutineAndResetTrigger(backflip, AnimatorTrigger.Backflip);
            StopCoroutineAndResetTrigger(roll, AnimatorTrigger.Roll);
        }
    }
}
