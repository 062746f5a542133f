/*
 * Deletes the selected catalog items after the user confirms, reloads the list and reselects an
 * item near the last deleted one. The two static helpers build item arrays from all or filtered
 * catalog paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
	public partial class CatalogPanelViewModel : BaseViewModel
	{
		async Task DeleteAsync()
		{
			if (_catalog == null)
				return;

			try
			{
				// Parent rows are excluded, so a selection of only parents deletes nothing.
				var selected = SelectedItems.Where(x => !(x is ParentItemViewModel)).ToArray();
				if (selected.Length == 0)
					return;

				var items = selected.Select(x => x.Item).ToArray();
				bool? confirmed = DataItems.ConfirmDelete(items.Select(x => x.Path).ToArray());
				// A null answer counts as a refusal.
				if (!confirmed.HasValue || !confirmed.Value)
					return;

				var lastItem = selected.Last();
				var allItems = Items.ToList();
				// Position is read from the list before reload.
				int index = allItems.IndexOf(lastItem);

				StatisticsHelper.Start(this.StatisticsName, StatisticsPropertyType.Delete);
				await this.RunCancellableAsync(Strings.CatalogPanelViewModel_Deleting, tracker => DataItems.DeleteAsync(items, tracker));
				await ReloadAsync();

				// keep the selection near the position of the last deleted item
				allItems = Items.ToList();
				// If index was 5 and reload leaves 4 items, item 3 is selected; an empty list
				// gives -1 and leaves the selection as it was.
				index = Math.Min(index, allItems.Count - 1);
				if (index >= 0)
					SelectedItem = allItems[index];

				OnItemsDeleted(items);
			}
			catch (Exception ex)
			{
				// Failures are logged, not rethrown, so OnItemsDeleted is skipped.
				ToolLog.LogException(Strings.CatalogPanelViewModel_DeleteFailed, ex);
			}
			finally
			{
				StatisticsHelper.End(this.StatisticsName, false);
			}
		}


		static async Task<ItemWrapper[]> FindAllAsync()
		{
			IReadOnlyList<string> paths = await CatalogPaths.GetAllAsync();
			if (paths == null)
				return null;

			// Paths that FromPath returns null for are dropped; a null path list yields null.
			return paths.Select(x => ItemWrapper.FromPath(x)).Where(x => x != null).ToArray();
		}

		static async Task<ItemWrapper[]> FindFilteredAsync()
		{
			IReadOnlyList<string> paths = await CatalogPaths.GetFilteredAsync();
			if (paths == null)
				return null;

			return paths.Select(x => ItemWrapper.FromPath(x)).Where(x => x != null).ToArray();
		}
	}
}
