/*
 * Turns a license status into user notifications. The parameterless Show reads the current status
 * from the LicenseManager singleton. The overload maps that status to a resource message and
 * detail text, then posts both as a NoticeItem in the notification center and as an alert built by
 * AlertNotifications.Create. A Valid status posts nothing and returns true, and statuses outside
 * the switch return false.
 */
using System;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.ArcGISPro
{
    public sealed class LicenseFrameworkNotifier : IDialogPresenter
    {
        public bool Show()
        {
            DialogChoice licenseStatus = LicenseManager.Instance.LicenseStatus;
            return Show(licenseStatus);
        }

        /// <summary>
        /// Returns true when the status needs no action or a notice was posted. Returns false for
        /// unhandled statuses or a null message resource.
        /// </summary>
        public bool Show(DialogChoice licenseStatus)
        {
            LicenseManager manager = LicenseManager.Instance;
            string message;
            string details = null;

            switch (licenseStatus)
            {
                case DialogChoice.NotFound:
                    message = Resources.LicenseNotFoundMessage;
                    details = Resources.LicenseNotFoundDetails;
                    break;
                case DialogChoice.Expired:
                    // The Expired, VersionNotSupported and MaintenanceExpired messages are format
                    // strings, filled with the manager's expiration date or supported version.
                    message = string.Format(Resources.LicenseExpiredMessage, manager.ExpirationDate);
                    details = Resources.LicenseExpiredDetails;
                    break;
                case DialogChoice.Invalid:
                    message = Resources.LicenseInvalidMessage;
                    details = Resources.LicenseInvalidDetails;
                    break;
                case DialogChoice.VersionNotSupported:
                    message = string.Format(Resources.VersionNotSupportedMessage, manager.SupportedVersion);
                    details = Resources.VersionNotSupportedDetails;
                    break;
                case DialogChoice.WrongMachine:
                    message = Resources.WrongMachineMessage;
                    details = Resources.WrongMachineDetails;
                    break;
                case DialogChoice.MaintenanceExpired:
                    message = string.Format(Resources.MaintenanceExpiredMessage, manager.SupportedVersion);
                    details = Resources.MaintenanceExpiredDetails;
                    break;
                case DialogChoice.Trial:
                    message = Resources.TrialMessage;
                    TimeSpan timeLeft = manager.TrialTimeLeft;
                    // The trial message stays the same and only the details change. For example,
                    // 0.5 days left counts as active, while exactly zero or a negative span shows
                    // the ended text.
                    if (timeLeft.TotalDays > 0d)
                        details = Resources.TrialActiveDetails;
                    else
                        details = Resources.TrialEndedDetails;
                    break;
                case DialogChoice.Blocked:
                    message = Resources.LicenseBlockedMessage;
                    details = Resources.LicenseBlockedDetails;
                    break;
                case DialogChoice.Valid:
                    return true;
                default:
                    return false;
            }

            // A message resource that resolves to null ends here with false, before anything is
            // posted.
            if (message == null)
                return false;

            // The notice item gets the details after a leading newline, while the alert separates
            // message and details with a blank line.
            NotificationManager.AddNotification(new NoticeItem(message, Environment.NewLine + details));
            FrameworkApplication.AddNotification(AlertNotifications.Create(message + Environment.NewLine + Environment.NewLine + details));
            return true;
        }
    }

}
