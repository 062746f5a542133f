/*
 * Builds the pages for two raster tools: one extracts raster values at point features, the other
 * computes zonal statistics over features. The first passes its pages straight to AddPages as
 * arguments, and the second collects them in an array first. Both mark raster inputs with
 * InputRasterChangedBy and feature inputs with InputDataPathChangedBy.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ExtractRasterZonalStatistics;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class ExtractRasterValuesViewModel : ToolViewModel<RasterStatisticsTool>
    {
        public ExtractRasterValuesViewModel(RasterStatisticsTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // The pages run in this order: the raster datasets (several may be chosen), a set of
            // name variations keyed by CaseInsensitiveKey, and a single point-feature source.
            AddPages(
                new DataSourceMultipleSelectorViewModel(tool.Parameters.GetValue<IDataSourceCollection2>(RasterStatisticsTool.NameInputRasterDatasets), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputRasterChangedBy },
                new ParametersSelectorViewModel<CaseInsensitiveKey>(tool.Parameters.GetValue<IParameterSet<CaseInsensitiveKey>>(RasterStatisticsTool.NameNameVariations), false),
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(RasterStatisticsTool.NameInputPointFeatures), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy });
        }
    }
    
    public class ExtractRasterZonalStatisticsViewModel : ToolViewModel<ExtractRasterZonalStatisticsUITool>
    {
        public ExtractRasterZonalStatisticsViewModel(ExtractRasterZonalStatisticsUITool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            var toolParameters = tool.Parameters;
            
            // The two input lookups are keyed by resource strings that hold the parameters'
            // display names, so they depend on those resource values matching the names the tool
            // registered. The remaining lookups use literals that contain spaces and a colon. The
            // output type page gets the map holder, the zone geometry source, the base location
            // field and tool.Name.
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(toolParameters.GetValue<IDataSourceCollection2>(SoldeVik.TelroDor.Tools.Properties.Resources.RasterZonalStatisticsBaseTool_InputRasterParameterDisplayName), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputRasterChangedBy },
                new DataSourceSelectorViewModelEx(toolParameters.GetValue<IDataSourceCollection2>(SoldeVik.TelroDor.Tools.Properties.Resources.RasterZonalStatisticsBaseTool_InputFeaturesParameterDisplayName), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new UI.Tools.ExtractRasterZonalStatistics.RasterStatisticsOutputTypeViewModel(mapSource, toolParameters.GetValue<EnumValueParameter<RasterStatisticsOutputType>>("RasterStatisticsOutput"),
                    toolParameters.GetValue<IDatasetSource>("Zone Geometries"), toolParameters.GetValue<IFieldParameter>("Statistics: Generated Base Location"), tool.Name),
                new ParametersSelectorViewModel<StatisticsParameter>(toolParameters.GetValue<IParameterSet<StatisticsParameter>>("StatisticsParameters"), false)
            };
            
            AddPages(parameters);
        }
    }
}
