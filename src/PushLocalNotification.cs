/*
 * Schedules three reminders under one alarm id: tomorrow at 12:30 local time, three days from now
 * and seven days from now. Each delay is converted to whole seconds for LocalNotificationManager.
 */
using UnityEngine;

public class PushLocalNotification
{
    private static string alarm_id = "SolitairePushLocalNotification";
    public static void SetNotification() {
        System.DateTime now = System.DateTime.Now;
        System.DateTime today = new System.DateTime(now.Year, now.Month, now.Day, 12, 30, 0);
        // Anchoring to today's 12:30 keeps the first reminder at a fixed clock time. Called at
        // 09:00, the delay is 27.5 h, or 99000 s.
        System.DateTime tomorrow = today.AddDays(1);
        // These are offsets from the current moment: 259200 s and 604800 s.
        System.DateTime three_days = now.AddDays(3);
        System.DateTime seven_days = now.AddDays(7);
        System.TimeSpan ts_tomorrow = tomorrow.Subtract(now);
        System.TimeSpan ts_three_days = three_days.Subtract(now);
        System.TimeSpan ts_seven_days = seven_days.Subtract(now);
        LocalNotificationManager.SetNotification(alarm_id, GameControl.gameControl.GameName, "Come to Solitaire to complete your daily challenge.", (int)ts_tomorrow.TotalSeconds);
        LocalNotificationManager.SetNotification(alarm_id, GameControl.gameControl.GameName, "Have a rest. Play a round of Solitaire.", (int)ts_three_days.TotalSeconds);
        LocalNotificationManager.SetNotification(alarm_id, GameControl.gameControl.GameName, "Let's play Solitaire!", (int)ts_seven_days.TotalSeconds);
    }

    public static void ClearNotification() {
        LocalNotificationManager.ClearNotification(alarm_id);
    }
}
