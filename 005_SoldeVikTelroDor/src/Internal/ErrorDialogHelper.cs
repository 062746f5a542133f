/*
 * Builds an error report for a failed component event and shows it in the report window. If
 * building or showing the report throws, the exception is logged and its text appears in a warning
 * message dialog for the given context.
 */
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.UI.ErrorReporting;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal
{
  internal static class ErrorDialogHelper
  {
    public static async Task ShowErrorDialogAsync(object context, ComponentEventArgs args)
    {
      string exceptionMessage = null;
      try
      {
        ToolErrorReportGenerator errorReportGenerator = new ToolErrorReportGenerator(args);
        ReportSection report = await errorReportGenerator.GenerateReport();

        ErrorReportWindow.Current.Show(report);
      }
      catch (Exception ex)
      {
        Global.Log(ex, "SomethingWentWrong", new object[] { Global.GetMessages(args.HostingException) });

        exceptionMessage = ex.AsString();
      }

      // The message stays null when the report was shown, so the fallback dialog appears only
      // after a failure that produced non-empty text.
      if (!string.IsNullOrEmpty(exceptionMessage))
        await DialogCoordinator.Instance.ShowMessageAsync(context, "Warning: Error in the add-in", Resources.AppStrings.SomethingWentWrong(exceptionMessage));
    }
  }
}
