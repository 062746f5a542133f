using System;
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI
{
    /// <summary>
    /// Notifies users about license status with an appropriate dialog box.
    /// </summary>
    public sealed class LicenseNotifier : IDialogPresenter
    {
        /// <summary>
        /// Notifies the user using the current license status.
        /// </summary>
        /// <seealso cref="Show(DialogChoice)" />
        /// <returns>
        /// True if setup successfully; false if setup failed.
        /// </returns>
        public bool Show()
        {
            DialogChoice licenseStatus = SingletonHolder2035.GetStatus(SingletonHolder2025.GetInstance());
            return Show(licenseStatus);
        }

        /// <summary>
        /// Notifies the user using the supplied license status.
        /// </summary>
        /// <param name="licenseStatus"></param>
        /// <returns>
        /// True if setup successfully; false if setup failed.
        /// </returns>
        public bool Show(DialogChoice licenseStatus)
        {
            BaseLicenseNotificationViewModel licNotifyVM = null;

            LicenseManager licInfo = SingletonHolder2025.GetInstance();

            switch (licenseStatus)
            {
                case DialogChoice.NotFound:
                    licNotifyVM = InstanceHolder3887.Create();
                    break;

                case DialogChoice.Expired:
                case DialogChoice.SubscriptionExpired:
                    licNotifyVM = InstanceHolder3897.Create(licInfo);
                    break;

                case DialogChoice.Invalid:
                case DialogChoice.Blocked:
                    licNotifyVM = InstanceHolder3907.Create(licInfo);
                    break;

                case DialogChoice.NotActivated:
                    licNotifyVM = InstanceHolder3917.Create(licInfo);
                    break;

                case DialogChoice.Trial:
                    TimeSpan ts = SingletonHolder3225.GetRemainingTime(licInfo);
                    if (ts.TotalDays > 0)
                    {
                        licNotifyVM = InstanceHolder3927.Create();
                    }
                    else
                        licNotifyVM = InstanceHolder3917.Create(licInfo);
                    break;

                case DialogChoice.Error:
                    licNotifyVM = InstanceHolder3937.Create();
                    break;

                case DialogChoice.Valid:
                    return true;
            }

            if (licNotifyVM != null)
            {
                BaseLicenseNotificationViewModel viewModel = licNotifyVM;
                try
                {
                    LicenseNotificationWindow notificationWindow = new LicenseNotificationWindow();
                    notificationWindow.DataContext = viewModel;
                    notificationWindow.Owner = Application.Current.MainWindow;
                    notificationWindow.ShowDialog();
                    return true;
                }
                finally
                {
                    if (viewModel != null)
                        viewModel.Dispose();
                }
            }

            return false;
        }

        /// <summary>
        /// Notifies the user using the supplied <see cref="BaseLicenseNotificationViewModel"/>.
        /// Useful for custom messages.
        /// </summary>
        /// <param name="licNotifyVM"></param>
        /// <returns>
        /// True if setup successfully; false if setup failed.
        /// </returns>
        public bool Show(BaseLicenseNotificationViewModel licNotifyVM)
        {
            var viewModel = licNotifyVM;
            try
            {
                var notificationWindow = new LicenseNotificationWindow();
                notificationWindow.DataContext = licNotifyVM;
                notificationWindow.Owner = Application.Current.MainWindow;
                return notificationWindow.ShowDialog().GetValueOrDefault(false);
            }
            finally
            {
                if (viewModel != null)
                    viewModel.Dispose();
            }
        }
    }
}
