/*
 * Gathers report parts from a fixed list of builders and packs them into one ReportSection with a
 * path suffix. Builders are awaited one at a time in list order, and null parts are dropped. The
 * owner's backup directory is read once at construction and appended to the suffix when it is set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.ErrorReporting
{
  public class ToolErrorReportGenerator
  {
    private readonly string _targetDirectory;
    private readonly IReportPartBuilder[] _builders;

    public ToolErrorReportGenerator(ComponentEventArgs args)
    {
      // A null args or owner leaves this null, so GenerateReport then keeps the plain suffix.
      _targetDirectory = args?.Owner?.TargetBackupDirectory;

      _builders = new IReportPartBuilder[]
      {
        new ReportPartBuilderButtonClickParent(false),
        new ReportPartBuilderButtonClick(args),
        new ReportPartBuilderUserInputs("Tool", args?.Owner),
        new ReportPartBuilderToolEnvironment(),
        new ReportPartBuilderLayerProperties(),
        new ReportPartBuilderAppInfo()
      };
    }

    public async Task<ReportSection> GenerateReport()
    {
      List<ReportItem> parts = new List<ReportItem>();
      foreach (IReportPartBuilder builder in _builders)
      {
        ReportItem part = await builder.GetReportPart();
        if (part != null)
          parts.Add(part);
      }

      string partSuffix = Tasks.ReportPartHelper.GetReportPartSuffix();
      // Path.Combine returns the directory alone if it is an absolute path, so the helper's suffix
      // would then be dropped.
      if (!string.IsNullOrEmpty(_targetDirectory))
        partSuffix = System.IO.Path.Combine(partSuffix, _targetDirectory);

      ReportSection report = new ReportSection();
      ReportSection.SetReportPartSuffix(report, partSuffix);
      ReportSection.AddReportParts(report, parts);

      return report;
    }
  }
}
