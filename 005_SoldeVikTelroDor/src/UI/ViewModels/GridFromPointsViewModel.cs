/*
 * Lays out the grid-from-points dialog: input points, output raster, value field, cell size,
 * algorithm choice and mask features. Every parameter is fetched through GetValue by a string key.
 * The output page receives tool.Name where the feature tools pass an output filter.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.GridFromPoints;
using SoldeVik.TelroDor.Tools.Parameters;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{

    public class GridFromPointsViewModel : ToolViewModel<GridFromPointsTool>
    {
        public GridFromPointsViewModel(GridFromPointsTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {

            // Here the pages are passed as separate arguments instead of an array.
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>("Input"), mapSource, null)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>("OutputRaster"), tool.Name),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>("ValueField"))
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.HeightFieldsChangedBy
                },
                new DistanceSelectorViewModel(tool.Parameters.GetValue<DoubleValueParameter>("CellSizeParameter")),
                new UI.Tools.CreateGridFromPoints.AlgorithmViewModel(
                    tool.Parameters.GetValue<EnumValueParameter<IDWAlgorithmType>>("AlgorithmType"),
                    tool.Parameters.GetValue<IntValueParameter>("NeighborsNumberParameter")),
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>("MaskFeatures"), mapSource, null)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.MaskDataPathChangedBy
                });
        }



    }
}
