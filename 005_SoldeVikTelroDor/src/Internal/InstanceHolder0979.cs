using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the page that selects a tool's input data source.
/// </summary>
internal static class InstanceHolder0979
{
    public static DataSourceSelectorViewModelEx CreateDataSourceSelector(IDataSourceCollection2 parameter, IMapHolder mapSource, IMapNode tocItem)
        => new DataSourceSelectorViewModelEx(parameter, mapSource, tocItem);

    public static DataSourceSelectorViewModelEx Create(IDataSourceCollection2 parameter, IMapHolder mapSource, IMapNode tocItem)
        => new DataSourceSelectorViewModelEx(parameter, mapSource, tocItem);
}
