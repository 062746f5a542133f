/*
 * Notification-center item linked to the license dates form. Its static id is shared with
 * AlertNotification, so both click paths acknowledge the same entry.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.Licensing;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NoticeItem : NotificationItem
    {
        public static string CorNotificationItemId = "";

        private static void GoToCor()
        {
            // Shows the form through the WPF dispatcher when one exists, and acknowledges the item
            // either way.
            var uiDispatcher = Application.Current.Dispatcher;
            if (uiDispatcher is not null)
                uiDispatcher.Invoke(() => LicenseDatesForm.ShowForm(LicenseDatesForm.Instance));

            FrameworkApplication.NotificationCenter.AcknowledgeNotification(CorNotificationItemId);
        }
    }
}
