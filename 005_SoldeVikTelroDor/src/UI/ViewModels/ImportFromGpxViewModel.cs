using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.GPX.Import;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class ImportFromGpxViewModel : ToolViewModel<ImportFromGpxTool>
{
    public ImportFromGpxViewModel(ImportFromGpxTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        InitializeParameters(
            new DataSourceSelectorViewModelEx(tool.InputGpxPath, mapSource, null)
            {
                ChangedBy = StatisticsPropertyType.InputDataPathChangedBy
            },
            new DataSourceSelectorViewModelEx(tool.OutputFeatureClass, mapSource, null)
            {
                ChangedBy = StatisticsPropertyType.OutputDataPathChangedBy
            },
            new ParametersSelectorViewModel<GPXGeometryTypes>(tool.GpxGeometryTypes, false)
            {
                ItemsGetter = ViewParametersItemsGetters.GpxGeometryTypeItems,
                ValueTermFunction = ViewParameterValuesGetters.GpxGeometryTypeValue,
                GroupableByDefault = true
            },
            new EnumSelectorViewModel<GPXAttributeTypes>(tool.AdditionalAttributes, tool.AddAllAttributes, false),
            new OptionalSchemaDefinitionViewModel(tool.InputGpxSchema, tool.OutputGpxSchema, mapSource)
        );
    }
}
