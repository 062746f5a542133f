/*
 * Builds the grid-to-contours dialog pages: input raster, output feature class, contour
 * definition, Z field text and a drop-bounding-contours switch. Parameter names come from Strings
 * constants, and every lookup goes through ProviderExtensions.GetValue on one parameter
 * collection.
 */
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.TelroDor.Tools.GridToContours;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class GridToContoursViewModel : ToolViewModel<GridToContoursTool>
    {
        public GridToContoursViewModel(GridToContoursTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // Held in a local so every lookup below reads the same collection from the tool.
            IParameterCollection parameters = tool.Parameters;

            // The output page gets the tool's static ToolNameToGenerateDefaultPath rather than
            // tool.Name. The input raster parameter is fetched twice: once as
            // IDataSourceCollection2 for the first page, and again as SourceItemList for the
            // contour definition page. That page therefore works from the same named parameter the
            // first page edits, together with the band, interval, base contour and Z factor.
            AddPages(
                    new DataSourceSelectorViewModelEx(ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, Strings.ParameterNameInputRaster), mapSource)
                    {
                        ChangedByStatisticsProperty = StatisticsPropertyType.InputRasterChangedBy
                    },

                    new DataSourceSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(parameters, Strings.ParameterNameOutputFeatureClass), GridToContoursTool.ToolNameToGenerateDefaultPath),

                    new UI.Tools.ConvertGridToContours.ContoursDefinitionViewModel(ProviderExtensions.GetValue<SourceItemList>(parameters, Strings.ParameterNameInputRaster),
                                ProviderExtensions.GetValue<IntValueParameter>(parameters, Strings.ParameterNameRasterBand),
                                ProviderExtensions.GetValue<DoubleValueParameter>(parameters, Strings.ParameterNameContourInterval),
                                ProviderExtensions.GetValue<DoubleValueParameter>(parameters, Strings.ParameterNameBaseContour),
                                ProviderExtensions.GetValue<DoubleValueParameter>(parameters, Strings.ParameterNameZFactor)),

                    new StringViewModel(ProviderExtensions.GetValue<ITextParameter>(parameters, Strings.ParameterNameZField)),
                    new BooleanViewModel(ProviderExtensions.GetValue<IBooleanParameter>(parameters, Strings.ParameterNameDropBoundingContours)));
        }
    }
}
