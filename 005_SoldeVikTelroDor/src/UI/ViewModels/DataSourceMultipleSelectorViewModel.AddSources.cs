/*
 * Adds entries to DataSources from a typed path, an array of paths or a set of layers, and records
 * a selected source in the Favorites and History lists. Each adder skips entries already present,
 * opens or wraps the source through the dataSource field with -1, and passes only non-null results
 * to AddSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed partial class DataSourceMultipleSelectorViewModel : ParameterPageViewModel, IHistoryViewModel
  {
    /// <summary>
    /// Returns false for an empty path or a duplicate. Otherwise it returns true once the open has
    /// been attempted, even if that open yielded null.
    /// </summary>
    private async Task<bool> TryAddDataSourceAsync(string path)
    {
      if (string.IsNullOrEmpty(path))
        return false;
      // handle case insensitive match to current Items
      if (DataSources.Any((a) => string.Equals(path, a.DataSourcePath, StringComparison.CurrentCultureIgnoreCase) ||
        string.Equals(path, a.DataSource?.Identifier, StringComparison.CurrentCultureIgnoreCase)))
        return false;
      var value = await dataSource.OpenSourceAsync(path, -1);
      if (value != null)
        AddSource(new SingleDataSourceViewModel(value, path));
      // NewPath is cleared only after an open attempt, so a rejected duplicate leaves the typed
      // text in place.
      NewPath = string.Empty;
      return true;
    }

    private async Task UpdateSelectionAsync(SingleDataSourceViewModel item)
    {
      var key = item.DataSource;
      string name = await key.GetTextAsync();
      DataSourceDescriptor descriptor = await key.DescribeAsync();

      // Favorites are matched on Value and History on Name; new history items set both to the same
      // text.
      DataSourceItem? found = Favorites.Items.FirstOrDefault((a) => a.Value == name);
      if (found != null)
        found.IsFavorite = true;
      Favorites.ClearSelection();

      found = History.Items.FirstOrDefault((a) => a.Name == name);
      if (found == null)
      {
        var newItem = new DataSourceItem
        {
          Name = name,
          Value = name,
          IsFavorite = item.IsFavorite,
          DataSourceDescriptor = descriptor
        };
        History.Add(newItem);
      }
      else
        found.IsFavorite = item.IsFavorite;
      Refresh();
    }

    private async Task AddMissingItems(string[] fileInfos)
    {
      foreach (var f in fileInfos)
      {
        // This comparison is case-sensitive, so "A.shp" and "a.shp" are both opened.
        if (DataSources.Any((a) => (a.DataSourcePath == f) || (a.DataSource?.Identifier == f)))
          continue;
        var value = await dataSource.OpenSourceAsync(f, -1);
        if (value != null)
          AddSource(new SingleDataSourceViewModel(value, f));
      }
    }

    private async Task AddMissingItems(IReadOnlyCollection<ILayer> layersToAdd)
    {
      if (layersToAdd.Count == 0)
        return;
      // Only IFeatureSource entries contribute names; upper-casing both sides makes "Roads" and
      // "ROADS" count as the same layer.
      var names = DataSources.Select((a) => a.DataSource).OfType<IFeatureSource>().Select((a) => a.Layer.Name.ToUpperInvariant()).ToHashSet();
      foreach (var layer in layersToAdd)
      {
        var name = layer.Name;
        if (names.Contains(name.ToUpperInvariant()))
          continue;
        var value = await dataSource.AddLayerAsync(layer, -1);
        if (value != null)
          AddSource(new SingleDataSourceViewModel(value, layer.Name));
      }
    }
  }
}
