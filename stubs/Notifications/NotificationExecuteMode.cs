/*
 * Three scheduling modes numbered zero to two.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationExecuteMode : int
    {
        Schedule = 0,
        Exact = 1,
        ExactAndAllowWhileIdle = 2
    }
}
