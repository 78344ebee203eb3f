/*
 * Holds the Animator bool parameter name that Animator.SetStrafing writes.
 */
namespace UnityFramework.Misc {
    public class AnimatorBool {
        public const string IsStrafing = "IsStrafing";
    }
}
