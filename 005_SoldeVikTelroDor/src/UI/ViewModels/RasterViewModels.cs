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
            var toolParameters = tool.ToolParameters;
            
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(toolParameters.GetValue<IDataSourceCollection2>(ExtractRasterZonalStatisticsUITool.Parameters.InputRasterParamName), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputRasterChangedBy },
                new DataSourceSelectorViewModelEx(toolParameters.GetValue<IDataSourceCollection2>(ExtractRasterZonalStatisticsUITool.Parameters.InputLayerParamName), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new OutputFileOrFolderSelectorViewModel(mapSource, toolParameters.GetValue<EnumValueParameter<RasterStatisticsOutputType>>(ExtractRasterZonalStatisticsUITool.Parameters.OutputFileOrFolderParamName),
                    toolParameters.GetValue<IDatasetSource>(ExtractRasterZonalStatisticsUITool.Parameters.CreateOneTableForEachZoneParamName), toolParameters.GetValue<IFieldParameter>(ExtractRasterZonalStatisticsUITool.Parameters.MaxCharsInFileNameParamName), tool.GetDefaultOutputFile()),
                new StatisticsSettingsViewModel(toolParameters.GetValue<IParameterSet<StatisticsParameter>>(ExtractRasterZonalStatisticsUITool.Parameters.BandIndexParamName), false)
            };
            
            this.initiateParameterPages(parameters);
        }
    }
}
