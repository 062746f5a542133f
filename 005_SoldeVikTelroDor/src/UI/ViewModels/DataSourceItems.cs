using System.Collections.ObjectModel;

namespace SoldeVik.TelroDor.UI.ViewModels;

/// <summary>
/// A list of data sources kept under a store path (the recent, favourite and history lists); it keeps at most
/// MaxDepth items, the oldest dropped first (written from its callers: DataSourceStore and the total catalog).
/// </summary>
public sealed class DataSourceItems(string path) : ObservableCollection<DataSourceItem>
{
    public string Path { get; } = path;

    public int MaxDepth { get; set; } = int.MaxValue;

    protected override void InsertItem(int index, DataSourceItem item)
    {
        base.InsertItem(index, item);
        while (Count > MaxDepth)
            RemoveAt(0);
    }
}
