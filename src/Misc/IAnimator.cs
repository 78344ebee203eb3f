/*
 * Animator commands sent through ExecuteEvents: a playback speed, the local move direction, the
 * strafing flag, and one Trigger method per animation to start. Health, for one, sends
 * TriggerImpactAnimation or TriggerFinalImpactAnimation depending on the health left.
 */
namespace UnityFramework.Misc {
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Animator events sent through ExecuteEvents.
    /// </summary>
    public interface IAnimator : IEventSystemHandler {
        void SetAnimatorSpeed(float speed);
        void SetLocalMoveDirection(Vector3 localMoveDirection);
        void SetStrafing(bool isStrafing);
        void TriggerIntroAnimation();
        void TriggerAttackAnimation();
        void TriggerRollAnimation();
        void TriggerBackflipAnimation();
        void TriggerJumpRightAnimation();
        void TriggerJumpLeftAnimation();
        void TriggerJumpAttackAnimation();
        void TriggerImpactAnimation();
        void TriggerFinalImpactAnimation();
    }
}
