/*
 * Trigger name constants used by the Animator wrapper. It fires every trigger here through its
 * timed reset coroutine except Intro, which it sets directly. Which triggers cancel one another is
 * decided in the wrapper, not here.
 */
namespace UnityFramework.Misc {
    /// <summary>
    /// Animator trigger names; must match the Animator Controller.
    /// </summary>
    public class AnimatorTrigger {
        public const string Attack = "Attack";
        public const string WarningAttack = "WarningAttack";
        public const string Roll = "Roll";
        public const string Backflip = "Backflip";
        public const string JumpRight = "JumpRight";
        public const string JumpLeft = "JumpLeft";
        public const string JumpAttack = "JumpAttack";
        public const string WarningJumpAttack = "WarningJumpAttack";
        public const string Impact = "Impact";
        public const string FinalImpact = "FinalImpact";
        public const string Intro = "Intro";
    }
}
