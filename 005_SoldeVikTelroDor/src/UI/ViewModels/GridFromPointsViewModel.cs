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

            ParameterPages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(""), mapSource, null)
                {
                    StatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new PathSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(""), ""),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>(""))
                {
                    StatisticsProperty = StatisticsPropertyType.HeightFieldsChangedBy
                },
                new GridCellSizeViewModel(
                    (SourceItemList)tool.Parameters.RetrieveParameter(""),
                    (SourceItemList)tool.Parameters.RetrieveParameter(""),
                    (DoubleValueParameter)tool.Parameters.RetrieveParameter("")),
                new IDWViewModel(
                    (EnumValueParameter<IDWAlgorithmType>)tool.Parameters.RetrieveParameter(""),
                    (IntValueParameter)tool.Parameters.RetrieveParameter("")),
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters.RetrieveParameter(""), mapSource, null)
                {
                    StatisticsProperty = StatisticsPropertyType.MaskDataPathChangedBy
                }
            };
        }



    }
}
