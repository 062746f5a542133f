using ArcGIS.Desktop.Framework;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;
using static SoldeVik.TelroDor.Tools.ConstrainedThiessenPolygons.ConstrainedThiessenPolygonsTool;
using SoldeVik.TelroDor.Tools.ConstrainedThiessenPolygons;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public class ConstrainedThiessenPolygonsViewModel : ToolViewModel<ConstrainedThiessenPolygonsTool>
  {
    public ConstrainedThiessenPolygonsViewModel(ConstrainedThiessenPolygonsTool tool, IMapHolder mapSource)
      : base(tool, mapSource)
    {
      ParameterPages = new ParameterPageViewModel[]
      {
        new DataSourceSelectorViewModelEx(tool.Data, mapSource)
        {
          ParameterChangedBy = StatisticsPropertyType.InputDataPathChangedBy
        },
        new FeatureSelectorViewModel(tool.Data, "Source Features"),
        new DataSourceSelectorViewModelEx(tool.ConstraintFeatures, mapSource)
        {
          ParameterChangedBy = StatisticsPropertyType.OverlayDataPathChangedBy
        },
        new FieldSelectorViewModelEx(tool.IdField, tool.DefaultIdField.Name)
      };
    }
  }
}
