/*
 * Keeps the multiple data source page in step with its lists. Browsing picks files or folders
 * through either a file dialog or an item browser, then loads them. Each source view model can
 * also be mirrored into a DataSourceList item. A source view model and a list item are matched by
 * comparing the source's awaited value with the item's Path, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework;
using System.Linq;
using SoldeVik.TelroDor.Parameters;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class DataSourceMultipleSelectorViewModel : ParameterPageViewModel, IHistoryViewModel
    {
		private async void InsertName(object source)
		{
			try
			{
				var item = source as DataSourceItem;
				if (item == null)
				{
					return;
				}
				// Matches are gathered first and only then updated, and ToList walks a copy, so
				// changes to SingleDataSources during the awaits do not disturb the loop.
				var selected = new List<SingleDataSourceViewModel>();
				foreach (var item2 in SingleDataSources.ToList())
				{
					if (string.Compare(await item2.DataSource.GetValueAsync(), item.Path, StringComparison.OrdinalIgnoreCase) == 0)
					{
						selected.Add(item2);
					}
				}
				foreach (var item3 in selected)
				{
					item3.SetExternalValue(item.Name);
				}
			}
			catch
			{
			}
		}

		private async Task BrowseFiles()
		{
			string[] files = null;
			// UseFileDialog picks the file dialog; otherwise BrowseFolders decides between folder
			// mode and file mode of the item browser.
			if (UseFileDialog)
			{
				FileDialogSettings settings = new FileDialogSettings
				{
					Filter = FileFilter,
					MultiSelect = true
				};
				if (DialogCoordinator.Instance.ShowOpenFileDialog(this, DefaultFolder, settings))
				{
					files = settings.FileNames;
				}
			}
			else
			{
				ItemBrowser itemBrowser = new ItemBrowser(BrowseFilters, dataSource.Dataset, multiSelect: true);
				if (BrowseFolders)
				{
					if (itemBrowser.BrowseFolders())
					{
						files = itemBrowser.Result.ToArray();
					}
				}
				else
				{
					if (itemBrowser.BrowseFiles())
					{
						files = itemBrowser.Result.ToArray();
					}
				}
			}
			// A cancelled browse leaves files null and an empty pick is ignored, so nothing is
			// loaded and no change is notified.
			if (files != null && files.Length != 0)
			{
				await VisualiseFiles(files);
			}
		}

		private async Task UncheckSourceItems(SingleDataSourceViewModel source)
		{
			var sourceDataSource = source.DataSource;
			if (sourceDataSource == null)
			{
				return;
			}
			string path = await sourceDataSource.GetValueAsync();
			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			// The selected item is unchecked before ClearSelection, because after that it can no
			// longer be reached through SelectedItem.
			if (DataSourceList.SelectedItem != null)
			{
				DataSourceList.SelectedItem.IsChecked = false;
			}
			DataSourceList.ClearSelection();
			// Every matching item is unchecked, so duplicate paths are all handled.
			foreach (DataSourceItem dataSourceItem in SelectedList.Items.Where((DataSourceItem ipt) => string.Equals(ipt.Path, path, StringComparison.OrdinalIgnoreCase)))
			{
				dataSourceItem.IsChecked = false;
			}
		}

		private async Task VisualiseFiles(IEnumerable<string> files)
		{
			if (files == null || !files.Any())
			{
				return;
			}
			try
			{
				try
				{
					// Items are loaded before the refresh, and any exception is logged rather than
					// rethrown.
					await LoadItems(files.ToArray());
					await RefreshItemsAsync();
				}
				catch (Exception ex)
				{
					ErrorHandler.Log(ex, "");
				}
			}
			finally
			{
				// Runs even when loading or refreshing fails, so the catalog change is always
				// raised.
				NotifyDataSourceChanged(DataSourceChangedByType.Catalog);
			}
		}

		private async Task VisualizeDataSourceList()
		{
			if (!dataSource.HasDescriptors)
			{
				return;
			}
			foreach (SingleDataSourceViewModel source in SingleDataSources)
			{
				var sourceDataSource = source.DataSource;
				if (sourceDataSource == null)
				{
					continue;
				}
				DataSourceDescriptor descriptor = await sourceDataSource.GetDescriptorAsync();
				string value = await sourceDataSource.GetValueAsync();
				// Sources with no value get no list item, and both Name and Path take the value.
				if (string.IsNullOrEmpty(value))
				{
					continue;
				}
				ItemListControlViewModel list = DataSourceList;
				DataSourceItem dataSourceItem = new DataSourceItem
				{
					Name = value,
					Path = value,
					IsChecked = source.IsChecked,
					Descriptor = descriptor
				};
				list.Add(dataSourceItem);
				ItemSelectionChanged(DataSourceList.SelectedItem, isAdd: true);
			}
		}
	}
}
