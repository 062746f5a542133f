/*
 * Sets up four parameter pages for the constrained Thiessen-polygon tool: an input features
 * picker, a constraining features picker, an output feature-class picker and an ID-field page,
 * each bound to the tool parameter named by a ParameterNames constant.
 */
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
      AddPages(new ParameterPageViewModel[]
      {
        new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(ConstrainedThiessenPolygonsTool.ParameterNames.InputFeatures), mapSource)
        {
          // The constraint picker uses OverlayDataPathChangedBy where this one uses
          // InputDataPathChangedBy, the output picker is given ToolNameToGenerateDefaultPath
          // rather than tool.Name, and tool.IdField?.FieldName passes null when no IdField is set.
          ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
        },
        new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(ConstrainedThiessenPolygonsTool.ParameterNames.InputConstrainFeatures), mapSource)
        {
          ChangedByStatisticsProperty = StatisticsPropertyType.OverlayDataPathChangedBy
        },
        new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(ConstrainedThiessenPolygonsTool.ParameterNames.OutputFeatureClass), ConstrainedThiessenPolygonsTool.ToolNameToGenerateDefaultPath),
        InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(ConstrainedThiessenPolygonsTool.ParameterNames.IdFieldName), tool.IdField?.FieldName)
      });
    }
  }
}
