/*
 * Notification item with a static Key. Its Dismiss suppresses further notifications and then
 * removes whatever is registered under that key.
 */
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.UI;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ReminderNotificationItem: ArcGIS.Desktop.Framework.NotificationItem
    {
        private static void Dismiss()
        {
            NotificationSettings.SuppressNotifications(true);
            NotificationManager.RemoveNotification(Key);
        }

        public static string Key = "Key";
    }
}
