/*
 * Sets up the attract-features tool's parameter pages in the same shape as the align-polygons view
 * model, with one extra page, an enum selector for the BaselineCrossingOption parameter. Every
 * page is bound to a parameter fetched through a ParameterNames constant.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;
using static SoldeVik.TelroDor.Tools.AttractFeatures.AttractFeaturesTool;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.AttractFeatures;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class AttractFeaturesViewModel : ToolViewModel<AttractFeaturesTool>
  {
    public AttractFeaturesViewModel(AttractFeaturesTool tool, IMapHolder mapSource)
      : base(tool, mapSource)
    {
      // The enum selector has ShowItemsToolTip turned off, and the ID-field page receives
      // tool.IdField?.FieldName, which is null when the tool has no IdField yet.
      AddPages(new ParameterPageViewModel[]
      {
        new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(AttractFeaturesTool.ParameterNames.InputFeatures), mapSource)
        {
          // The input and baseline pickers differ only in the wrapped parameter and the
          // StatisticsPropertyType set on ChangedByStatisticsProperty.
          ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
        },
        new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(AttractFeaturesTool.ParameterNames.BaselineFeatures), mapSource)
        {
          ChangedByStatisticsProperty = StatisticsPropertyType.BaselineDataPathChangedBy
        },
        new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(AttractFeaturesTool.ParameterNames.OutputFeatures), tool.Name),
        new DistanceSelectorViewModel(tool.Parameters[AttractFeaturesTool.ParameterNames.MaxDistance]),
        new EnumSelectorViewModel<BaselineCrossingOption>(tool.Parameters.GetValue<EnumValueParameter<BaselineCrossingOption>>(AttractFeaturesTool.ParameterNames.BaselineCrossingOption))
        {
          ShowItemsToolTip = false
        },
        InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(AttractFeaturesTool.ParameterNames.IdFieldName), tool.IdField?.FieldName)
      });
    }
  }
}
