/*
 * Assembles the GPX import tool's pages, each bound to a parameter that is fetched from the tool's
 * parameter collection by its label constant. The input and output storage selectors report path
 * changes to statistics under separate properties. Then come the geometry and attribute type
 * choices, the keep-additional-attributes flag and a combined options page, in that order.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.GPX.Import;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class ImportFromGpxViewModel : ToolViewModel<ImportFromGpxTool>
{
    public ImportFromGpxViewModel(ImportFromGpxTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        AddPages(
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Core.Label.PARAMETER_GPX_NAME), mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
            },
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Core.Label.PARAMETER_OUTPUT_STORAGE_NAME), mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.OutputDataPathChangedBy
            },
            new ParametersSelectorViewModel<GPXGeometryTypes>(tool.Parameters.GetValue<EnumChoiceParameter<GPXGeometryTypes>>(Core.Label.PARAMETER_GEOMETRY_TYPES_NAME), false),
            new ParametersSelectorViewModel<GPXAttributeTypes>(tool.Parameters.GetValue<EnumChoiceParameter<GPXAttributeTypes>>(Core.Label.PARAMETER_ATTRIBUTE_TYPES_NAME), false),
            new BooleanViewModel(tool.Parameters.GetValue<BooleanParameter>(Core.Label.PARAMETER_KEEP_ADDITIONAL_ATTRIBUTES_NAME)),
            new UI.Tools.ImportFromGpx.OptionsViewModel(tool.Parameters.GetValue<DictionaryParameter>(Core.Label.PARAMETER_TIMEZONE_NAME),
                tool.Parameters.GetValue<SpatialReferenceParameter>(Core.Label.PARAMETER_COORD_SYS_NAME), mapSource)
        );
    }
}
