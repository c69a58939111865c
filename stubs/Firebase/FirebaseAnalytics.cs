// Stand-in for Firebase.Analytics (Firebase analytics service): records logged events in a public static list and writes each to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }
        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }
        public override string ToString() { return Name + "=" + Value; }
    }

    public class LoggedEvent
    {
        public string Name;
        public Parameter[] Parameters;
        public override string ToString() { return Name + "(" + string.Join(", ", Parameters.Select(p => p.ToString())) + ")"; }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventTutorialComplete = "tutorial_complete";
        public const string ParameterLevel = "level";

        /// <summary>Stand-in only: every event recorded while collection was enabled, oldest first.</summary>
        public static readonly List<LoggedEvent> Events = new List<LoggedEvent>();

        public static bool CollectionEnabled { get; private set; } = true;

        static FirebaseAnalytics()
        {
            EngineLoop.OnReset += () => { lock (Events) Events.Clear(); CollectionEnabled = true; };
        }

        public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }
        public static void LogEvent(string name, string parameterName, long parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (!CollectionEnabled) return;
            var e = new LoggedEvent { Name = name, Parameters = parameters ?? new Parameter[0] };
            lock (Events) Events.Add(e);
            Debug.Log("[FirebaseAnalytics] " + e);
        }

        /// <summary>
        /// The setting lives only in this static property and returns to true on
        /// EngineLoop.OnReset, whereas Firebase keeps it across app sessions.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled) { CollectionEnabled = enabled; }

        /// <summary>Clears the analytics data kept on this device (the recorded events).</summary>
        public static void ResetAnalyticsData() { lock (Events) Events.Clear(); }
    }
}
