/*
 * Wraps the ArcGIS Pro catalog browse dialogs for opening items, workspaces or geodatabases, and
 * for saving. A caller sets Caption, Filter and Multiselect through the constructor or the
 * properties, then calls one Show method. On a true result the caller reads SelectedCatalogPath
 * and SelectedCatalogPathes; on cancel, those keep whatever an earlier call left. All instances
 * share one static remembered folder, which each dialog uses as its starting location.
 */
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Tools.Utilities
{
    public sealed class ItemDialogProvider
    {
        public const string XmlFilesFilter = "esri_browseDialogFilters_xmlFiles";

        public ItemDialogProvider(string dialogCaption, string filter = null, bool multiSelect = false)
        {
            this.Caption = dialogCaption;
            this.Filter = filter;
            this.Multiselect = multiSelect;
        }

        public string Caption { get; set; }

        public string Filter { get; set; }

        public bool Multiselect { get; set; }

        public string SelectedCatalogPath
        {
            get; private set;
        }

        public IEnumerable<string> SelectedCatalogPathes
        {
            get; private set;
        }

        /// <summary>
        /// Shared by every instance and starts at the user's Documents folder; the item and
        /// workspace open dialogs move it to the parent of the first chosen item.
        /// </summary>
        private static string _lastSelectedFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);

        public bool ShowOpenDialog()
        {
            // A remembered path inside a file geodatabase is stepped up one level, e.g.
            // C:\data\roads.gdb becomes C:\data, so the browser starts in the folder that holds
            // it.
            if (_lastSelectedFolderPath.Contains(".gdb") && _lastSelectedFolderPath.Contains("\\"))
                _lastSelectedFolderPath = System.IO.Path.GetDirectoryName(_lastSelectedFolderPath);

            var fileDialog = new OpenItemDialog()
            {
                Title = Caption,
                Filter = string.IsNullOrEmpty(Filter) ? ItemFilters.composite_addToMap : Filter,
                InitialLocation = _lastSelectedFolderPath,
                MultiSelect = Multiselect
            };

            // ShowDialog returns a nullable bool, so both false and null count as cancelled and
            // leave the selection properties unchanged.
            if (fileDialog.ShowDialog() != true)
                return false;

            SelectedCatalogPathes = fileDialog.Items.Select(x => x.Path).ToArray();
            // The first chosen item becomes the single path; if no item was returned, the array is
            // empty and SelectedCatalogPath is null.
            SelectedCatalogPath = SelectedCatalogPathes.FirstOrDefault();

            // Only a path containing a backslash is used for the remembered folder, e.g. choosing
            // C:\data\roads.shp stores C:\data.
            if (!string.IsNullOrEmpty(SelectedCatalogPath) && SelectedCatalogPath.Contains('\\'))
                _lastSelectedFolderPath = System.IO.Path.GetDirectoryName(SelectedCatalogPath);

            return true;
        }

        public bool ShowOpenWorkspaceDialog()
        {
            // Always uses the all-workspaces filter and ignores the Filter property.
            var fileDialog = new OpenItemDialog()
            {
                Title = Caption,
                Filter = ItemFilters.workspaces_all,
                InitialLocation = _lastSelectedFolderPath,
                MultiSelect = Multiselect
            };

            var result = fileDialog.ShowDialog() == true;
            if (result)
            {
                SelectedCatalogPathes = fileDialog.Items.Select(x => x.Path).ToArray();
                SelectedCatalogPath = SelectedCatalogPathes.FirstOrDefault();

                if (!string.IsNullOrEmpty(SelectedCatalogPath) && SelectedCatalogPath.Contains('\\'))
                    _lastSelectedFolderPath = System.IO.Path.GetDirectoryName(SelectedCatalogPath);
            }

            return result;
        }

        public bool ShowOpenGeodatabaseDialog()
        {
            // Unlike the other open dialogs, a geodatabase selection does not update the
            // remembered folder.
            var fileDialog = new OpenItemDialog()
            {
                Title = Caption,
                Filter = ItemFilters.geodatabases,
                InitialLocation = _lastSelectedFolderPath,
                MultiSelect = Multiselect
            };

            var result = fileDialog.ShowDialog() == true;
            if (result)
            {
                SelectedCatalogPathes = fileDialog.Items.Select(x => x.Path).ToArray();
                SelectedCatalogPath = SelectedCatalogPathes.FirstOrDefault();
            }

            return result;
        }

        public bool ShowSaveDialog()
        {
            // Filter falls back to all feature classes, and Multiselect is not applied; the single
            // chosen path is stored in both selection properties.
            var fileDialog = new SaveItemDialog
            {
                Title = Caption,
                Filter = string.IsNullOrEmpty(Filter) ? ItemFilters.featureClasses_all : Filter,
                InitialLocation = _lastSelectedFolderPath,
                BrowseFilterExtensionTypeName = "",
            };

            if (fileDialog.ShowDialog() != true)
                return false;

            var res = fileDialog.FilePath.Replace(fileDialog.BrowseFilterExtensionTypeName, string.Empty);
            SelectedCatalogPath = res;
            SelectedCatalogPathes = new[] { res };
            return true;
        }
    }
}
