using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.PointsToPolylines;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class Points2PolylinesViewModel : ToolViewModel<Points2PolylinesTool>
    {
        #region Constructor

        public Points2PolylinesViewModel(Points2PolylinesTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            PageViewModels.AddRange(new ParameterPageViewModel[]{
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(nameof(Points2PolylinesParameter.INPUT_FEATURES)), mapSource) { ShowStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new ParameterPageViewModel(tool.Parameters.GetValue<IDatasetSource>(nameof(Points2PolylinesParameter.OUTPUT_FEATURES))),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(nameof(Points2PolylinesParameter.GROUP_BY_FIELDS))) { ShowStatistics = StatisticsPropertyType.GroupByFieldsChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(nameof(Points2PolylinesParameter.ORDER_BY_FIELDS))) { ShowStatistics = StatisticsPropertyType.OrderByFieldsChangedBy },
                new ParameterPageViewModel("", 
                    new DistanceSelectorViewModel(tool.Parameters.GetValue<IRangeParameter>(nameof(Points2PolylinesParameter.BOUNDRY_EXPAND_DIST))) { ShowTitle = false },
                    new EnumAsBooleanViewModel<CloseLineOption>(tool.Parameters.GetValue<EnumValueParameter<CloseLineOption>>(nameof(Points2PolylinesParameter.CLOSE_LINE)), CloseLineOption.CLOSE_LINE, CloseLineOption.DONT_CLOSE_LINE) { ShowTitle = false }
                )
            });
        }

        #endregion
    }
}
