using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using static SoldeVik.TelroDor.Tools.KML.Export2KmlTool.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class Export2KmlViewModel : ToolViewModel<Export2KmlTool>
    {
        public Export2KmlViewModel(Export2KmlTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceMultipleSelectorViewModel(tool.ToolParameters.GetValue<IDataSourceCollection2>(InputLayersParamName), mapSource) { NotifyStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new OutputFileSelectorViewModel(tool.ToolParameters.GetValue<IFileParameter>(OutputFileParamName), tool.GetDefaultOutputFile()),
                new EnumSelectorViewModel<KmlLabelByType>(tool.ToolParameters.GetValue<EnumValueParameter<KmlLabelByType>>(LabelByTypeParamName),
                    tool.ToolParameters.GetValue<FieldSelector>(LabelByFieldParamName)),
                new EnumSelectorViewModel<KmlLabelPointLocation>(tool.ToolParameters.GetValue<EnumValueParameter<KmlLabelPointLocation>>(LabelPointLocationParamName)) { AddDescriptions = false },
                new KmlGroupByViewModel((FieldSelector)tool.ToolParameters[GroupByParamName], (EnumValueParameter<KmlFoldersType>)tool.ToolParameters[GroupByFieldParamName]),
                new KmlMapBoundariesParametersViewModel(mapSource, tool.ToolParameters.GetValue<EnumValueParameter<KmlExtractionBoundariesType>>(MapBoundariesParamName), tool.ToolParameters.GetValue<EnvelopeParameter>(ExtractGraphicsOutsideBoundariesParamName), tool.ToolParameters.GetValue<SourceItemList>(UseCurrentMapExtentParamName)),
                new KmlAltitudeParametersViewModel(tool.ToolParameters.GetValue<EnumValueParameter<KmlAltitudeType>>(AltitudeParamName), tool.ToolParameters.GetValue<EnumValueParameter<KmlAltitudeModeType>>(AltitudeModeParamName), tool.ToolParameters.GetValue<FieldSelector>(AddGroundOverlayParamName),
                    tool.ToolParameters.GetValue<DoubleValueParameter>(AltitudeTransparentPercentageParamName), tool.ToolParameters.GetValue<EnumValueParameter<KmlAltitudeUnitsType>>(AbsoluteWidthPixelsParamName), tool.ToolParameters.GetValue<EnumValueParameter<KmlExtrudeType>>(ExtrudeParamName)),
                new KmlTimeParametersViewModel(tool.ToolParameters.GetValue<EnumValueParameter<KmlTimeType>>(TimeParamName), tool.ToolParameters.GetValue<FieldSelector>(StartTimeParamName), tool.ToolParameters.GetValue<FieldSelector>(EndTimeParamName)),
                new ParameterPageViewModel(string.Empty, new ParameterPageViewModel[] { new EnumSelectorViewModel<KmlImageType>(tool.ToolParameters.GetValue<EnumValueParameter<KmlImageType>>(KmlImageTypeParamName)) { AddDescriptions = false } })
            };

            this.initiateParameterPages(parameters);
        }
    }
}
