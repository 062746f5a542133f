/*
 * Builds the grid-from-contours dialog pages: input contour features, output raster, value field,
 * cell size and mask features, each bound to a parameter taken by name from the tool. Both feature
 * pages use the extended selector with the map source but report changes under separate statistics
 * properties.
 */
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.GridFromContours;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class GridFromContoursViewModel : ToolViewModel<GridFromContoursTool>
    {
        public GridFromContoursViewModel(GridFromContoursTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // Direct casts on the indexer throw if a parameter's type changes, while the output
            // and value field pages go through ProviderExtensions.GetValue instead.
            AddPages(
                    new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters["InputFeatures"], mapSource)
                    {
                        ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                    },

                    new DataSourceSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(tool.Parameters, "OutputRaster"), tool.Name),

                    new FieldsSelectorViewModel(ProviderExtensions.GetValue<IFieldParameter>(tool.Parameters, "ValueField")) { ChangedByStatisticsProperty = StatisticsPropertyType.HeightFieldsChangedBy },

                    new DistanceSelectorViewModel((DoubleValueParameter)tool.Parameters["CellSize"]),

                    new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters["MaskFeatures"], mapSource)
                    {
                        ChangedByStatisticsProperty = StatisticsPropertyType.MaskDataPathChangedBy
                    });
        }
    }
}
