using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.ArcGISPro.SmartCatalog;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.View.SmartCatalog
{
  public class TotalCatalogItem : BaseCommandItem
  {
    public TotalCatalogItem()
    {
      this.Caption = "";
      this.ToolTip = "";
      this.SmallImage = StatisticsImages.TotalCatalogSmall;
      this.LargeImage = StatisticsImages.TotalCatalogLarge;
      this.Group = CommandGroups.Statistics;
      this.Header = "";
      this.ParentMenuHeader = "";
    }

    protected override Task Invoke()
    {
      try
      {
        TelroDorButton.AllStatisticsDataTask = false;
        TotalCatalogPane.Open();
        return Task.CompletedTask;
      }
      finally
      {
        TelroDorButton.StatisticsWindow(this.Caption, false, new StatisticsPropertyType[0]);
      }
    }
  }
}
