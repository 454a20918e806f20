/*
 * Schedules or cancels a device alarm through Unity's Android Java bridge by calling static
 * methods on an AlarmReceiver Java class.
 */
using UnityEngine;

public class LocalNotificationManager
{
    public static void ClearNotification(string id) {
        AndroidJavaObject alarmReceiver1 = new AndroidJavaObject("com.dalnenex.notification.AlarmReceiver");
        alarmReceiver1.CallStatic("cancelAlarm", id);
    }

    /// <summary>
    /// Passes id, title, message and delay in seconds unchanged to startAlarm. ClearNotification
    /// cancels by the same id.
    /// </summary>
    public static void SetNotification(string id, string title, string message, int seconds) {
        AndroidJavaObject alarmReceiver1 = new AndroidJavaObject("com.dalnenex.notification.AlarmReceiver");
        alarmReceiver1.CallStatic("startAlarm", id, title, message, seconds);
    }
}
