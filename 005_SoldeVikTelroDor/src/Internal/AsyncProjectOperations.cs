/*
 * Decides whether the active map view's selection is usable, reports the path of the first
 * selected member, and reveals a given path in the Catalog pane. Validation and naming both read
 * the selection from MapView.Active. Loading searches the project's items for the path, and if it
 * is not there it adds the nearest enclosing folder connection and searches that folder instead.
 * It then activates the Catalog pane and selects the item. Data-source and item calls run inside
 * QueuedTask.Run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal {
	internal sealed class AsyncProjectOperations : MapViewTracker {
		public AsyncProjectOperations() {
		}

		protected override async Task<bool> ValidateAsync() {
			var mapView = MapView.Active;
			if (mapView is null)
				return false;
			var layers = mapView.GetSelectedLayers();
			bool compatible = false;
			if (layers.Count() == 1) {
				Layer layer = null;
				layer = layers.ElementAt(0);
				// A layer passes here only when it is connected and is a feature layer not nested
				// in a topology layer, or a raster, mosaic or KML layer.
				compatible = layer.ConnectionStatus == ConnectionStatus.Connected &&
					(layer is BasicFeatureLayer && layer.Parent is not TopologyLayer ||
					 layer is BasicRasterLayer || layer is MosaicLayer || layer is KMLLayer);
				if (!compatible) {
					// As a fallback, the layer's data connection is read. Only standard and
					// feature-dataset connections expose a dataset type, and raster, mosaic or
					// network datasets also qualify.
					var cim = await QueuedTask.Run(() => {
						return layer.GetDataConnection();
					});
					esriDatasetType? datasetType = null;
					if (cim is CIMStandardDataConnection sdc)
						datasetType = sdc.DatasetType;
					else if (cim is CIMFeatureDatasetDataConnection fdc)
						datasetType = fdc.DatasetType;
					compatible = datasetType is esriDatasetType.esriDTRasterDataset or esriDatasetType.esriDTMosaicDataset or esriDatasetType.esriDTNetworkDataset;
				}
			}
			var tables = mapView.GetSelectedStandaloneTables();
			var singleTable = tables.Count == 1 && tables[0].ConnectionStatus == ConnectionStatus.Connected;
			// The inequality acts as exclusive-or: the result is true only when exactly one of the
			// two holds. For example, one valid layer plus one connected table gives false.
			return compatible != singleTable;
		}

		public override async Task<string> GetNameAsync() {
			string fullpath = null;
			MapMember member = null;
			if (MapView.Active != null) {
				// get first selected layer in the active view
				member = MapView.Active.GetSelectedLayers()?.FirstOrDefault<MapMember>() ?? MapView.Active.GetSelectedStandaloneTables()?.FirstOrDefault();
			}
			// With no active view or no selection, null is returned.
			if (member != null)
				fullpath = await QueuedTask.Run(() => {
					return member.GetPath();
				});
			return fullpath;
		}

		public override async Task LoadAsync(string path) {
			var projectItem = Project.Current.GetProjectItem();
			if (projectItem == null)
				return;
			var item = ItemFactory.Instance.Create(path, ItemFactory.ItemType.PathItem);
			if (item == null)
				return;
			var found = await QueuedTask.Run(() => ContainsItem(projectItem.GetItems(), item, System.IO.Path.TrimEndingDirectorySeparator(path)));
			if (!found) {
				FolderConnectionProjectItem folder = null;
				var folderPath = System.IO.Path.GetDirectoryName(path);
				// Walks up the parent directories until one can be created as a folder connection.
				// At a root, GetDirectoryName returns null or empty, which ends the loop.
				while (!string.IsNullOrEmpty(folderPath)) {
					folder = ItemFactory.Instance.Create(folderPath, ItemFactory.ItemType.PathItem) as FolderConnectionProjectItem;
					if (folder != null)
						break;
					folderPath = System.IO.Path.GetDirectoryName(folderPath);
				}
				if (folder == null)
					return;
				if (await QueuedTask.Run(() => Project.Current.AddItem(folder)))
					found = await QueuedTask.Run(() => ContainsItem(folder.GetItems(), item, System.IO.Path.TrimEndingDirectorySeparator(path)));
			}
			if (!found)
				return;
			var projectWindow = Project.GetCatalogPane(true);
			if (projectWindow is not DockPane dockPane)
				return;
			dockPane.Activate();
			if (item.TypeID == "<item type>") {
				var parentItem = ItemFactory.Instance.Create(System.IO.Path.GetDirectoryName(path), ItemFactory.ItemType.PathItem);
				await QueuedTask.Run(() => parentItem.GetItems().ToArray());
			}
			await projectWindow.SelectItemAsync(item, true, false, null);
		}

		/// <summary>
		/// Matches direct children by reference or by case-insensitive path. Otherwise it recurses
		/// only into the first child that is the target itself, a backslash-separated ancestor of
		/// it (for example C:\Data for C:\Data\a.gdb\fc), or a container whose path prefixes it. It
		/// returns false when no child matches.
		/// </summary>
		static bool ContainsItem(IEnumerable<Item> items, Item item, string path = null) {
			path ??= System.IO.Path.TrimEndingDirectorySeparator(item.Path);
			Item parent = null;
			foreach (var child in items) {
				if (ReferenceEquals(item, child) ||
					string.Compare(item.Path, child.Path, System.StringComparison.InvariantCultureIgnoreCase) == 0)
					return true;
				var childPath = System.IO.Path.TrimEndingDirectorySeparator(child.Path);
				if (path.StartsWith(childPath + '\\') ||
					path == childPath ||
					path.StartsWith(childPath) && child.IsContainer) {
					parent = child;
					break;
				}
			}
			return parent != null && ContainsItem(parent.GetItems(), item, path);
		}
	}
}
