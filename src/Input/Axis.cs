/*
 * Holds input axis name constants and two helpers that turn a continuous raw axis reading into a
 * single-call edge event. Each helper keeps its edge state in a bool that the caller owns and
 * passes by ref. So one bool is needed per axis and per helper, and it must persist between calls.
 */
namespace UnityFramework.Input {
    public class Axis {
        public const string Start = "Start";
        public const string Back = "Back";

        public const string MoveHorizontal = "MoveHorizontal";
        public const string MoveVertical = "MoveVertical";

        public const string Attack = "Attack";
        public const string RollJump = "RollJump";
        public const string LockOn = "LockOn";

        public const string CameraHorizontalController = "CameraHorizontalController";
        public const string CameraHorizontalMouse = "CameraHorizontalMouse";

        /// <summary>
        /// Returns true only on the call where the raw axis first reads nonzero. While the axis
        /// stays held, isAxisDown is already true, so later calls return false. A zero reading
        /// clears the flag and rearms it.
        /// </summary>
        public static bool GetAxisDown(string axisName, ref bool isAxisDown) {
            if (UnityEngine.Input.GetAxisRaw(axisName) != 0) {
                if (!isAxisDown) {
                    isAxisDown = true;

                    return true;
                }
                else {
                    return false;
                }
            }
            else {
                isAxisDown = false;

                return false;
            }
        }

        /// <summary>
        /// Works like GetAxisDown but for release. Because isAxisUp starts false, the first call
        /// while the axis is at rest returns true even if the axis was never pressed.
        /// </summary>
        public static bool GetAxisUp(string axisName, ref bool isAxisUp) {
            if (UnityEngine.Input.GetAxisRaw(axisName) == 0) {
                if (!isAxisUp) {
                    isAxisUp = true;

                    return true;
                }
                else {
                    return false;
                }
            }
            else {
                isAxisUp = false;

                return false;
            }
        }
    }
}
