/*
 * Builds and shows Windows toast notifications with ToastContentBuilder, either from a plain title
 * and message or from the ToolRunInfo summary of a finished tool. Each toast's logo is rendered
 * from a name through ToImage, written as a PNG beside the executing assembly by SaveBitmapImage,
 * and passed to the toast as a file URI. The run-summary path reads NotificationsSettings to
 * choose a custom sound or silence, checks sound files with IsValidFile, and records the sound
 * choice through StatisticsManager before committing that category. Initialize attaches the
 * activation handler once, guarded by a static flag.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Media.Imaging;
using ArcGIS.Desktop.Framework;
using Microsoft.Toolkit.Uwp.Notifications;
using Windows.Foundation.Collections;
using Windows.Foundation.Metadata;
using Windows.System.Profile;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.ArcGISPro.Notifications;

public static class ToolNotificationManager{
   /// <summary>
   /// Set by the first Initialize call; later calls return early, so OnActivated gets a single
   /// subscription.
   /// </summary>
   private static bool _isInitialized;

   /// <summary>
   /// The logo always comes from toolName rendered at size 32 and written to one fixed file beside
   /// the assembly, overwriting the logo of any earlier toast.
   /// </summary>
   public static void ShowToolNotification(string toolName, string title, string message,
                                           string logoPath = null, string imagePath = null) {
      ToastContentBuilder tcb = new();

      tcb.AddText(title)
         .AddText(message);

      // The file name is a decoded resource string, so every call writes the same path and
      // FileMode.Create in SaveBitmapImage replaces the previous image.
      string logoFilePath = Path.Combine(Path.GetDirectoryName(typeof(ToolNotificationManager).Assembly.Location), StringResourceDecoder.Decrypt("", 57675));
      SaveBitmapImage(new BitmapImage(toolName.ToImage(32)), logoFilePath);

      tcb.AddAppLogoOverride(new Uri(logoFilePath));
      // The audio source is a decoded URI string.
      tcb.AddAudio(new Uri(StringResourceDecoder.Decrypt("", 57925)));

      tcb.Show();
   }

   public static void Initialize() {
      if (_isInitialized) {
         return;
      }

      _isInitialized = true;

      // Handle notification activation (user clicks, arguments, user input)
      ToastNotificationManagerCompat.OnActivated += toastArgs => {
         // Parses the activation argument string into key/value pairs; the user input set holds
         // values from any input fields on the toast.
         ToastArguments arguments = ToastArguments.Parse(toastArgs.Argument);
         ValueSet       userInput = toastArgs.UserInput;
      };
   }

   /// <summary>
   /// Shows the notification of a tool run (TelroDorModule, when a tool or geoprocessing tool ends).
   /// </summary>
   public static void Show(this ToolRunInfo runInfo) => ShowToolNotification(runInfo);

   /// <summary>
   /// Builds a Windows notification from the summary of a tool run.
   /// </summary>
   public static void ShowToolNotification(ToolRunInfo args) {
      NotificationsSettings settings = XtSingleton<NotificationsSettings>.Instance;
      ToastContentBuilder tcb = new();

      // The header id is the tool's Name, so toasts from the same tool share one header titled
      // with its display name.
      tcb.AddHeader(args.Name, args.ToolDisplayName, new ToastArguments());

      // Each arm is a discard with a guard on args.Result; any value other than the three known
      // results gives an empty title line.
      string title = args.Result switch {
                        _ when args.Result == ToolResult.Success => Properties.Resources.ToolResultSuccess,
                        _ when args.Result == ToolResult.Cancel => Properties.Resources.ToolResultCancelled,
                        _ when args.Result == ToolResult.Failure => Properties.Resources.ToolResultFailed,
                        _ => ""
                     };
      tcb.AddText(title);

      // Wording for the body text: cancel and failure use the "with warnings" and "with errors"
      // resources, while success reuses the title text.
      string resultTitle = args.Result switch {
                              _ when args.Result == ToolResult.Success => Properties.Resources.ToolResultSuccess,
                              _ when args.Result == ToolResult.Cancel => Properties.Resources.ToolResultCancelledWithWarnings,
                              _ when args.Result == ToolResult.Failure => Properties.Resources.ToolResultFailedWithErrors,
                              _ => ""
                           };

      TimeSpan? elapsed = args.Duration;
      // Null when Duration has no value; otherwise the duration is formatted with a decoded format
      // string and wrapped between a decoded prefix and suffix.
      string elapsedTimeString = !elapsed.HasValue ? null :
                                    StringResourceDecoder.Decrypt("", 57529) +
                                    args.Duration.Value.ToString(StringResourceDecoder.Decrypt("", 57807)) +
                                    StringResourceDecoder.Decrypt("", 58498);

      // The completion time is the current local time, written as weekday, month name, two-digit
      // day, four-digit year and 24-hour clock.
      string messageText = resultTitle + Properties.Resources.SCompletedAt +
                           DateTime.Now.ToString("dddd, MMMM dd, yyyy HH:mm:ss");
      // The elapsed text is appended after a decoded separator only when a duration was available.
      if (!string.IsNullOrEmpty(elapsedTimeString)) {
         messageText = messageText + StringResourceDecoder.Decrypt("", 62210) + elapsedTimeString;
      }

      tcb.AddText(messageText);

      bool isDarkTheme = FrameworkApplication.ApplicationTheme == ApplicationTheme.Dark;
      // If rendering or saving the tool's image throws, CreateLogoImage returns null and a second
      // image named by a decoded string is tried.
      string logoPath = CreateLogoImage(args.Name, isDarkTheme);

      if (logoPath == null) {
         logoPath = CreateLogoImage(StringResourceDecoder.Decrypt("", 59624), isDarkTheme);
      }

      // File.Exists returns false for a null path, so when both attempts fail the toast keeps its
      // default logo.
      if (File.Exists(logoPath)) {
         tcb.AddAppLogoOverride(new Uri(logoPath));
      }

      if (settings.Sounds.PlaySound) {
         bool supportsCustomAudio = true;

         // On one decoded device family, custom audio requires a decoded API contract at version 2
         // or later; without it no custom sound is added.
         if (AnalyticsInfo.VersionInfo.DeviceFamily == StringResourceDecoder.Decrypt("", 58390)) {
            if (!ApiInformation.IsApiContractPresent(StringResourceDecoder.Decrypt("", 62267), 2)) {
               supportsCustomAudio = false;
            }
         }

         if (supportsCustomAudio) {
            // Only success and failure can attach a custom sound; a cancelled run, or a sound file
            // that fails IsValidFile, adds no audio element and records no sound type.
            if (args.Result == ToolResult.Success &&
                !string.IsNullOrEmpty(settings.Sounds.SuccessSound)) {
               string soundPath = settings.Sounds.SuccessSound;

               if (IsValidFile(soundPath)) {
                  // A case-insensitive match against the default path decides which label is
                  // stored in statistics.
                  bool isDefaultSound = string.Equals(soundPath, NotificationsSettings.GetDefaultSuccessSound(),
                                                      StringComparison.OrdinalIgnoreCase);
                  StatisticsManager.SetValue(Properties.Resources.SCategoryNotification, StatisticsPropertyType.NotificationSoundType, isDefaultSound ? "Playing_Default_Failure_Sound" : "Playing_Custom_Failure_Sound");

                  tcb.AddAudio(new Uri(soundPath));
               }
            }

            if (args.Result == ToolResult.Failure &&
                !string.IsNullOrEmpty(settings.Sounds.FailureSound)) {
               string failureSoundPath = settings.Sounds.FailureSound;

               if (IsValidFile(failureSoundPath)) {
                  bool isDefaultSound = string.Equals(failureSoundPath, NotificationsSettings.GetDefaultFailureSound(),
                                                      StringComparison.OrdinalIgnoreCase);
                  StatisticsManager.SetValue(Properties.Resources.SCategoryNotification, StatisticsPropertyType.NotificationSoundType, isDefaultSound ? "Playing_Default_Failure_Sound" : "Playing_Custom_Failure_Sound");

                  tcb.AddAudio(new Uri(failureSoundPath));
               }
            }
         }
      } else {
         // With sounds turned off, an explicit silent audio element mutes the toast rather than
         // leaving its default sound in place.
         ToastAudio audio = new() { Silent = true };
         tcb.AddAudio(audio);

         StatisticsManager.SetValue(Properties.Resources.SCategoryNotification, StatisticsPropertyType.NotificationSoundType, StringResourceDecoder.Decrypt("", 58872));
      }

      tcb.Show();

      // Commits the notification category after the toast is shown; a sound-type value is included
      // only if one of the branches above set it.
      StatisticsManager.CommitProperties(Properties.Resources.SCategoryNotification, false);
   }

   /// <summary>
   /// Each call writes the same decoded file name beside the assembly, so consecutive toasts
   /// overwrite one file; any exception is logged and turned into a null return.
   /// </summary>
   private static string CreateLogoImage(string imageSource, bool isDarkTheme) {
      try {
         string logoFilePath = Path.Combine(Path.GetDirectoryName(typeof(ToolNotificationManager).Assembly.Location), StringResourceDecoder.Decrypt("", 60041));
         SaveBitmapImage(new BitmapImage(imageSource.ToImage(64)), logoFilePath);

         return logoFilePath;
      } catch (Exception ex) {
         Log.Exception(ex);
      }

      return null;
   }

   /// <summary>
   /// Test if the passed in file exists, has an extension and lies in an existing folder
   /// </summary>
   /// <param name="fileName">Name of file to test</param>
   /// <returns>True if the file is valid otherwise false</returns>
   private static bool IsValidFile(string fileName) {
      if (string.IsNullOrWhiteSpace(fileName)) {
         return false;
      }

      if (!File.Exists(fileName)) {
         return false;
      }

      if (!Path.HasExtension(fileName)) {
         return false;
      }

      // Directory.GetParent returns null for a root path; the null-conditional then passes null,
      // and Directory.Exists returns false.
      DirectoryInfo directory = Directory.GetParent(fileName);
      return Directory.Exists(directory?.FullName);
   }

   /// <summary>
   /// Test if the passed in path lies in the excluded notification folder or is marked as a system entry.
   /// </summary>
   /// <param name="fileName">Name of file to test</param>
   /// <returns>True if the path is excluded or marked as system otherwise false</returns>
   private static bool IsSystemFile(string fileName) {
      if (string.IsNullOrWhiteSpace(fileName)) {
         return false;
      }

      // Any path that contains the assembly's folder as a case-insensitive substring counts as
      // excluded without touching the file system.
      if (fileName.Contains(Path.GetDirectoryName(typeof(ToolNotificationManager).Assembly.Location), StringComparison.OrdinalIgnoreCase)) {
         return true;
      }

      try {
         // Opens the path as a DirectoryInfo; only the System attribute decides the result, and
         // any failure while reading attributes or access rules is logged and reported as not
         // system.
         DirectoryInfo     di           = new(fileName);
         bool              isSystemFile = (di.Attributes & FileAttributes.System) != 0;
         DirectorySecurity security     = di.GetAccessControl();
         security.GetAccessRules(true, true, typeof(SecurityIdentifier));

         return isSystemFile;
      } catch (Exception ex) {
         Log.Exception(ex);
         return false;
      }
   }

   /// <summary>
   /// Test to determine if the IO file is a supported audio type.
   /// </summary>
   /// <param name="fileName">File to test</param>
   /// <returns>True if the file is a supported audio file type otherwise false</returns>
   private static bool IsSupportedAudioType(string fileName) {
      try {
         string extension = Path.GetExtension(fileName);

         // Path.GetExtension includes the leading dot, so entries in SupportedAudioTypes must use
         // that form to match; case is ignored.
         return NotificationsSettings.SupportedAudioTypes.Any(audioType => string.Equals(audioType, extension, StringComparison.OrdinalIgnoreCase));
      } catch (Exception) {
         return false;
      }
   }

   /// <summary>
   /// Encodes the bitmap as a single-frame PNG; FileMode.Create creates or truncates the file, and
   /// the using block closes the stream before the toast reads it.
   /// </summary>
   private static void SaveBitmapImage(BitmapImage bi, string fileName) {
      PngBitmapEncoder enc     = new();
      BitmapEncoder    encoder = enc;
      encoder.Frames.Add(BitmapFrame.Create(bi));

      using (FileStream outStream = new(fileName, FileMode.Create)) {
         encoder.Save(outStream);
      }
   }
}
