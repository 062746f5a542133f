/*
 * Shows an ArcGIS Pro notification built from a ProjectMetadata's image, title and message.
 * Clicking it hides the notification, removes the item registered under
 * UpdateNotificationItem.Key, and opens the update dialog over the active main window. If the
 * dialog returns DisableSpecificVersion, the current updater is disabled.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI;

namespace SoldeVik.TelroDor.ArcGISPro
{
    public class UpdateAvailableNotification: ArcGIS.Desktop.Framework.Notification
    {
        /// <summary>
        /// Kept so OnClick can pass the same metadata to the dialog.
        /// </summary>
        private readonly ProjectMetadata updateInfo;

        public UpdateAvailableNotification(ProjectMetadata updateInfo)
        {
            this.updateInfo = updateInfo;

            ImageUrl = "pack://application:,,,/SoldeVik;component/Resources/download24.png";
            Title = updateInfo.Title;
            Message = updateInfo.Message;
        }

        protected override void OnClick()
        {
            NotificationManager.Hide(this);
            UpdateNotificationResult result;
            NotificationManager.RemoveNotification(UpdateNotificationItem.Key);
            result = UpdateAvailableDialog.ShowDialog(WindowHelpers.GetActiveMainWindow(), updateInfo);

            if (result.Equals(UpdateNotificationResult.DisableSpecificVersion))
            {
                InstallUpdater.Disable(InstallUpdater.Current);
            }
        }
    }
}
