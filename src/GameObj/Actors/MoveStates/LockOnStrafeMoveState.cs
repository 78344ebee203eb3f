using UnityEngine;

namespace UnityFramework.GameObj.Actors.MoveStates {
    /// <summary>
    /// Strafes along the direction and keeps the facing.
    /// </summary>
    public class LockOnStrafeMoveState : IMoveState {
        public void Locomotion(Transform transform, CharacterController characterController, Vector3 direction, float speed) {
            if(direction == Vector3.zero) return;
            characterController.Move(direction.normalized * speed * Time.deltaTime);
        }
    }
}
