// Stand-in for Unity Analytics: custom events are recorded in Analytics.Recorded, nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string name, Dictionary<string, object> data)> Recorded = new List<(string, Dictionary<string, object>)>();

        public static void CustomEvent(string customEventName) => CustomEvent(customEventName, null);

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Recorded.Add((customEventName, eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData)));
    }
}
