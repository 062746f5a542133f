using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.GridToContours;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class GridToContoursViewModel : ToolViewModel<GridToContoursTool>
    {
        public GridToContoursViewModel(GridToContoursTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            IParameterCollection parameters = tool.Parameters;

            ParameterPages = new ParameterPageViewModel[]
                {
                    new DataSourceSelectorViewModelEx(ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, "inRaster"), mapSource)
                    {
                        ChangedBy = StatisticsPropertyType.InputRasterChangedBy
                    },

                    new DestinationSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(parameters, "outContours"), "[Grid]"),

                    new SaveAsGroupViewModel(ProviderExtensions.GetValue<SourceItemList>(parameters, "inRaster"),
                                ProviderExtensions.GetValue<IntValueParameter>(parameters, "interval"),
                                ProviderExtensions.GetValue<DoubleValueParameter>(parameters, "baseContour"),
                                ProviderExtensions.GetValue<DoubleValueParameter>(parameters, "smoothTolerance"),
                                ProviderExtensions.GetValue<DoubleValueParameter>(parameters, "detailTolerance")),

                    new ExpanderViewModel(string.Empty,
                    new StringViewModel(ProviderExtensions.GetValue<ITextParameter>(parameters, "displayText")) {  IsReadOnly = true },
                    new BooleanViewModel(ProviderExtensions.GetValue<IBooleanParameter>(parameters, "usePyramids")) { Value = false })
            };
        }
    }
}
