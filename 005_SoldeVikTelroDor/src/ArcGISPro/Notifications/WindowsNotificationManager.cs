/*
 * Builds a Windows toast notification from a title and a message, optionally adds a logo and an
 * alert sound, and shows it at once. The sound is attached only when the notifier's setting
 * reports that notifications are enabled.
 */
using Microsoft.Toolkit.Uwp.Notifications;

namespace SoldeVik.TelroDor.ArcGISPro.Notifications {

    /// <summary>
    /// Displays windows notification messages.
    /// </summary>
    public static class WindowsNotificationManager {

        /// <summary>
        /// Displays windows notification message.
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="message">Message</param>
        /// <param name="logoPath">Logo</param>
        /// <param name="imagePath">Image</param>
        /// <param name="audioPath">Alert audio</param>
        public static void ShowNotification(string title, string message, string? logoPath = null, string? imagePath = null, string? audioPath= null) {

            // The title becomes the first text line of the toast and the message the second.
            var toastContent = new ToastContentBuilder()
                        .AddText(title)
                        .AddText(message);

            if(!string.IsNullOrEmpty(logoPath)) {
                // The logo path must form an absolute URI, because the Uri constructor throws on a
                // relative or malformed string.
                toastContent.AddAppLogoOverride(new System.Uri(logoPath), ToastGenericAppLogoCrop.None);
            }

            if(!string.IsNullOrEmpty(audioPath)) {

                bool playAlert = true;

                // Any setting other than Enabled clears the flag, so the toast is still shown but
                // without custom audio.
                if(ToastNotificationManagerCompat.CreateToastNotifier().Setting != Windows.UI.Notifications.NotificationSetting.Enabled
                    || ToastNotificationManagerCompat.CreateToastNotifier().Setting == Windows.UI.Notifications.NotificationSetting.DisabledByGroupPolicy) {

                    playAlert = false;

                }

                if(playAlert) {

                    // As with the logo, the audio path must be a valid absolute URI.
                    toastContent.AddAudio(new System.Uri(audioPath));

                }

            }

            toastContent.Show();

        }
    }
}
