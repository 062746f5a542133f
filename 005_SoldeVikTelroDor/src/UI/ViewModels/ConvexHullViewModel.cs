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
            ParameterPages = new ParameterPageViewModel[]
                {
                    new DataSourceSelectorViewModelEx(ProviderExtensions.GetValue<IDataSourceCollection2>(tool.Parameters, "inputData"), mapSource)
                    {
                        ChangedBy = StatisticsPropertyType.InputDataPathChangedBy
                    },
                    new DestinationSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(tool.Parameters, "outConvexHull"), tool.OutputShapeTypes),
                    new FieldsSelectorViewModel(ProviderExtensions.GetValue<ISelectedFieldsParameter>(tool.Parameters, "groupBy"), false)
                    {
                        ChangedBy = StatisticsPropertyType.GroupByFieldsChangedBy
                    },
                    new DistanceSelectorViewModel(ProviderExtensions.GetValue<IRangeParameter>(tool.Parameters, "edgeType"))
                    {
                        IsOptional = false
                    }
                };
        }
    }
}
