/*
 * Hooks the ArcGIS Pro module lifecycle to redirect two library loads to the copies installed next
 * to the host framework, to turn completed geoprocessing and in-module tool runs into
 * notifications and usage statistics, and to count map tool activations. Statistics and
 * notifications are gated by a license feature and by the shared NotificationsSettings singleton,
 * which is also saved at shutdown. AssemblyResolver works only after TryToLoadInstalledLibraries
 * has subscribed it, and ActiveToolChanged needs MapToolIDs to be assigned first.
 */
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.ArcGISPro.Notifications;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.History;
// ReSharper disable InconsistentNaming

namespace SoldeVik.TelroDor.ArcGISPro
{
  public sealed partial class TelroDorModule : ArcGIS.Desktop.Framework.Contracts.Module
  {
    #region MapOrScene Tool IDs

    /// <summary>
    /// Maps a tool ID to the statistics key counted when that tool becomes active; it stays null
    /// until assigned.
    /// </summary>
    public static IReadOnlyDictionary<string, string> MapToolIDs { get; private set; } = null;

    #endregion MapOrScene Tool IDs

    /// <summary>
    /// Tool ID from the previous activation event, used to avoid counting the same tool twice in a
    /// row.
    /// </summary>
    private string _lastTool = null;

    /// <summary>
    /// Static, so one flag is shared by the whole process; the setter does nothing beyond storing
    /// it.
    /// </summary>
    static bool _isBusy = false;
    public static bool IsBusy
    {
      get { return _isBusy; }
      set
      {
        _isBusy = value;
      }
    }

    #region Constructeur/destructor

    public TelroDorModule() : base()
    {
    }

    #endregion

    #region Toolbar/menu assembly resolver

    static void TryToLoadInstalledLibraries()
    {
      var root = AppDomain.CurrentDomain;

      // Removing the handler before adding it keeps repeated calls from subscribing the resolver
      // more than once.
      root.AssemblyResolve -= AssemblyResolver;
      root.AssemblyResolve += new ResolveEventHandler(AssemblyResolver);
    }

    static Assembly AssemblyResolver(object sender, ResolveEventArgs args)
    {
      Assembly ret = null;
      var name = args.Name;

      //if targeting handled assemblies
      if (!name.Contains("Microsoft.Xaml.Behaviors,", StringComparison.OrdinalIgnoreCase) && !name.Contains("Microsoft.Web.WebView2.Wpf", StringComparison.OrdinalIgnoreCase))
        return null;

      // Requests for satellite resource assemblies fall through to the default lookup.
      if (name.Contains(".resources"))
        return null;

      // When no installed copy exists, the later comparison with a non-null requested version is
      // false, so nothing is redirected.
      Version currentAssemblyVersion = GetVersionData(name);

      Log.Info("Resolving {Name}", name);

      // Captures one to four dot-separated numbers after "Version=" in the requested full name.
      var reg = new Regex(@"Version=(?<version>\d+(\.\d+){0,3})", RegexOptions.IgnoreCase);

      try
      {
        // If the name has no version, the empty capture makes Version.Parse throw, and the catch
        // below returns null.
        var version = Version.Parse(reg.Match(name).Groups["version"].Value);
        if (currentAssemblyVersion > version)
        {
          name = reg.Replace(name, "Version=" + currentAssemblyVersion.ToString());

          Log.Info("Loading {Name}", name);

          ret = Assembly.Load(new AssemblyName(name));

          if (ret != null)
            Log.Info("Loading {Name}", name);
          else
            Log.Warning("Could not load " + name + ".");

          return ret;
        }
      }
      catch (Exception ex)
      {
        Log.Warning("Could not resolve assembly." + Environment.NewLine, ex);
      }

      return null;
    }

    // The version of the library installed beside the host's framework (none when it isn't there).
    static Version GetVersionData(string name)
    {
      var file = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ArcGIS.Desktop.Framework.Contracts.Module).Assembly.Location), new AssemblyName(name).Name + ".dll");

      return System.IO.File.Exists(file) ? AssemblyName.GetAssemblyName(file).Version : null;
    }

    #endregion Toolbar/menu assembly resolver

    #region Module Members

    protected override void Uninitialize()
    {
      try
      {
        Log.Info($"{this.GetType().ToString()} Uninitialize START");

        // The keyboard hook is disposed before the events are unsubscribed, and a failure in
        // either skips the rest of this block but not the settings save below.
        KeyboardHook.Current.Dispose();

        UnsubscribeEvents();
      }
      catch (Exception ex)
      {
        Log.Error(ex, $"{this.GetType().ToString()} Uninitialize failed");
      }
      finally
      {
        Log.Info($"{this.GetType().ToString()} Uninitialize END");
      }

      try
      {
        // Kept in a separate try so that saving the notification settings still runs when the
        // cleanup above throws.
        if (ToolCustomizer.IsCustomizable(Utilities.XtSingleton<NotificationsSettings>.Instance))
        {
          ToolCustomizer.Save(Utilities.XtSingleton<NotificationsSettings>.Instance);
        }
      }
      catch (Exception ex) { Log.Error(ex, "Exception"); }
    }

    protected override System.Func<Task> ExecuteCommand(string id)
    {//this method is called for each button pressed in the module
      try
      {
        Log.Info($"Request {id}...");
        // The delegate comes from Run; the "enqueued" line in finally is logged when this method
        // returns, before the host invokes the delegate, and it is logged even if Run throws.
        return this.Run(id);
      }
      finally
      {
        Log.Info($"Request {id} enqueued");
      }
    }

    #endregion Module Members

    #region UPDATE NOTES CHECKER

    public static void CheckUpdateInfo()
    {
      try
      {
        // With an active map view, the release-notes title is shown in the cursor only when notes
        // may be shown and are found, and the pane is refreshed either way; otherwise the pane is
        // cleared.
        if (Once.IsMapViewActive)
        {
          if (Once.CanShowUpdateNotes && Once.TryGetReleaseNotes(out ProjectMetadata releaseNotes))
          {
            Once.UpdateNotes = releaseNotes.Description;
            MapCursor.MessageCursor(releaseNotes.Title);
          }

          NotesPane.UpdateNotesOnDock();
        }
        else
        {
          NotesPane.NotesClear();
        }
      }
      catch (Exception ex) { Log.Exception(ex, "Exception"); }
    }

    #endregion UPDATE NOTES CHECKER

    private void GpToolRun(GPExecuteToolEventArgs args)
    {
      try
      {
        if (!LicenseManager.Current.IsFeatureEnabled("GpToolsNotifications", true)) return;

        if (!Utilities.XtSingleton<NotificationsSettings>.Instance.Show.ForGeoprocessingTools) return;

        // Only tool names containing the product marker are handled, and only the completion
        // event, not the start.
        if (!args.ToolName.Contains("SoldeVik") || args.IsStarting) return;

        var result = args.Result;

        var runInfo = new ToolRunInfo();
        // Falls back to the current UTC tick count when the tool returned no value, so the name
        // still differs between runs.
        runInfo.Name = "GpTool_" + (result.ReturnValue ?? DateTime.UtcNow.Ticks.ToString());
        runInfo.Description = result.ReturnValue;
        runInfo.ToolDisplayName = "SoldeVik";
        // Failure takes precedence over cancel, which takes precedence over success.
        runInfo.Result = result.IsFailed
          ? ToolResult.Failure
          : result.IsCanceled ? ToolResult.Cancel : ToolResult.Success;
        // Null when no ProcessStop message was produced.
        runInfo.Message = result.Messages.FirstOrDefault(m => m.Type == GPMessageType.ProcessStop)?.Text;

        StatisticsManager.IncreaseValue("GeoprocessingNotifications", StatisticsPropertyType.Click);
        StatisticsManager.IncreaseValue("GeoprocessingNotifications", StatisticsPropertyType.NotificationSource, "SoldeVik");
        StatisticsManager.IncreaseValue("GeoprocessingNotifications", StatisticsPropertyType.RunResult, runInfo.Result);

        // Canceled runs are still counted in the statistics above but raise no notification.
        if (!result.IsCanceled)
        {
          runInfo.Show();
        }
      }
      catch (Exception ex)
      {
        Log.Exception(ex, "Exception");
      }
    }

    private static void TrackProjectEvent(ExecutionResultEventArgs2 args)
    {
      try
      {
        if (!LicenseManager.Current.IsFeatureEnabled("ToolsNotifications", true)) return;

        if (!Utilities.XtSingleton<NotificationsSettings>.Instance.Show.ForXToolsProTools) return;

        var knownCategories = new HashSet<string>();
        knownCategories.Add(LocalResources.NotificationToolNameSurfaceMetersCaption);
        knownCategories.Add(LocalResources.NotificationToolNamePlanMetersCaption);
        knownCategories.Add(LocalResources.NotificationToolNameUnderwaterMetersCaption);
        knownCategories.Add(LocalResources.NotificationToolNameProximityOverheadPowerLinesCaption);
        knownCategories.Add(LocalResources.NotificationToolNameProximityUndergroundPowerLinesCaption);

        // An exact match with one of these captions ends processing with no statistics and no
        // notification.
        if (knownCategories.Contains(args.Result.Tool.Name)) return;

        var toolName = args.Result.Tool.Name;
        // Names ending in "(ClosedReport)" or in either proximity caption are grouped under
        // "ProximityTools", e.g. "Survey (ClosedReport)"; any other name is its own category.
        var categoryId = toolName.EndsWith("(ClosedReport)")
            || toolName.EndsWith(LocalResources.NotificationToolNameProximityOverheadPowerLinesCaption)
            || toolName.EndsWith(LocalResources.NotificationToolNameProximityUndergroundPowerLinesCaption)
            ? "ProximityTools"
            : toolName;

        StatisticsManager.IncreaseValue("ToolNotifications", StatisticsPropertyType.Click);
        StatisticsManager.IncreaseValue("ToolNotifications", StatisticsPropertyType.NotificationSource, "Notifications");
        StatisticsManager.IncreaseValue("ToolNotifications", StatisticsPropertyType.RunResult, args.Result.Status);

        // Statistics are recorded for every status, but only success and failure produce a
        // notification.
        if (args.Result.Status == ToolResult.Success || args.Result.Status == ToolResult.Failure)
        {
          var runInfo = new ToolRunInfo();
          runInfo.Name = args.Result.Tool.Name;
          runInfo.Description = args.Result.Tool.DisplayName;
          runInfo.ToolDisplayName = categoryId;
          runInfo.Result = args.Result.Status;
          runInfo.Duration = args.Result.Elapsed;
          runInfo.Show();
        }
      }
      catch (Exception ex) { Log.Exception(ex, "Exception"); }
    }

    static void SaveToPng(BitmapImage img, string path)
    {
      var enc = new System.Windows.Media.Imaging.PngBitmapEncoder();
      enc.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(img));
      // FileMode.Create overwrites an existing file at the path, and the single frame is written
      // as PNG.
      using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Create))
        enc.Save(stream);
    }

    private static void ValidateLicense()
    {
      var license = LicenseManager.Current;

      // Nothing is done without a license or a product; activated or expired licenses are left as
      // they are, and activation errors are swallowed.
      if (license?.Product == null) return;

      if (license.IsActivated || license.IsExpired) return;

      try
      {
        license.Activate();
      }
      catch (Exception) { }
    }

    //queued when any tool becomes the active tool
    private void ActiveToolChanged(ToolEventArgs args)
    {
      var currentTool = args.CurrentID;
      var previousTool = args.PreviousID;

      // Events with no current tool leave _lastTool unchanged.
      if (string.IsNullOrEmpty(currentTool)) return;

      // A click is counted when the tool differs from the last one and either a previous tool is
      // reported or no tool was seen yet; e.g. the first activation counts even with an empty
      // previous ID.
      if ((!string.IsNullOrEmpty(previousTool) || _lastTool == null) && currentTool != _lastTool)
      {
        if (MapToolIDs.TryGetValue(currentTool, out var unprocessedlastTool))
        {
          StatisticsManager.IncreaseValue(unprocessedlastTool, StatisticsPropertyType.Click);
          // Commits the counter for that key immediately with the flag set to false.
          StatisticsManager.CommitProperties(unprocessedlastTool, false);
        }
      }

      // Updated even when nothing was counted, so re-activating the same tool is not counted.
      _lastTool = currentTool;
    }

    #region Diagnostics

    internal class LoggerParameters : ILoggerParameters
    {
      public string CompanyName => "PelroRel";
      public string ModuleName => "SoldeVikTrial";

      /// <summary>
      /// Both the log folder and the registry key path are built from the two names above, and
      /// debug logging is fixed off.
      /// </summary>
      public string LogsFolder => $@"{CompanyName}\{ModuleName}\Logs";
      public string LogFileName => "TelroDor.log";
      public string RegistryKey => $@"HKEY_CURRENT_USER\Software\{CompanyName}\{ModuleName}\Addins";
      public string EnabledValueName => "Enabled";
      public bool Debug => false;
    }

    #endregion Diagnostics
  }
}
