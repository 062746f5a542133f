/*
 * Builds the two-page parameter window for the edit-in-Excel tool: an input table page and a
 * fields page. Each page is handed a parameter looked up by name in this.Parameters, and both tag
 * their changes with a statistics property.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EditInExcel;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class EditInExcelViewModel : ToolSimpleWindowViewModel
    {
        public EditInExcelViewModel(IToolDefinition tool, IMapHolder mapSource, IMapNode selectedItem = null) : base(tool, mapSource)
        {

            // The optional selectedItem defaults to null and goes only to the input table
            // selector.
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(this.Parameters.GetValue<IDataSourceCollection2>(EditInExcelTool.ParameterNames.InputTable), mapSource, selectedItem)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new FieldsSelectorViewModel(this.Parameters.GetValue<ISelectedFieldsParameter>(EditInExcelTool.ParameterNames.Fields), true)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.FieldsToExportChangedBy
                }
            });
        }

        protected override bool ConfirmSuccess => false;
    }
}
