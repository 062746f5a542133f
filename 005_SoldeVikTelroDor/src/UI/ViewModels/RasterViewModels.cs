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
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceMultipleSelectorViewModel(tool.ToolParameters.GetValue<IDataSourceCollection2>(RasterStatisticsTool.NameInputPointFeatures), mapSource) { NotifyStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new RasterValuesOutputFieldsSelectorViewModel(tool.ToolParameters.GetValue<IParameterSet<CaseInsensitiveKey>>(RasterStatisticsTool.NameNameVariations), false),
                new DataSourceSelectorViewModelEx(tool.ToolParameters.GetValue<IDataSourceCollection2>(RasterStatisticsTool.NameOutputFeatures), mapSource, null) { NotifyStatistics = StatisticsPropertyType.OutputDataPathChangedBy }
            };
            
            this.initiateParameterPages(parameters);
        }
    }
    
    public class ExtractRasterZonalStatisticsViewModel : ToolViewModel<ExtractRasterZonalStatisticsUITool>
    {
        public ExtractRasterZonalStatisticsViewModel(ExtractRasterZonalStatisticsUITool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            var toolParameters = tool.ToolParameters;
            
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(toolParameters.GetValue<IDataSourceCollection2>(ExtractRasterZonalStatisticsUITool.Parameters.InputRasterParamName), mapSource, null) { NotifyStatistics = StatisticsPropertyType.InputRasterChangedBy },
                new DataSourceSelectorViewModelEx(toolParameters.GetValue<IDataSourceCollection2>(ExtractRasterZonalStatisticsUITool.Parameters.InputLayerParamName), mapSource, null) { NotifyStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new OutputFileOrFolderSelectorViewModel(mapSource, toolParameters.GetValue<EnumValueParameter<RasterStatisticsOutputType>>(ExtractRasterZonalStatisticsUITool.Parameters.OutputFileOrFolderParamName),
                    toolParameters.GetValue<IDatasetSource>(ExtractRasterZonalStatisticsUITool.Parameters.CreateOneTableForEachZoneParamName), toolParameters.GetValue<IFieldParameter>(ExtractRasterZonalStatisticsUITool.Parameters.MaxCharsInFileNameParamName), tool.GetDefaultOutputFile()),
                new StatisticsSettingsViewModel(toolParameters.GetValue<IParameterSet<StatisticsParameter>>(ExtractRasterZonalStatisticsUITool.Parameters.BandIndexParamName), false)
            };
            
            this.initiateParameterPages(parameters);
        }
    }
}
