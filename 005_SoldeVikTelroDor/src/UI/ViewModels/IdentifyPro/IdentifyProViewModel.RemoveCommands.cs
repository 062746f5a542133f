/*
 * Handles the commands that remove identified objects or layers from the identify result tree,
 * plus copy, bookmark, delete and sort helpers. RemoveCommand passes its parameter to Remove,
 * which dispatches by runtime type to RemoveObject or RemoveTocItem. Removing the only object of a
 * layer removes the whole layer. After a removal the selection moves to the neighbour now at the
 * same position, and the model is refreshed only for top-level layers. Each command is built on
 * first access and cached in its backing field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
	public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool>, IAvailabilityChecker, IDisposable
	{
		#region Public Properties

		public ICommand CopyGeometryCommand
		{
			get
			{
				// The command is created once and reused; it activates the map tool named by the
				// geometry's ComponentName.
				return _copyGeometryCommand ?? (_copyGeometryCommand = CommandBase.CreateAsyncCommand<GeometryViewModel>(
					async geometryViewModel => await Utilities.MapTools.ActivateTool(geometryViewModel.ComponentName, false), null, null, false));
			}
		}

		/// <summary>
		/// Items are joined one per line; a null item yields an empty line, so ["a", null, "b"]
		/// copies "a", "", "b". A null sequence copies an empty string.
		/// </summary>
		internal static void CopyToClipboard(IEnumerable<object> attributes)
		{
			string text;
			if (attributes == null)
			{
				text = string.Empty;
			}
			else
			{
				string separator = Environment.NewLine;
				text = string.Join(separator, attributes.Select(attr => attr?.ToString()));
			}
			CopyPasteUtilities.CopyToClipboard(text, false);
		}

		public ICommand CreateBookmarkCommand
		{
			get
			{
				return _createBookmarkCommand ?? (_createBookmarkCommand = CommandBase.CreateAsyncCommand<object>(async p => await CreateBookmark(), null, null, false));
			}
		}

		public ICommand RemoveCommand
		{
			get
			{
				return _removeCommand ??
				 (_removeCommand = CommandBase.CreateCommand2<object>(p =>
				 {
					 // Nothing runs while the tool is unavailable, so no statistics record is
					 // opened.
					 if (!CheckAvailability())
						 return;
					 if (p == null)
						 return;
					 try
					 {
						 var identifyObjectVM = p as IdentifyObjectViewModel;
						 // The statistics type follows the parameter's type; any other type starts
						 // no record, but RecordEnd in finally still runs.
						 if (identifyObjectVM != null)
							 RecordStart(ComponentName, StatisticsPropertyType.RemoveObject);
						 else if (p is TocItemViewModel)
							 RecordStart(ComponentName, StatisticsPropertyType.RemoveLayer);

						 Remove(p);
					 }
					 catch (Exception exception)
					 {
						 // Failures are logged and swallowed, so the command never throws to the
						 // UI.
						 Module.Current.LogError(exception);
					 }
					 finally
					 {
						 RecordEnd(ComponentName, false);
						 // Availability is re-evaluated because the removal may have emptied the
						 // tree.
						 CheckAvailability();
					 }
				 }, null));
			}
		}

		private void Remove(object p)
		{
			if (p == null)
				return;

			var obj = p as IdentifyObjectViewModel;
			if (obj != null)
				RemoveObject(obj);
			else
			{
				var layer = p as TocItemViewModel;
				if (layer != null)
					RemoveTocItem(layer);
			}
		}

		/// <summary>
		/// With objects [a, b, c], removing c (index 2) leaves a count of 2, equal to the index, so
		/// b is selected; removing a (index 0) selects b, now at index 0. Refresh runs only if the
		/// layer is still a top-level item.
		/// </summary>
		private void RemoveObject(IdentifyObjectViewModel identifyObjectVM, bool changeSelection = true)
		{
			var layer = identifyObjectVM.GetLayer();

			var objects = layer.GetObjects();
			if (objects.Count == 1)
			{
				RemoveTocItem(layer, changeSelection);
				return;
			}

			var index = objects.IndexOf(identifyObjectVM);
			if (objects.Remove(identifyObjectVM))
			{
				if (changeSelection)
				{
					var lastIndex = objects.Count;
					if (index == lastIndex)
						SelectedItem = objects.LastOrDefault();
					else if (index < lastIndex)
						SelectedItem = objects[index];
				}
				if (TocItems.Contains(layer))
					Model.OnRefresh(new IFeatureRecord[] { identifyObjectVM.Model });
			}
		}

		/// <summary>
		/// The item is removed from its group's children, or from TocItems when it has no group.
		/// Removing the last item selects the last object of the new last item; otherwise the first
		/// object of the item now at the same index.
		/// </summary>
		private void RemoveTocItem(TocItemViewModel tocItemVM, bool changeSelection = true)
		{
			var groupVM = tocItemVM.GetGroup();
			var parent = groupVM == null ? null : groupVM.GetChildren().Value;

			var items = parent ?? TocItems;
			var index = items.IndexOf(tocItemVM);
			if (items.Remove(tocItemVM))
			{
				if (changeSelection)
				{
					var lastIndex = items.Count;
					var item = items.LastOrDefault();
					if (index == lastIndex)
						SelectedItem = item?.GetObjects().Last();
					else if (index < lastIndex)
						SelectedItem = items[index].GetObjects().FirstOrDefault();
				}
				var tocItems = tocItemVM.GetObjects().Select(obj => obj.Model).ToArray();
				// Only top-level removals notify the model.
				if (items == TocItems)
					Model.OnRefresh(tocItems);
			}
		}

		public ICommand DeleteCommand
		{
			get
			{
				return _deleteCommand ?? (_deleteCommand = CommandBase.CreateAsyncCommand<object>(
				 async p =>
				 {
					 await Delete(p);
				 }, null, null, false));
			}
		}

		/// <summary>
		/// An object is editable when its owning layer is.
		/// </summary>
		private bool IsEditable(object p)
		{
			var tocItemVM = GetTocItem(p);
			if (tocItemVM == null)
				return false;
			return tocItemVM.IsEditable();
		}

		/// <summary>
		/// Normalises the parameter to an array of object view models, or null for other types.
		/// </summary>
		private IdentifyObjectViewModel[] GetIdentifyObjectsVMs(object p)
		{
			if (p == null)
				return null;

			var obj = p as IdentifyObjectViewModel;
			if (obj != null)
				return new[] { obj };

			var item = p as TocItemViewModel;
			return item?.GetObjects().ToArray();
		}

		private IFeatureRecord[] GetIdentifyObjects(object p)
		{
			if (p == null)
				return null;

			var obj = p as IdentifyObjectViewModel;
			if (obj != null)
				return new[] { obj.Model };

			var item = p as TocItemViewModel;
			return item?.GetObjects().Select(obj => obj.Model).ToArray();
		}

		private TocItemViewModel GetTocItem(object p)
		{
			if (p == null)
				return null;

			var obj = p as IdentifyObjectViewModel;
			if (obj != null)
				return obj.GetLayer();

			var item = p as TocItemViewModel;
			if (item != null)
				return item;

			return null;
		}

		public LocationViewModel Location { get; set; }

		#endregion

		#region Private Methods

		/// <summary>
		/// Clears any existing sort; only a name sort adds an ascending description, so other types
		/// leave the view unsorted.
		/// </summary>
		private void Sort(ListSortType sortType)
		{
			var sv = CollectionViewSource.GetDefaultView(IdentifyObjects);
			sv.SortDescriptions.Clear();
			if (sortType == ListSortType.Name)
			{
				sv = CollectionViewSource.GetDefaultView(IdentifyObjects);
				var sd = new SortDescription();
				sd.Direction = ListSortDirection.Ascending;
				sd.PropertyName = StringResourceDecoder.Decrypt("\uF191\uF1BE\uF1B2\uF1BA", 61785);
				sv.SortDescriptions.Add(sd);
			}
		}

		/// <summary>
		/// Every object in every layer re-evaluates itself against the predicate.
		/// </summary>
		public void ReloadObjects(Predicate<IFeatureRecord> changed)
		{
			foreach (var obj in TocItems.SelectMany(x => x.GetObjects()))
				obj.OnRefresh(changed);
		}

		public void RemoveObjects(Func<IFeatureRecord, bool?> deleted)
		{
			TocItemService.RemoveTocItems(this, TocItems, deleted);
		}

		#endregion
	}
}
