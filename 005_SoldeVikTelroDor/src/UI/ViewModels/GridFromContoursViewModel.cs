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
            ParameterPages = new ParameterPageViewModel[]
                {
                    new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters["inContours"], mapSource)
                    {
                        ChangedBy = StatisticsPropertyType.InputDataPathChangedBy
                    },

                    new DestinationSelectorViewModel(ProviderExtensions.GetValue<IDatasetSource>(tool.Parameters, "outGrid"), "[Grid]"),

                    new FieldsSelectorViewModel(ProviderExtensions.GetValue<IFieldParameter>(tool.Parameters, "heightFields")) { ChangedBy = StatisticsPropertyType.HeightFieldsChangedBy },

                    new AreaViewModel((SourceItemList)tool.Parameters["inContours"],
                                (SourceItemList)tool.Parameters["maskData"],
                                (DoubleValueParameter)tool.Parameters["cellSize"]),

                    new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters["maskData"], mapSource)
                    {
                        ChangedBy = StatisticsPropertyType.MaskDataPathChangedBy
                    }
                };
        }
    }
}
