/*
 * Holds the Animator float parameter names for speed and for local X and Z movement.
 */
namespace UnityFramework.Misc {
    public class AnimatorFloat {
        public const string Speed = "Speed";
        public const string localX = "LocalX";
        public const string localZ = "LocalZ";
    }
}
