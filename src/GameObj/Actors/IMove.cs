using UnityEngine.EventSystems;
using UnityFramework.GameObj.Actors.MoveStates;

namespace UnityFramework.GameObj.Actors {
    /// <summary>
    /// Moves the actor through its current move state.
    /// </summary>
    public interface IMove : IEventSystemHandler {
        void Locomotion(float x, float z, float speed);
        void SwitchState(IMoveState state);
        void SetMoveDirection(float x, float z);
        void SetLocalMoveDirection();
    }
}
