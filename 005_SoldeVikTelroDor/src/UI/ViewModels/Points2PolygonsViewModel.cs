using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.PointsToPolygons;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class Points2PolygonsViewModel : ToolViewModel<Points2PolygonsTool>
    {
        public Points2PolygonsViewModel(Points2PolygonsTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            PageViewModels.AddRange(new ParameterPageViewModel[]{
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(nameof(Points2PolylinesParameter.INPUT_FEATURES)), mapSource) { ShowStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new ParameterPageViewModel(tool.Parameters.GetValue<IDatasetSource>(nameof(Points2PolylinesParameter.OUTPUT_FEATURES))),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(nameof(Points2PolylinesParameter.GROUP_BY_FIELDS))) { ShowStatistics = StatisticsPropertyType.GroupByFieldsChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(nameof(Points2PolylinesParameter.ORDER_BY_FIELDS))) { ShowStatistics = StatisticsPropertyType.OrderByFieldsChangedBy },
                new DistanceSelectorViewModel(tool.Parameters.GetValue<IRangeParameter>(nameof(Points2PolylinesParameter.BOUNDRY_EXPAND_DIST))) { IsRequired = false }
            });
        }
    }
}
