using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class ImportFromKmlViewModel : ToolViewModel<ImportFromKmlTool>
{
    public ImportFromKmlViewModel(ImportFromKmlTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        InitializeParameters(
            new DataSourceSelectorViewModelEx(tool.InputKmlPath, mapSource, null)
            {
                ChangedBy = StatisticsPropertyType.InputDataPathChangedBy
            },
            new OutputFeatureClassViewModel(tool.OutputFeatureClass, tool.DefaultOutputName),
            new OutputFileViewModel(tool.OutputFile, tool.DefaultOutputName),
            new KmlAdvancedOptionsViewModel(
                tool.KmlFixedParameterTypes,
                tool.AdditionalAttributes,
                tool.InputKmlPath,
                tool.OutputFeatureClass),
            new OptionalSchemaDefinitionViewModel(tool.KmlSchema, mapSource),
            new ParametersGroupViewModel(string.Empty,
                new EnumAsBooleanViewModel<KeepZType>(tool.KeepZ, KeepZType.KEEP_Z, null)
                {
                    ShowLabel = false
                },
                new EnumAsBooleanViewModel<KmlImportPlacemarksType>(tool.ImportPlacemarks, KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY, null)
                {
                    ShowLabel = false
                },
                new EnumAsBooleanViewModel<KmlSplitOutputType>(tool.OutputSplitOutput, KmlSplitOutputType.SPLIT_BY_FOLDERS, null)
                {
                    ShowLabel = false
                })
        );
    }
}
