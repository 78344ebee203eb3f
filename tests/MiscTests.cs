/*
 * Checks two rules: the axis edge helpers report a press or a release once per change, keeping
 * their state in a flag the caller owns, and the animator wrapper's triggers clear themselves
 * after a short time and clear the other triggers of their group.
 */
using UnityEngine;
using UnityFramework.Input;
using Xunit;
using GameAnimator = UnityFramework.Misc.Animator;

namespace Tests {
    public class MiscTests : SceneTest {
        [Fact]
        public void AxisEdgesFireOncePerChange() {
            // Each flag records the last edge that was reported. up starts false, so the first
            // GetAxisUp call with the axis at rest reports a release.
            bool down = false, up = false;
            Assert.True(Axis.GetAxisUp(Axis.LockOn, ref up));
            Assert.False(Axis.GetAxisUp(Axis.LockOn, ref up));
            Assert.False(Axis.GetAxisDown(Axis.LockOn, ref down));

            Engine.SetInput(Axis.LockOn, 1);
            Assert.True(Axis.GetAxisDown(Axis.LockOn, ref down));
            Assert.False(Axis.GetAxisDown(Axis.LockOn, ref down));
            Assert.False(Axis.GetAxisUp(Axis.LockOn, ref up));

            Engine.SetInput(Axis.LockOn, 0);
            Assert.True(Axis.GetAxisUp(Axis.LockOn, ref up));
            Assert.False(Axis.GetAxisDown(Axis.LockOn, ref down));
            // A negative value also counts as pressed, so going from 0 to -1 is a down edge.
            Engine.SetInput(Axis.LockOn, -1);
            Assert.True(Axis.GetAxisDown(Axis.LockOn, ref down));
        }

        [Fact]
        public void AnimatorTriggersResetAfterTimeoutAndClearTheirGroups() {
            var gameObject = new GameObject("Actor");
            var wrapper = gameObject.AddComponent<GameAnimator>();
            var animator = gameObject.GetComponent<Animator>();
            Frames(1);

            wrapper.TriggerAttackAnimation();
            wrapper.TriggerRollAnimation();
            Assert.True(animator.GetBool("Attack"));
            // Two frames of 0.1 s leave Roll set at 0.2 s, and two more clear both triggers by 0.4
            // s, so the timeout falls between the two.
            Frames(2, 0.1f);
            Assert.True(animator.GetBool("Roll"));
            Frames(2, 0.1f);
            Assert.False(animator.GetBool("Attack"));
            Assert.False(animator.GetBool("Roll"));

            wrapper.TriggerAttackAnimation();
            // JumpAttack shares a group with Attack, and JumpLeft shares one with JumpAttack, so
            // each new trigger clears the one before it.
            wrapper.TriggerJumpAttackAnimation();
            Assert.False(animator.GetBool("Attack"));
            wrapper.TriggerJumpLeftAnimation();
            Assert.False(animator.GetBool("JumpAttack"));
            Assert.True(animator.GetBool("JumpLeft"));

            // A stopped reset no longer clears a trigger set again later.
            wrapper.TriggerImpactAnimation();
            Frames(2, 0.1f);
            wrapper.TriggerImpactAnimation();
            Frames(2, 0.1f);
            Assert.True(animator.GetBool("Impact"));
        }
    }
}
