/*
 * Sets up the Points2Polylines tool's pages. They mirror the polygon tool: input, output with a
 * default path, group-by and order-by fields, and a tolerance distance. One more page shows the
 * close-line option as a boolean. Each page wraps the parameter fetched by name from the tool's
 * collection. The tolerance and close-line pages hide their titles.
 */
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
            // The last page presents a two-value enum as a boolean, passing CLOSE_LINE and
            // DONT_CLOSE_LINE as the two values it switches between.
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Points2PolylinesTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(Points2PolylinesTool.ParameterNames.OutputFeatures), Points2PolylinesTool.ToolNameToGenerateDefaultPath),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Points2PolylinesTool.ParameterNames.GroupByField)) { ChangedByStatisticsProperty = StatisticsPropertyType.GroupByFieldsChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Points2PolylinesTool.ParameterNames.OrderByField)) { ChangedByStatisticsProperty = StatisticsPropertyType.OrderByFieldsChangedBy },
                new DistanceSelectorViewModel(tool.Parameters.GetValue<LinearUnitParameter>(Points2PolylinesTool.ParameterNames.Tolerance)) { ShowTitle = false },
                new EnumAsBooleanViewModel<CloseLineOption>(tool.Parameters.GetValue<EnumValueParameter<CloseLineOption>>(Points2PolylinesTool.ParameterNames.CloseLine), CloseLineOption.CLOSE_LINE, CloseLineOption.DONT_CLOSE_LINE) { ShowTitle = false }
            );
        }

        #endregion
    }
}
