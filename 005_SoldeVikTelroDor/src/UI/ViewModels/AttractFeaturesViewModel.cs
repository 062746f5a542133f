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
      ParameterPages = new ParameterPageViewModel[]
      {
        new DataSourceSelectorViewModelEx(tool.Data, mapSource)
        {
          ParameterChangedBy = StatisticsPropertyType.InputDataPathChangedBy
        },
        new FeatureSelectorViewModel(tool.Data, FGUtil.GetFeatureSelectorTargetForLayeredParam(tool)),
        new DataSourceSelectorViewModelEx(tool.BaselineData, mapSource)
        {
          ParameterChangedBy = StatisticsPropertyType.BaselineDataPathChangedBy
        },
        new DistanceSelectorViewModel(tool.MaxSearchDistance)
        {
          ShowOverrideUnitOption = false,
          ShowSearchOptions = false
        },
        new EnumSelectorViewModel<BaselineCrossingOption>(tool.BaselineCrossingOption)
        {
          ShowDescription = false
        },
        new FieldSelectorViewModelEx(tool.NameField, tool.NameIdField?.Name)
      };
    }
  }
}
