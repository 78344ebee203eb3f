using UnityEngine;
using UnityFramework.EventSystems;
using UnityFramework.GameObj.Actors.MoveStates;
using UnityFramework.Misc;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// Moves the actor with its CharacterController through the current move state.
    /// </summary>
    [RequireComponent(typeof(CharacterController))]
    public class Move : MonoBehaviour, IMove {
        public float moveSpeed = 4f;

        private CharacterController characterController;
        private IMoveState state = new DefaultMoveState();
        private Vector3 moveDirection;

        public void Start() {
            characterController = GetComponent<CharacterController>();
        }

        public void Locomotion(float x, float z, float speed) {
            state.Locomotion(transform, characterController, new Vector3(x, 0, z), speed * moveSpeed);
        }

        public void SwitchState(IMoveState state) {
            this.state = state;
        }

        public void SetMoveDirection(float x, float z) {
            moveDirection = new Vector3(x, 0, z);
        }

        /// <summary>
        /// Hands the move direction, in the actor's local space, to the animator.
        /// </summary>
        public void SetLocalMoveDirection() {
            ExecuteEvents.Execute<IAnimator>(gameObject, null, (a, b) => a.SetLocalMoveDirection(transform.InverseTransformDirection(moveDirection)));
        }
    }
}
