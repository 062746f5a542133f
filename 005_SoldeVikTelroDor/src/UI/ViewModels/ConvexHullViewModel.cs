/*
 * Builds the convex hull tool's dialog pages, each bound to a parameter looked up by name in the
 * tool's parameter collection: input features, output features, group-by fields and buffer
 * distance. The constructor does all the work, and the view model keeps no fields of its own.
 */
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ConvexHull;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class ConvexHullViewModel : ToolViewModel<ConvexHullTool>
    {
        public ConvexHullViewModel(ConvexHullTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            AddPages(new ParameterPageViewModel[]
                {
                    new DataSourceSelectorViewModelEx(ProviderExtensions.GetValue<IDataSourceCollection2>(tool.Parameters, ConvexHullTool.ParameterNames.InputFeatures), mapSource)
                    {
                        // Tags edits from the input page with the input-path statistics property;
                        // the group-by page uses its own tag, so the two kinds of change are
                        // reported apart.
                        ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                    },
                    new DataSourceSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(tool.Parameters, ConvexHullTool.ParameterNames.OutputFeatures), tool.Name),
                    new FieldsSelectorViewModel(ProviderExtensions.GetValue<ISelectedFieldsParameter>(tool.Parameters, ConvexHullTool.ParameterNames.GroupByFields), false)
                    {
                        ChangedByStatisticsProperty = StatisticsPropertyType.GroupByFieldsChangedBy
                    },
                    new DistanceSelectorViewModel(ProviderExtensions.GetValue<IRangeParameter>(tool.Parameters, ConvexHullTool.ParameterNames.Buffer))
                    {
                        AllowEmpty = false
                    }
                });
        }
    }
}
