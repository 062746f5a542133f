/*
 * Defines a command that opens the total catalog and records a statistics entry under its ID each
 * time it runs.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.View.SmartCatalog
{
  public class TotalCatalogItem : BaseCommandItem
  {
    public TotalCatalogItem()
    {
      this.ID = nameof(TotalCatalogItem);
      this.Caption = "";
      this.Description = "";
    }

    protected override Task Invoke()
    {
      try
      {
        TotalCatalog.Open();
        return Task.CompletedTask;
      }
      finally
      {
        // Because this runs in finally, the entry is recorded even when TotalCatalog.Open throws.
        SingletonHolder2265.RecordEnd(this.ID, false, new StatisticsPropertyType[0]);
      }
    }
  }
}
