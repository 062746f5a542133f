/*
 * Shared base for the dispersal tools. It holds the settings, the field indexes to copy, the input
 * and output feature classes with their field names, and the counters that drive progress
 * reporting. Subclasses implement Execute and call AdvanceProgress once for each written row.
 */
using System.Collections.Generic;

using ArcGIS.Core.Data;

using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
  internal abstract class DispersePointsToolBase
  {
    protected readonly DispersePointsSettings Source;
    protected long FeatureCount;
    protected long ProcessedCount;
    protected List<int> CopyFieldIndexes;
    protected const string OrigOidFieldName = "ORIG_OID";
    protected const string NewOidFieldName = "NEW_OID";
    protected const int ProgressInterval = 100;

    public abstract void Execute (
      ICancelTracker cancelTracker,
      IToolMessages toolMessages = null);

    public DispersePointsToolBase (DispersePointsSettings settings, List<int> copyFieldIndexes)
    {
      Source = settings;
      CopyFieldIndexes = copyFieldIndexes;
    }

    public FeatureClass InputClass { get; set; }

    public FeatureClass OutputClass { get; set; }

    public string OidFieldName { get; set; }

    public string XFieldName { get; set; }

    public string YFieldName { get; set; }

    protected virtual void AdvanceProgress (ICancelTracker cancelTracker)
    {
      ProcessedCount++;
      cancelTracker.Step();
      // Step runs for every row, while the text message is refreshed only every 100 rows, for
      // example at 100 and 200.
      if (ProcessedCount % ProgressInterval == 0)
      {
        cancelTracker.SetMessage(string.Format(StringResourceDecoder.Decrypt("", 62634), ProcessedCount, FeatureCount));
      }
    }

    protected static double SquaredDistance (double x1, double y1, double x2, double y2)
    {
      // Squared Euclidean distance with no square root, so callers must compare it against a
      // squared threshold.
      return (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
    }
  }
}
