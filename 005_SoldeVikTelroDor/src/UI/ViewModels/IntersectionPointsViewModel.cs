using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IntersectionPoints;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class IntersectionPointsViewModel : ToolViewModel<IntersectionPointsTool>
{
    public IntersectionPointsViewModel(IntersectionPointsTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        InitializeParameters(
            new DataSourceSelectorViewModelEx(tool.InputFeatureClass, mapSource, null)
            {
                ChangedBy = StatisticsPropertyType.InputDataPathChangedBy
            },
            new OutputFeatureClassViewModel(tool.OutputFeatureClass, tool.DefaultOutputName),
            new DataSourceSelectorViewModelEx(tool.JoinFeatureClass, mapSource, null)
            {
                ChangedBy = StatisticsPropertyType.OverlayDataPathChangedBy
            },
            new EnumAsBooleanViewModel<RemoveDuplicatesType>(tool.MethodType, RemoveDuplicatesType.REMOVE_DUPLICATES, RemoveDuplicatesType.KEEP_DUPLICATES)
            {
                ValueTermFunction = ViewParameterValuesGetters.RemoveDuplicatesTypeValue
            }
        );
    }
}
