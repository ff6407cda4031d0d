/*
 * Holds a notification id and data string.
 */
namespace Assets.SimpleAndroidNotifications
{
    public class NotificationCallback
    {
        public NotificationCallback()
        {

        }

        public int Id;

        public string Data;
    }
}
