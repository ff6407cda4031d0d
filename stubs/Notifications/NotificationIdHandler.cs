// Stands in for the notifications SDK's id keeper: new ids and the ids of scheduled notifications, kept in PlayerPrefs.
namespace Assets.SimpleAndroidNotifications
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public static class NotificationIdHandler
    {
        const string NextIdKey = "Notifications.nextId";
        const string ScheduledKey = "Notifications.scheduled";

        public static int GetNotificationId()
        {
            int id = PlayerPrefs.GetInt(NextIdKey, 1);
            PlayerPrefs.SetInt(NextIdKey, id + 1);
            return id;
        }

        public static List<int> GetScheduledNotificaions()
        {
            return PlayerPrefs.GetString(ScheduledKey, "").Split('|').Where(i => i != String.Empty).Select(int.Parse).ToList();
        }

        internal static void SetScheduledNotificaions(List<int> ids)
        {
            PlayerPrefs.SetString(ScheduledKey, string.Join("|", ids));
        }
    }
}
