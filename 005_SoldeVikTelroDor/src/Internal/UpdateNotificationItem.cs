/*
 * Notification item with a static Key. OpenUpdateDialog shows the update dialog for the stored
 * metadata over the active main window and disables the current updater when
 * DisableSpecificVersion comes back. Whatever the result, it then removes the notification under
 * Key.
 */
using System;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.UI;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class UpdateNotificationItem: ArcGIS.Desktop.Framework.NotificationItem
    {
        private static ProjectMetadata updateInfo;

        private static void OpenUpdateDialog()
        {
            UpdateNotificationResult updateNotificationResult = UpdateAvailableDialog.ShowDialog(WindowHelpers.GetActiveMainWindow(), updateInfo);
            if (updateNotificationResult.Equals(UpdateNotificationResult.DisableSpecificVersion))
            {
                InstallUpdater.Disable(InstallUpdater.Current);
            }

            NotificationManager.RemoveNotification(Key);
        }

        public static string Key = "Key";
    }
}
