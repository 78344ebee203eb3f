using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityFramework.GameObj.Actors.MoveStates {
    /// <summary>
    /// How an actor moves along a direction.
    /// </summary>
    public interface IMoveState : IEventSystemHandler {
        void Locomotion(Transform transform, CharacterController characterController, Vector3 direction, float speed);
    }
}
