/*
 * Builds the multipart-to-singlepart tool window from four pages bound through the tool's
 * ParameterNames constants. These are an input features selector that reports path changes to
 * statistics, an output feature class selector, a split method chooser and an ID field entry.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SplitMultipartShapes;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class SplitMultipartShapesViewModel : ToolViewModel<Multipart2SinglepartTool>
{
    public SplitMultipartShapesViewModel(Multipart2SinglepartTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        AddPages(
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>(Multipart2SinglepartTool.ParameterNames.InputFeatures), mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
            },
            new DataSourceSelectorViewModel(tool.Parameters.GetValue<OutputFeatureClassParameter>(Multipart2SinglepartTool.ParameterNames.OutputFeatures), StringResourceDecoder.Decrypt("", 60182)),
            new EnumSelectorViewModel<SplitMultipartMethod>(tool.Parameters.GetValue<EnumValueParameter<SplitMultipartMethod>>(Multipart2SinglepartTool.ParameterNames.SplitMethod)),
            new StringViewModel(tool.Parameters.GetValue<FieldParameter>(Multipart2SinglepartTool.ParameterNames.IdField))
        );
    }
}
