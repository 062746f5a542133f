using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SplitMultipartShapes;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class SplitMultipartShapesViewModel : ToolViewModel<Multipart2SinglepartTool>
{
    public SplitMultipartShapesViewModel(Multipart2SinglepartTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        InitializeParameters(
            new DataSourceSelectorViewModelEx(tool.InputFeatureClass, mapSource, null)
            {
                ChangedBy = StatisticsPropertyType.InputDataPathChangedBy
            },
            new OutputFeatureClassViewModel(tool.OutputFeatureClass, StringResourceDecoder.Decrypt("", 60182)),
            new EnumSelectorViewModel<SplitMultipartMethod>(tool.SelectionType)
            {
                IsGroupable = false
            },
            new OptionalTargetFeatureClassViewModel(tool.TargetFeatureClass, tool.TargetColumnType.Value)
        );
    }
}
