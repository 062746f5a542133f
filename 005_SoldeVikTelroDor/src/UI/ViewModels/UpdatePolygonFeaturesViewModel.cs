/*
 * View model for the polygon-update tool whose constructor builds its parameter pages, each bound
 * to the tool parameter of the same name: an input-features selector tied to the map, an output
 * feature class whose default path is generated from the tool name, an overlay-features selector,
 * and a tolerance distance selector. The input and overlay selectors get different statistics
 * property types, and the tolerance page has AllowEmpty set to false.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.UpdatePolygonFeatures;

namespace SoldeVik.TelroDor.UI.ViewModels;
public sealed class UpdatePolygonFeaturesViewModel : ToolViewModel<UpdatePolygonFeaturesTool>
{
    public UpdatePolygonFeaturesViewModel(UpdatePolygonFeaturesTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        AddPages(new ParameterPageViewModel[]
        {
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(UpdatePolygonFeaturesTool.ParameterNames.InputFeatures), mapSource)
                { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
            new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(UpdatePolygonFeaturesTool.ParameterNames.OutputFeatureClass), UpdatePolygonFeaturesTool.ToolNameToGenerateDefaultPath),
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(UpdatePolygonFeaturesTool.ParameterNames.OverlayFeatures), mapSource)
                { ChangedByStatisticsProperty = StatisticsPropertyType.OverlayDataPathChangedBy },
            new DistanceSelectorViewModel(tool.Parameters[UpdatePolygonFeaturesTool.ParameterNames.Tolerance]) 
                { AllowEmpty=false },
        });
    }
}
