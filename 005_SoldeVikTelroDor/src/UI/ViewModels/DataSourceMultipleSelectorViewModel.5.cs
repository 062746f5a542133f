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
    private async Task<bool> TryAddDataSourceAsync(string path)
    {
      if (string.IsNullOrEmpty(path))
        return false;
      // handle case insensitive match to current Items
      if (Items.Any((a) => string.Equals(path, a.Name, StringComparison.CurrentCultureIgnoreCase) ||
        string.Equals(path, a.Dataset.Path, StringComparison.CurrentCultureIgnoreCase)))
        return false;
      var value = await dataSource.GetDataSourceAsync(path, -1);
      if (value != null)
        AddItem(new SingleDataSourceViewModel(value, path));
      SearchText = string.Empty;
      return true;
    }

    private async Task UpdateSelectionAsync(SingleDataSourceViewModel item)
    {
      var key = item.Dataset;
      string name = await key.GetNameAsync();
      DataSourceDescriptor descriptor = await key.GetDescriptorAsync();

      DataSourceItem? found = Selection.Items.FirstOrDefault((a) => a.Source == name);
      if (found != null)
        found.IsChecked = true;
      Selection.Clear();

      found = ActiveSelection.Items.FirstOrDefault((a) => a.Name == name);
      if (found == null)
      {
        var newItem = new DataSourceItem
        {
          Name = name,
          Source = name,
          IsChecked = item.IsChecked,
          Descriptor = descriptor
        };
        ActiveSelection.Add(newItem);
      }
      else
        found.IsChecked = true;
      Refresh(name);
    }

    private async Task AddMissingItems(string[] fileInfos)
    {
      foreach (var f in fileInfos)
      {
        if (Items.Any((a) => (a.Dataset.Path == f) || (a.Dataset.CatalogName == f)))
          continue;
        var value = await dataSource.GetDataSourceAsync(f, -1);
        if (value != null)
          AddItem(new SingleDataSourceViewModel(value, f));
      }
    }

    private async Task AddMissingItems(IReadOnlyCollection<ILayer> layersToAdd)
    {
      if (layersToAdd.Count == 0)
        return;
      var names = Items.Select((a) => a.Dataset).OfType<IFeatureSource>().Select((a) => a.Layer.Name.ToUpperInvariant()).ToHashSet();
      foreach (var layer in layersToAdd)
      {
        var name = layer.Name;
        if (names.Contains(name.ToUpperInvariant()))
          continue;
        var value = await dataSource.GetDataSourceAsync(layer, -1);
        if (value != null)
          AddItem(new SingleDataSourceViewModel(value, layer.Path));
      }
    }
  }
}
