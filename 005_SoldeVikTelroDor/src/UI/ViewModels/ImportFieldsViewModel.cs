using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class ImportFieldsViewModel : ToolSimpleWindowViewModel
{
    public ImportFieldsViewModel(ImportFieldsTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        InitializeParameters(
            new DataSourceSelectorViewModelEx(tool.TargetFeatureClass, mapSource, null)
            {
                ChangedBy = StatisticsPropertyType.InputDataPathChangedBy
            },
            new InputDatasetViewModel(tool.SourceFeatureClass, false)
        );
    }

    protected override bool RunWithProgress => false;
    protected override bool ConfirmSuccess => false;
}
