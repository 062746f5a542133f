/*
 * Notification that reports the running SoldeVik Pro version, with both text lines built from
 * SoldeVikGlobals.VersionInfo.Version. Clicking it hides itself, removes the reminder item by its
 * key and suppresses further notifications.
 */
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.ArcGISPro
{
    public class UpdatedNotification: ArcGIS.Desktop.Framework.Notification
    {
        public UpdatedNotification()
        {
            ImageUrl = "pack://application:,,,/SoldeVik;component/Resources/success24.png";
            Title = $"SoldeVik Pro {SoldeVikGlobals.VersionInfo.Version} Updated";
            Message = $"You are now running SoldeVik Pro {SoldeVikGlobals.VersionInfo.Version}";
        }

        protected override void OnClick()
        {
            NotificationManager.Hide(this);
            NotificationManager.RemoveNotification(ReminderNotificationItem.Key);
            NotificationSettings.SuppressNotifications(true);
        }
    }
}
