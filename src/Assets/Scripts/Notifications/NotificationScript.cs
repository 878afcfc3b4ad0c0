/*
 * Keeps one persistent instance across scene loads that schedules three Android local
 * notifications, one, three and seven days ahead, through Prime31.EtceteraAndroid. Scheduling runs
 * at start and on each resume from pause. Before scheduling, it cancels the previous notifications
 * using ids stored in PlayerPrefs, so repeated launches reschedule instead of stacking. A stored
 * "notifSetting" of 0 turns scheduling off.
 */
using UnityEngine;

public class NotificationScript : MonoBehaviour
{
    /// <summary>
    /// Static guard shared by every instance: the first one to wake keeps itself alive across
    /// scenes, and any later copy destroys itself before initialising.
    /// </summary>
    static bool exist = false;

    private int notifications_time;
    private int time_between_launch;

    private int notificationID_day0;
    private int notificationID_day1;
    private int notificationID_day3;
    private int notificationID_day7;

    private string language;
    private string textNotif = "All your life are available !";

    private void Awake()
    {
        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }

        language = Application.systemLanguage.ToString();
    }

    void Start()
    {
        AllNotif();
    }

    void NotificationsiOS()
    {
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
        }
        else
        {
            AllNotif();
        }
    }

    public void AllNotif()
    {
        // A missing key defaults to 1, so notifications stay on unless the setting was stored as
        // 0.
        if (PlayerPrefs.GetInt("notifSetting", 1) == 0)
            return;

        // Reloads the ids saved by the previous run; -1 means none were scheduled, which
        // CancelAllNotifications uses to skip cancelling.
        notificationID_day1 = PlayerPrefs.GetInt("notificationID_day1", -1);
        notificationID_day3 = PlayerPrefs.GetInt("notificationID_day3", -1);
        notificationID_day7 = PlayerPrefs.GetInt("notificationID_day7", -1);

        string textError = textNotif;
       
        CancelAllNotifications();

        // The delay is in seconds: 1 * 24 * 3600 = 86400, one day. The day-3 and day-7 entries
        // both use string index 93.
        Prime31.AndroidNotificationConfiguration notificationConfiguration = new Prime31.AndroidNotificationConfiguration(1 * 24 * 3600, "Kraken Land 🐙", "⭐ " + LanguageScript.GetLowerString(92), string.Empty) { smallIcon = "small_icon", largeIcon = "large_icon" };
        notificationID_day1 = Prime31.EtceteraAndroid.scheduleNotification(notificationConfiguration);
        PlayerPrefs.SetInt("notificationID_day1", notificationID_day1);

        Prime31.AndroidNotificationConfiguration notificationConfiguration2 = new Prime31.AndroidNotificationConfiguration(3 * 24 * 3600, "Kraken Land 🐙", "⭐ " + LanguageScript.GetLowerString(93), string.Empty) { smallIcon = "small_icon", largeIcon = "large_icon" };
        notificationID_day3 = Prime31.EtceteraAndroid.scheduleNotification(notificationConfiguration2);
        PlayerPrefs.SetInt("notificationID_day3", notificationID_day3);

        Prime31.AndroidNotificationConfiguration notificationConfiguration3 = new Prime31.AndroidNotificationConfiguration(7 * 24 * 3600, "Kraken Land 🐙", "⭐ " + LanguageScript.GetLowerString(93), string.Empty) { smallIcon = "small_icon", largeIcon = "large_icon" };
        notificationID_day7 = Prime31.EtceteraAndroid.scheduleNotification(notificationConfiguration3);
        PlayerPrefs.SetInt("notificationID_day7", notificationID_day7);
    }

    public void LifeNotifications()
    {
    }
    
    public void CancelALL()
    {
        if (notificationID_day1 != -1)
        {
            Prime31.EtceteraAndroid.cancelNotification(notificationID_day0);
            Prime31.EtceteraAndroid.cancelNotification(notificationID_day1);
            Prime31.EtceteraAndroid.cancelNotification(notificationID_day3);
            Prime31.EtceteraAndroid.cancelNotification(notificationID_day7);
        }
    }
    
    /// <summary>
    /// Only the day1 id is checked against -1; AllNotif saves all three ids together.
    /// </summary>
    public void CancelAllNotifications()
    {
        if (notificationID_day1 != -1)
        {
            Prime31.EtceteraAndroid.cancelNotification(notificationID_day1);
            Prime31.EtceteraAndroid.cancelNotification(notificationID_day3);
            Prime31.EtceteraAndroid.cancelNotification(notificationID_day7);
        }
    }
}
