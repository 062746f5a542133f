/*
 * Assembles the table-to-Excel export dialog: input table, output file, fields to export and a
 * page of four boolean options. Every key comes from Table2ExcelTool.ParameterNames. The output
 * page is given ToolNameToGenerateDefaultPath, not an output filter.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.TableToExcel;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class Table2ExcelViewModel : ToolViewModel<Table2ExcelTool>
    {
        public Table2ExcelViewModel(Table2ExcelTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            
            AddPages(
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters[Table2ExcelTool.ParameterNames.InputTable], mapSource, null)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IFileParameter>(Table2ExcelTool.ParameterNames.OutputFile), Table2ExcelTool.ToolNameToGenerateDefaultPath),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<ISelectedFieldsParameter>(Table2ExcelTool.ParameterNames.Fields), false)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.FieldsToExportChangedBy
                },
                new UI.Tools.Export2Excel.OptionsViewModel(
                    tool.Parameters.GetValue<IBooleanParameter>(Table2ExcelTool.ParameterNames.DomainSubtypeDescriptions),
                    tool.Parameters.GetValue<IBooleanParameter>(Table2ExcelTool.ParameterNames.FieldAliases),
                    tool.Parameters.GetValue<IBooleanParameter>(Table2ExcelTool.ParameterNames.ExportRelates),
                    tool.Parameters.GetValue<IBooleanParameter>(Table2ExcelTool.ParameterNames.OpenFile)));
        }


    }
}
