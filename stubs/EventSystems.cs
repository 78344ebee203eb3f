// Stand-in for UnityEngine.EventSystems: Execute calls the handlers on the object itself.
using System.Linq;

namespace UnityEngine.EventSystems {
    public interface IEventSystemHandler {
    }

    public class BaseEventData {
    }

    public static class ExecuteEvents {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
            var handlers = target.components.OfType<T>().ToList();
            // Runs disabled handlers and lets exceptions escape, unlike Unity.
            foreach (var handler in handlers) functor(handler, eventData);
            return handlers.Count > 0;
        }
    }
}
