// Stand-in for Firebase Analytics (Firebase.Analytics): events are recorded in a list and printed as
// "[analytics] name k=v", nothing is sent anywhere.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;

        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }

        public override string ToString()
        {
            return Name + "=" + System.Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    public static class FirebaseAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void LogEvent(string name)
        {
            LogEvent(name, new Parameter[0]);
        }

        public static void LogEvent(string name, Parameter parameter)
        {
            LogEvent(name, new[] { parameter });
        }

        public static void LogEvent(string name, Parameter[] parameters)
        {
            string line = name;
            foreach (Parameter p in parameters)
                line += " " + p;
            Events.Add(line);
            Host.Log("[analytics] " + line);
        }
    }
}
