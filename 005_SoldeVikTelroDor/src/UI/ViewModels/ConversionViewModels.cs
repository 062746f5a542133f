using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ExportCoordinates;
using SoldeVik.TelroDor.Tools.ExportToFile;
using SoldeVik.TelroDor.Tools.Statistics;
using static SoldeVik.TelroDor.Tools.ExportToFile.Export2FileTool.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class Export2FileViewModel : ToolViewModel<Export2FileTool>
    {
        public Export2FileViewModel(Export2FileTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.ToolParameters.GetValue<IDataSourceCollection2>(InputDataPathParamName), mapSource, null) { NotifyStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new OutputFileSelectorViewModel(tool.ToolParameters.GetValue<IFileParameter>(ExportFileTypeParamName), Strings.Label_ExportFileType),
                new FieldsSelectorViewModel(tool.ToolParameters.GetValue<ISelectedFieldsParameter>(InputFieldsToExportParamName), false) { NotifyStatistics = StatisticsPropertyType.FieldsToExportChangedBy },
                new OutputFileSelectorViewModel(tool.ToolParameters.GetValue<IParameter>(OutputFileParamName), tool.ToolParameters.GetValue<IParameter>(OutPutFileTypeParamName), null),
                new OutputFolderSelectorViewModel(tool.ToolParameters.GetValue<IBooleanParameter>(OutputFolderParamName), tool.ToolParameters.GetValue<IBooleanParameter>(CSVexportToolFolderStructureParamName), tool.ToolParameters.GetValue<IBooleanParameter>(ExportToolEPSG_ParamName))
            };

            this.initiateParameterPages(parameters);
        }
    }

    public class ExportCoordinatesViewModel : ToolViewModel<ExportCoordinatesTool>
    {
        public ExportCoordinatesViewModel(ExportCoordinatesTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.ToolParameters.GetValue<IDataSourceCollection2>(ExportCoordinatesLayerParamName), mapSource, null) { NotifyStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new OutputFileSelectorViewModel(tool.ToolParameters.GetValue<IFileParameter>(ExportCoordinatesOutputFileParamName), tool.GetDefaultOutputFile()),
                new CoordinateParameterViewModel(tool.ToolParameters.GetValue<IParameterSet<CoordinateParameter>>(ExportCoordinatesCoordinatesListParamName), false),
                new EnumSelectorViewModel<ExportPointCategory>(tool.ToolParameters.GetValue<EnumValueParameter<ExportPointCategory>>(ExportCoordinatesExportPointCategoryParamName)) { AddDescriptions = false },
                new XyParametersViewModel(mapSource, tool.ToolParameters.GetValue<SpatialReferenceParameter>(ExportCoordinatesIntersectingFeatureLayerParamName), tool.ToolParameters.GetValue<EnumValueParameter<XyConvertMode>>(ExportCoordinatesXyConvertModeParamName), tool.ToolParameters.GetValue<ISelectedFieldsParameter>(ExportCoordinatesIntersectingUseParameterSRsParamName))
            };
            
            this.initiateParameterPages(parameters);
        }
    }
}
