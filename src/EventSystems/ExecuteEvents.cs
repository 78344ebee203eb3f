namespace UnityFramework.EventSystems {
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityExecuteEvents = UnityEngine.EventSystems.ExecuteEvents;

    /// <summary>
    /// Sends an event to an object's handlers, and optionally down to its descendants or up to its
    /// ancestors.
    /// </summary>
    public static class ExecuteEvents {
        public static void Execute<T>(GameObject target, BaseEventData eventData, UnityExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler {
            UnityExecuteEvents.Execute(target, eventData, functor);
        }

        /// <summary>
        /// The object first, then each child's subtree in order.
        /// </summary>
        public static void ExecuteDown<T>(GameObject target, BaseEventData eventData, UnityExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler {
            Execute(target, eventData, functor);
            for (var i = 0; i < target.transform.childCount; i++) {
                ExecuteDown(target.transform.GetChild(i).gameObject, eventData, functor);
            }
        }

        /// <summary>
        /// The object, then each ancestor up to the root.
        /// </summary>
        public static void ExecuteUp<T>(GameObject target, BaseEventData eventData, UnityExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler {
            for (var transform = target.transform; transform != null; transform = transform.parent) {
                Execute(transform.gameObject, eventData, functor);
            }
        }
    }
}
