using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that selects a tool's output dataset.
/// </summary>
internal static class InstanceHolder1029
{
    public static DataSourceSelectorViewModel CreateOutputPage(IDatasetSource parameter, string pathPostfix)
        => new DataSourceSelectorViewModel(parameter, pathPostfix);

    public static DataSourceSelectorViewModel CreateOutputSelector(IDatasetSource parameter, string pathPostfix)
        => new DataSourceSelectorViewModel(parameter, pathPostfix);
}
