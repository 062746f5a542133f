using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.GPX.ExportToGpx;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class Export2GpxViewModel : ToolViewModel<Export2GpxTool>
    {
        public Export2GpxViewModel(Export2GpxTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.ToolParameters.GetValue<IDataSourceCollection2>(Export2GpxTool.Parameters.InputLayerParamName), mapSource, null) { NotifyStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new OutputFileSelectorViewModel(tool.ToolParameters.GetValue<IFileParameter>(Export2GpxTool.Parameters.OutputFileParamName), tool.GetDefaultOutputFile()),
                new EnumSelectorViewModel<GpxObjectType>(tool.ToolParameters.GetValue<EnumValueParameter<GpxObjectType>>(Export2GpxTool.Parameters.GpxObjectTypeParamName)) { AddDescriptions = false },
                new GpxAttributesViewModel(tool.ToolParameters.GetValue<EnumChoiceParameter<GPXAttributeTypes>>(Export2GpxTool.Parameters.Gpx_AttributeListParamName), tool.ToolParameters.GetValue<BooleanParameter>(Export2GpxTool.Parameters.WriteFieldsParamName), true),
                new GpxAlterationsViewModel(tool.ToolParameters.GetValue<DictionaryParameter>(Export2GpxTool.Parameters.AdditionalPositionAlterationTypesParamName), tool.ToolParameters.GetValue<BooleanParameter>(Export2GpxTool.Parameters.NoAlterationReplacementByFieldTypesParamName))
            };

            this.initiateParameterPages(parameters);
        }
    }
}
