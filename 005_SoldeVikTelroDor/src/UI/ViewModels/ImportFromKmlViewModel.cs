/*
 * Lays out the KML import tool's pages, fetching each parameter by its string name from the tool's
 * collection. The input file list is requested twice: once for its own selector and again for the
 * attributes page. The attributes page also receives the output dataset parameter, alongside the
 * fixed-parameter choice and the additional-attributes setting. The last three pages present enum
 * parameters as booleans with their labels hidden.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class ImportFromKmlViewModel : ToolViewModel<ImportFromKmlTool>
{
    public ImportFromKmlViewModel(ImportFromKmlTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        AddPages(
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>("in_kml_file"), mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
            },
            new DataSourceSelectorViewModel(tool.Parameters.GetValue<OutputFeatureClassParameter>("out_dataset"), tool.Name),
            new DataSourceSelectorViewModel(tool.Parameters.GetValue<Internal.IFileParameter>("out_layer"), tool.Name),
            new UI.Tools.ImportDataFromKml.KmlAttributesViewModel(
                tool.Parameters.GetValue<EnumChoiceParameter<KmlFixedParameterType>>("fixed_parameters"),
                tool.Parameters.GetValue<EnumValueParameter<KmlAddAdditionalAttributesType>>("keep_additional_attributes"),
                tool.Parameters.GetValue<SourceItemList>("in_kml_file"),
                tool.Parameters.GetValue<OutputFeatureClassParameter>("out_dataset")),
                new EnumAsBooleanViewModel<KeepZType>(tool.Parameters.GetValue<EnumValueParameter<KeepZType>>("keep_z"), KeepZType.KEEP_Z, null)
                {
                    ShowLabel = false
                },
                new EnumAsBooleanViewModel<KmlImportPlacemarksType>(tool.Parameters.GetValue<EnumValueParameter<KmlImportPlacemarksType>>("import_placemarks"), KmlImportPlacemarksType.VISIBLE_PLACEMARKS_ONLY, null)
                {
                    ShowLabel = false
                },
                new EnumAsBooleanViewModel<KmlSplitOutputType>(tool.Parameters.GetValue<EnumValueParameter<KmlSplitOutputType>>("split_output"), KmlSplitOutputType.SPLIT_BY_FOLDERS, null)
                {
                    ShowLabel = false
                }
        );
    }
}
