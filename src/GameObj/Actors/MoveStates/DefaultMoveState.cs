using UnityEngine;

namespace UnityFramework.GameObj.Actors.MoveStates {
    /// <summary>
    /// Moves along the direction and turns to face it.
    /// </summary>
    public class DefaultMoveState : IMoveState {
        public void Locomotion(Transform transform, CharacterController characterController, Vector3 direction, float speed) {
            if(direction == Vector3.zero) return;
            characterController.Move(direction.normalized * speed * Time.deltaTime);
            transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
        }
    }
}
