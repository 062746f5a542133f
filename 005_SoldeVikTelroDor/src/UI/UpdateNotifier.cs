/*
 * Shows a modal new-version window for an update record and returns the user's choices as combined
 * flags. Notify parses the versions and builds the release-notes and donate URLs. It shows the
 * window through a view model and reads that model's options after the window closes. Turning off
 * all notifications is also saved to the settings singleton.
 */
using System;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI
{
    public sealed class UpdateNotifier : IUpdateNotifier
    {
        public event EventHandler<UpdateNotificationClosedEventArgs> UpdateNotificationClosed;

        private void OnUpdateNotificationClosed(UpdateNotificationClosedEventArgs args)
        {
            // Copying the event to a local variable keeps it from turning null between the check
            // and the call.
            EventHandler<UpdateNotificationClosedEventArgs> handler = UpdateNotificationClosed;
            if (handler != null)
            {
                handler(this, args);
            }
        }
        public UpdateNotificationResult Notify(ProjectMetadata updateInfo)
        {
            UpdateNotificationResult result = UpdateNotificationResult.EnableAll;

            Version telroDorVersion;
            // An unreadable version in the record falls back to the running add-in's version; if
            // that also fails to parse, Version.Parse throws.
            if (!System.Version.TryParse(updateInfo.TelroDorVersion, out telroDorVersion))
            {
                Log.Warning("Unable to parse version '{0}'.", updateInfo.TelroDorVersion);
                telroDorVersion = Version.Parse(AddInInfo.TelroDorVersion);
            }

            // From here, any field that cannot be parsed returns EnableAll early, without showing
            // the window.
            if (!System.Version.TryParse(updateInfo.ArcGisMinVersion, out var arcGisMinVersion))
            {
                Log.Warning("Unable to parse version '{0}'.", updateInfo.ArcGisMinVersion);
                return result;
            }

            var docUrlDir = ArcGisProVersionHelper.GetTelroDorDocumentationRedirectionUrl();
            // The stored URLs are format strings: {0} takes the documentation redirection path,
            // and the result must parse as an absolute URI.
            if (!Uri.TryCreate(string.Format(updateInfo.ReleaseNotesUrl, docUrlDir), UriKind.Absolute, out Uri uriReleaseNotes))
            {
                Log.Warning("Unable to parse url '{0}'.", updateInfo.ReleaseNotesUrl);
                return result;
            }
            if (!Uri.TryCreate(string.Format(updateInfo.DonateUrl, docUrlDir), UriKind.Absolute, out Uri uriDonate))
            {
                Log.Warning("Unable to parse url '{0}'.", updateInfo.DonateUrl);
                return result;
            }

            var vm = new UpdateNotificationViewModel(telroDorVersion, arcGisMinVersion, uriReleaseNotes, uriDonate);

            var dialog = new UpdateNotificationWindow();
            dialog.DataContext = vm;
            dialog.Owner = FrameworkApplication.Current.MainWindow;

            // ShowDialog blocks until the window closes, so the flags read below hold the user's
            // final choice.
            dialog.ShowDialog();

            if (vm.DisbaleUpdateNotification)
            {
                // Flags combine with OR, so DisableAll and DisableSpecificVersion can both be
                // returned; the global opt-out is also saved to the settings.
                result |= UpdateNotificationResult.DisableAll;

                var settings = XtSingleton<UpdateNotificationSettings>.Instance;
                settings.EnableNewVersionCheck = false;

                ToolCustomizer.Save(settings);
            }
            if (vm.DoNotNotifyAboutThisVersion)
            {
                result |= UpdateNotificationResult.DisableSpecificVersion;
            }

            return result;
        }

        public class UpdateNotificationClosedEventArgs : EventArgs
        {
            public UpdateNotificationResult Result { get; set; }
        }
    }
}
