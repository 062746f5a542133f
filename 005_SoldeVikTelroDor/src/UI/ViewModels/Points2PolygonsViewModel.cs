/*
 * Sets up the Points2Polygons tool's pages. These are an input from the map's data sources, an
 * output dataset with a tool-name-based default path, group-by and order-by field selectors, and a
 * tolerance distance. Each page wraps the parameter fetched by name from the tool's collection.
 * The input and field pages tag a statistics property when their value changes.
 */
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
            // Group-by and order-by use the same selector type and are told apart only by the
            // parameter and statistics property they carry.
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Points2PolygonsTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(Points2PolygonsTool.ParameterNames.OutputFeatures), Points2PolygonsTool.ToolNameToGenerateDefaultPath),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Points2PolygonsTool.ParameterNames.GroupByField)) { ChangedByStatisticsProperty = StatisticsPropertyType.GroupByFieldsChangedBy },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(Points2PolygonsTool.ParameterNames.OrderByField)) { ChangedByStatisticsProperty = StatisticsPropertyType.OrderByFieldsChangedBy },
                new DistanceSelectorViewModel(tool.Parameters.GetValue<LinearUnitParameter>(Points2PolygonsTool.ParameterNames.Tolerance))
            );
        }
    }
}
