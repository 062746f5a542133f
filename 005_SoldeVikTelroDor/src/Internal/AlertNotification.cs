/*
 * Warning notification that, when clicked, opens the license dates form, removes itself from the
 * framework and acknowledges the notice item identified by NoticeItem.CorNotificationItemId.
 */
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Licensing;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlertNotification : Notification
    {
        internal AlertNotification(string title, string message)
        {
            Title = title;
            Message = message;
            ImageUrl = NotificationImages.GetWarningUrl(64);
        }

        protected override void OnClick()
        {
            LicenseDatesForm.ShowForm(LicenseDatesForm.Instance);
            FrameworkApplication.RemoveNotification(this);
            FrameworkApplication.NotificationCenter.AcknowledgeNotification(NoticeItem.CorNotificationItemId);
        }
    }
}
