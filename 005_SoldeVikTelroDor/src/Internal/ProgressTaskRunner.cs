/*
 * Runs an action on ArcGIS Pro's queued worker thread while a progress dialog is shown. The action
 * receives a ProgressTracker built over the dialog's cancelable progressor, so it can report
 * progress and see cancellation. The tracker, progressor source and dialog are disposed in that
 * order once the task ends, even when it throws.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
  internal static class ProgressTaskRunner
  {
    internal static async Task RunWithProgressAsync(string title, string message, Func<ICancelTracker, Task> action)
    {
      // A null action returns at once, so no dialog is shown.
      if (action == null)
        return;
      using (ProgressDialog dialog = new ProgressDialog(title, message, false))
      using (CancelableProgressorSource source = new CancelableProgressorSource(dialog))
      {
        CancelableProgressor progressor = source.Progressor;
        using (ProgressTracker tracker = new ProgressTracker(progressor))
        {
          // The progressor ties the dialog to the queued task, and an exception from the action
          // surfaces here after disposal.
          await QueuedTask.Run(() => action(tracker), progressor, TaskCreationOptions.None);
        }
      }
    }

    internal static string FindMatchingEntry()
    {
      // The result is null when no argument matches and also when reading the arguments throws.
      try
      {
        string[] entries = Environment.GetCommandLineArgs();
        if (entries == null)
          return null;
        for (int index = 0; index < entries.Length; index++)
        {
          string entry = entries[index];
          if (entry.StartsWith("", StringComparison.OrdinalIgnoreCase))
            return entry.Replace("", "", StringComparison.OrdinalIgnoreCase);
        }
        return null;
      }
      catch
      {
        return null;
      }
    }
  }
}
