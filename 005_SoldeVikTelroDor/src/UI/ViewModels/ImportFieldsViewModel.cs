/*
 * Builds the import-fields tool window from two pages: an input dataset selector that records
 * input path changes for statistics, and a fields selector. It also turns off the progress display
 * and the success confirmation.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class ImportFieldsViewModel : ToolSimpleWindowViewModel
{
    public ImportFieldsViewModel(ImportFieldsTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        AddPages(
            new DataSourceSelectorViewModelEx(tool.InputDatasetParameter, mapSource)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
            },
            new FieldsSelectorViewModel(tool.FieldsParameter, false)
        );
    }

    protected override bool RunWithProgress => false;
    protected override bool ConfirmSuccess => false;
}
