using System;

namespace TutorialDesigner
{
    /// <summary>
    /// The tutorial's events by name: the steps waiting for one hear it.
    /// </summary>
    public static class EventManager
    {
        public static event Action<string> EventTriggered = delegate { };

        public static void TriggerEvent(string eventName)
        {
            EventTriggered(eventName);
        }
    }
}
