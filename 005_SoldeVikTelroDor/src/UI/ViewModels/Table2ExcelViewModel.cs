using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.TableToExcel;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class Table2ExcelViewModel : ToolViewModel<Table2ExcelTool>
    {
        public Table2ExcelViewModel(Table2ExcelTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            
            this.ParameterPages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters.RetrieveParameter(""), mapSource, null)
                {
                    StatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new PathSelectorViewModel(tool.Parameters.GetValue<IFileParameter>(""), ""),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<ISelectedFieldsParameter>(""), false)
                {
                    StatisticsProperty = StatisticsPropertyType.FieldsToExportChangedBy
                },
                new Table2ExcelOptionsViewModel(
                    tool.Parameters.GetValue<IBooleanParameter>(""),
                    tool.Parameters.GetValue<IBooleanParameter>(""),
                    tool.Parameters.GetValue<IBooleanParameter>(""),
                    tool.Parameters.GetValue<IBooleanParameter>(""))
            };
        }


    }
}
