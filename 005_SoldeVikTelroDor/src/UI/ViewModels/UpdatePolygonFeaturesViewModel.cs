using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.UpdatePolygonFeatures;

namespace SoldeVik.TelroDor.UI.ViewModels;
public sealed class UpdatePolygonFeaturesViewModel : ToolViewModel<UpdatePolygonFeaturesTool>
{
    public UpdatePolygonFeaturesViewModel(UpdatePolygonFeaturesTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        Pages = new ParameterPageViewModel[]
        {
            new DataSourceSelectorViewModelEx(tool.Input, mapSource)
                { AlteredBy = StatisticsPropertyType.InputDataPathChangedBy },
            new ParameterDescriptionViewModel(tool.Template,Resources.LayerDataSourceStatistics_StatisticsInputDataDescription),
            new DataSourceSelectorViewModelEx(tool.Overlay, mapSource)
                { AlteredBy = StatisticsPropertyType.OverlayDataPathChangedBy },
            new DistanceSelectorViewModel(tool.Tolerance) 
                { IsOptional=false },
        };
    }
}
