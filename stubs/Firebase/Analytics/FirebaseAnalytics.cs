// Stand-in for Firebase.Analytics.FirebaseAnalytics (Firebase Analytics; a plain stand-in, no analytics
// server here): each event is printed with its parameters and kept in Events; the user id, properties
// and session durations are stored; the instance id is made once per install.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPostScore = "post_score";
        public const string EventJoinGroup = "join_group";
        public const string EventLevelUp = "level_up";
        public const string ParameterScore = "score";
        public const string ParameterGroupId = "group_id";
        public const string ParameterLevel = "level";
        public const string UserPropertySignUpMethod = "sign_up_method";

        private static readonly List<string> events = new List<string>();
        private static readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();
        private static bool collectionEnabled;
        private static string userId;
        /// <summary>
        /// Both session durations are only stored here, while Firebase uses them to time sessions.
        /// </summary>
        private static TimeSpan minimumSessionDuration;
        private static TimeSpan sessionTimeoutDuration;

        /// <summary>
        /// The events logged so far, each as its name followed by its parameters.
        /// </summary>
        public static List<string> Events
        {
            get
            {
                lock (events)
                {
                    return events.ToList();
                }
            }
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collectionEnabled = enabled;
        }

        public static void SetUserProperty(string name, string property)
        {
            userProperties[name] = property;
        }

        public static void SetUserId(string id)
        {
            userId = id;
        }

        public static void SetMinimumSessionDuration(TimeSpan duration)
        {
            minimumSessionDuration = duration;
        }

        public static void SetSessionTimeoutDuration(TimeSpan duration)
        {
            sessionTimeoutDuration = duration;
        }

        /// <summary>
        /// Events are recorded and printed even while collection is disabled in this stub, unlike
        /// Firebase, which logs nothing then.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string line = string.Join(" ", new[] { name }.Concat(parameters.Select(p => p.ToString())));
            lock (events)
            {
                events.Add(line);
            }
            Console.WriteLine("[analytics] " + line);
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        /// <summary>
        /// Clears the events, the user data and the instance id of this install.
        /// </summary>
        public static void ResetAnalyticsData()
        {
            lock (events)
            {
                events.Clear();
            }
            userProperties.Clear();
            userId = null;
            File.Delete(InstanceIdFile);
        }

        /// <summary>
        /// The id is a random GUID kept in a file and the task is already complete, unlike
        /// Firebase, which gets the id from its SDK.
        /// </summary>
        public static Task<string> GetAnalyticsInstanceIdAsync()
        {
            if (!File.Exists(InstanceIdFile))
            {
                File.WriteAllText(InstanceIdFile, Guid.NewGuid().ToString("N"));
            }
            return Task.FromResult(File.ReadAllText(InstanceIdFile));
        }

        private static string InstanceIdFile
        {
            get { return Path.Combine(Application.persistentDataPath, "analytics_instance_id"); }
        }
    }
}
