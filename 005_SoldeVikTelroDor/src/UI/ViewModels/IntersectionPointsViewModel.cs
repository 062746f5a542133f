/*
 * Builds the intersection points tool window from input features, an output feature class, overlay
 * features and a duplicate-handling toggle, all looked up through the tool's ParameterNames
 * constants. The input and overlay selectors report path changes to statistics under distinct
 * properties, so the two sources are counted apart.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IntersectionPoints;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class IntersectionPointsViewModel : ToolViewModel<IntersectionPointsTool>
{
    public IntersectionPointsViewModel(IntersectionPointsTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        AddPages(
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>(IntersectionPointsTool.ParameterNames.InputFeatures), mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
            },
            new DataSourceSelectorViewModel(tool.Parameters.GetValue<OutputFeatureClassParameter>(IntersectionPointsTool.ParameterNames.OutputFeatures), tool.Name),
            new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>(IntersectionPointsTool.ParameterNames.OverlayFeatures), mapSource, null)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.OverlayDataPathChangedBy
            },
            new EnumAsBooleanViewModel<RemoveDuplicatesType>(tool.Parameters.GetValue<EnumValueParameter<RemoveDuplicatesType>>(IntersectionPointsTool.ParameterNames.RemoveDuplicate), RemoveDuplicatesType.REMOVE_DUPLICATES, RemoveDuplicatesType.KEEP_DUPLICATES)
        );
    }
}
