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
        new OutputPageViewModel(tool.OutputOption, tool.OutputData, mapSource),
        new DistanceSelectorViewModel(tool.MaxSearchDistance)
        {
          ShowOverrideUnitOption = false,
          ShowSearchOptions = false
        },
        new FieldSelectorViewModelEx(tool.NameField, tool.NameIdField?.Name)
      };
    }
  }
}
