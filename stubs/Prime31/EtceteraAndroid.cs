// Stand-in for Prime31's Etcetera plug-in (local notifications on Android): a scheduled notification is
// kept in memory with its id until it is cancelled; no device shows it.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string title;
        public string subtitle;
        public string tickerText;
        public string smallIcon;
        public string largeIcon;

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
            this.title = title;
            this.subtitle = subtitle;
            this.tickerText = tickerText;
        }
    }

    public static class EtceteraAndroid
    {
        public static readonly Dictionary<int, AndroidNotificationConfiguration> Scheduled = new Dictionary<int, AndroidNotificationConfiguration>();
        static int nextId = 1;

        public static int scheduleNotification(AndroidNotificationConfiguration configuration)
        {
            int id = nextId++;
            Scheduled[id] = configuration;
            Host.Log("[notification] #" + id + " in " + configuration.secondsFromNow / 3600 + "h: " + configuration.subtitle);
            return id;
        }

        public static void cancelNotification(int id)
        {
            Scheduled.Remove(id);
        }
    }
}
