// Stands in for the notifications SDK's manager: no device, so it keeps and prints the scheduled notifications.
// Setting: NotificationManager.OpenedFromId (int): the id of the kept notification the app was opened from; 0 for none.
namespace Assets.SimpleAndroidNotifications
{
    using UnityEngine;

    public static class NotificationManager
    {
        const string DataKey = "Notifications.data.";
        public static int OpenedFromId;

        public static int SendCustom(NotificationParams notificationParams)
        {
            var ids = NotificationIdHandler.GetScheduledNotificaions();
            ids.Add(notificationParams.Id);
            NotificationIdHandler.SetScheduledNotificaions(ids);
            PlayerPrefs.SetString(DataKey + notificationParams.Id, notificationParams.CallbackData);
            Debug.Log("Notification " + notificationParams.Id + " in " + notificationParams.Delay + ": " + notificationParams.Title + " - " + notificationParams.Message);
            return notificationParams.Id;
        }

        public static void Cancel(int id)
        {
            var ids = NotificationIdHandler.GetScheduledNotificaions();
            ids.Remove(id);
            NotificationIdHandler.SetScheduledNotificaions(ids);
            PlayerPrefs.DeleteKey(DataKey + id);
            Debug.Log("Notification " + id + " cancelled");
        }

        public static NotificationCallback GetNotificationCallback()
        {
            if (OpenedFromId == 0 || !PlayerPrefs.HasKey(DataKey + OpenedFromId))
            {
                return null;
            }
            return new NotificationCallback { Id = OpenedFromId, Data = PlayerPrefs.GetString(DataKey + OpenedFromId) };
        }
    }
}
