using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Dialogs;

namespace SoldeVik.TelroDor.UI.ViewModels;

/// <summary>
/// The members of the multiple data source selector that the other parts call and no part holds, written from their callers:
/// the map's selected layers, the layers checked in the map content, the catalog's files and the history and favorites items
/// are handed to the tool's parameter, one row per data source; the rows follow the parameter.
/// </summary>
public sealed partial class DataSourceMultipleSelectorViewModel
{
    private async Task InitializeMapsAsync()
    {
        foreach (IDataSource source in dataSource.Sources.Where(s => s != null && DataSources.All(a => a.DataSource != s)).ToList())
        {
            AddSource(new SingleDataSourceViewModel(source, source.Identifier));
        }

        if (!UseSelectedTocLayers || !dataSource.Enabled || dataSource.Sources.Count > 0 || mapSource is not IMapContext map)
            return;

        var selectionFilter = dataSource as ISelectionFilter;
        List<ILayer> layers = map.SelectedLayers.Concat<ILayer>(map.RasterLayerArray)
            .Where(layer => selectionFilter == null || selectionFilter.CanBeSelected(layer)).ToList();
        if (layers.Count == 0)
            return;

        await AddMissingItems(layers);
        RaiseDataSourceChanged(DataSourceChangedByType.Selection);
    }

    private async Task LoadTocViewModel()
    {
        if (tocViewModel == null)
            return;

        var names = new HashSet<string>(DataSources.Select(a => (a.DataSource as IFeatureSource)?.Layer?.Name ?? a.DataSourcePath)
            .Where(name => name != null), StringComparer.OrdinalIgnoreCase);
        foreach (TocElementViewModel element in await tocViewModel.GetFlattenedElementsAsync())
        {
            if (element.TocItem is ILayer layer && !layer.IsGroup)
                await element.SetIsSelected(names.Contains(layer.Name), true);
        }
    }

    private async Task UnloadTocViewModel()
    {
        if (tocViewModel == null)
            return;

        var layerNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var selectedLayers = new List<ILayer>();
        foreach (TocElementViewModel element in await tocViewModel.GetFlattenedElementsAsync())
        {
            if (element.TocItem is not ILayer layer || layer.IsGroup)
                continue;
            layerNames.Add(layer.Name);
            if (await element.IsSelected.ValueAsync == true)
                selectedLayers.Add(layer);
        }

        foreach (SingleDataSourceViewModel row in DataSources.ToList())
        {
            string name = (row.DataSource as IFeatureSource)?.Layer?.Name;
            if (name != null && layerNames.Contains(name) && !selectedLayers.Any(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase)))
                RemoveSource(row);
        }

        await AddMissingItems(selectedLayers);
        await UpdateItemCountAsync();
        RaiseDataSourceChanged(DataSourceChangedByType.MapContent);
    }

    private void OnMessageReceivedAsync(IParameter parameter)
    {
        foreach (SingleDataSourceViewModel row in DataSources.Where(a => !dataSource.Sources.Contains(a.DataSource)).ToList())
        {
            row.PropertyChanged -= OnPropertyChanged2;
            DataSources.Remove(row);
        }
    }

    private void OnPropertyChanged2(object sender, PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(Error), nameof(Complete));
    }

    private async void OnDataSourcesRefreshed(object sender, EventArgs e)
    {
        if (History.SelectedItem is not { Value: string path })
            return;

        IsHistoryPopupOpen = false;
        await AddListItemAsync(path, DataSourceChangedByType.History);
    }

    private async void OnSourceChangedAsync(object sender, EventArgs e)
    {
        if (Favorites.SelectedItem is not { Value: string path })
            return;

        IsFavoritesPopupOpen = false;
        await AddListItemAsync(path, DataSourceChangedByType.Favorites);
    }

    private async Task AddListItemAsync(string path, DataSourceChangedByType changedBy)
    {
        try
        {
            if (await TryAddDataSourceAsync(path))
                RaiseDataSourceChanged(changedBy);
        }
        catch (Exception ex)
        {
            Log.Error(ex);
        }
    }

    private void OnItemPropertyChangedAsync(object sender, PropertyChangedEventArgs e)
    {
        foreach (SingleDataSourceViewModel row in DataSources)
            row.IsFavorite = Favorites.Items.Any(f => f.IsFavorite && f.Value == row.DataSourcePath);
    }

    private Task AddToFavoritesAsync(SingleDataSourceViewModel row)
    {
        string path = row.DataSourcePath;
        if (string.IsNullOrEmpty(path))
            return Task.CompletedTask;

        DataSourceItem item = Favorites.Items.FirstOrDefault(f => f.Value == path);
        if (item == null)
        {
            item = new DataSourceItem { Name = path, Value = path };
            SubscribeItem(item, true);
            Favorites.Add(item);
        }

        item.IsFavorite = true;
        row.IsFavorite = true;
        return Task.CompletedTask;
    }

    private Task RemoveFromFavoritesAsync(SingleDataSourceViewModel row)
    {
        foreach (DataSourceItem item in Favorites.Items.Where(f => f.Value == row.DataSourcePath).ToList())
        {
            SubscribeItem(item, false);
            Favorites.Remove(item);
        }

        row.IsFavorite = false;
        return Task.CompletedTask;
    }

    private async Task BrowseCatalogAsync()
    {
        var settings = new FileDialogSettings
        {
            Filter = SystemFileDialogFilter,
            Multiselect = true,
            IsFolderPicker = IsWorkspace,
        };
        if (!DialogCoordinator.Instance.ShowOpenFileDialog(this, dataSource.DisplayName, settings))
            return;

        string[] files = settings.FileNames ?? new[] { settings.FileName };
        await AddMissingItems(files.Where(f => !string.IsNullOrEmpty(f)).ToArray());
        RaiseDataSourceChanged(DataSourceChangedByType.Catalog);
    }

    private Task UpdateItemCountAsync()
    {
        ShowUseSelection.Refresh();
        OnPropertyChanged(nameof(Complete), nameof(Error));
        return Task.CompletedTask;
    }

    private void UnregisterMessages()
    {
        foreach (SingleDataSourceViewModel row in DataSources)
            row.PropertyChanged -= OnPropertyChanged2;
    }

    public override async Task SaveToHistory()
    {
        if (!dataSource.Enabled)
            return;

        foreach (SingleDataSourceViewModel row in DataSources.Where(a => a.DataSource != null).ToList())
            await UpdateSelectionAsync(row);
    }
}
