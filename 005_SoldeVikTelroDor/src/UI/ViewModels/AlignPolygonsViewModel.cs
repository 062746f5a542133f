/*
 * Sets up five parameter pages for the align-polygons tool: input and baseline feature pickers, an
 * output dataset picker, a maximum-distance page and an ID-field page, each fed from a tool
 * parameter looked up by a ParameterNames constant.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;
using static SoldeVik.TelroDor.Tools.AlignPolygons.AlignPolygonsTool;
using SoldeVik.TelroDor.Tools.AlignPolygons;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class AlignPolygonsViewModel : ToolViewModel<AlignPolygonsTool>
  {
    public AlignPolygonsViewModel(AlignPolygonsTool tool, IMapHolder mapSource)
      : base(tool, mapSource)
    {
      // The distance page takes the parameter untyped from the indexer, while the ID-field page
      // also gets the tool's current IdField name, which is null when no IdField is set.
      AddPages(new ParameterPageViewModel[]
      {
        new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(AlignPolygonsTool.ParameterNames.InputFeatures), mapSource)
        {
          ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
        },
        new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(AlignPolygonsTool.ParameterNames.BaselineFeatures), mapSource)
        {
          ChangedByStatisticsProperty = StatisticsPropertyType.BaselineDataPathChangedBy
        },
        new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(AlignPolygonsTool.ParameterNames.OutputFeatures), tool.Name),
        new DistanceSelectorViewModel(tool.Parameters[AlignPolygonsTool.ParameterNames.MaxDistance]),
        InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(AlignPolygonsTool.ParameterNames.IdFieldName), tool.IdField?.FieldName)
      });
    }
  }
}
