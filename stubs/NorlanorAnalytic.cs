// Stand-in for the studio's analytics library, whose server can't be had: each report is written
// as one log line where the server would receive it: the id, the layers joined with '/', the value.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Norlanor.Framework.Analytic
{
    public class AnalyticEvent
    {
        internal readonly List<string> layers = new List<string>();
        public string EventId;
        public float Value;

        public AnalyticEvent(string eventId) { EventId = eventId; }

        public void AddLayer(string layer) { layers.Add(layer); }
    }

    public static class NorlanorAnalytic
    {
        public static void UnsafeReport(AnalyticEvent ae)
        {
            Debug.Log(ae.EventId + ": " + string.Join("/", ae.layers) + " = " + ae.Value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
