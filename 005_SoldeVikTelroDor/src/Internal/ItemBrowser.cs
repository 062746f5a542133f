using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class ItemBrowser
    {
        private static string lastBrowseDir = Project.Current.HomeFolderPath;
        private readonly BrowseProjectFilter _specialBrowseFilter;
        public const string XmlFiltersKey = "esri_browseDialogFilters_xmlFiles";

        /// <summary>Creates an instance of BrowseFilter.</summary>
        /// <param name="filterInfo">Information needed to create the filter for the browse item dialog.</param>
        /// <param name="fileNameFilter">Filter used by the browse item dialog.</param>
        public ItemBrowser(string filterInfo, string fileNameFilter = null, bool isFolder = false)
        {
            Caption = filterInfo;
            MultiSelect = isFolder;

            FileNameFilter = fileNameFilter;
        }

        /// <summary>Creates an instance of BrowseFilter</summary>
        /// <param name="filterInfo">Information needed to create the filter for the browse item dialog.</param>
        /// <param name="specialBrowseFilter">Options the browse filter is built from.</param>
        public ItemBrowser(string filterInfo, DatasetOptions specialBrowseFilter, bool isFolder = false)
        {
            Caption = filterInfo;
            MultiSelect = isFolder;

            _specialBrowseFilter = ToBrowseFilter(specialBrowseFilter);
        }

        #region Public Properties
        /// <summary>Gets or sets the Caption.</summary>
        /// <value>The Caption.</value>
        public string Caption { get; set; }

        public string FileNameFilter { get; set; }

        public bool MultiSelect { get; set; }

        public string SelectedPath { get; private set; }

        public IEnumerable<string> SelectedItems { get; private set; }
        #endregion Public Properties

        public bool Browse()
        {
            //check whether lastBrowseDir contains a google drive seeding syntax (<xxx>).
            //If so then remove it. Arcgis Pro will croak if open the OpenItemDialog
            if (lastBrowseDir.Contains("<") && lastBrowseDir.Contains(">"))
            {
                lastBrowseDir = OSHelper.UnadornedFilePath(PathSplitter.GetDirectoryName(lastBrowseDir));
            }

            var browse = new OpenItemDialog
            {
                Title = Caption,
                Filter = (
                    string.IsNullOrEmpty(FileNameFilter)
                    && _specialBrowseFilter == null
                        ? ProItemFilters.Default
                        : FileNameFilter),
                BrowseFilter = _specialBrowseFilter,
                InitialLocation = lastBrowseDir,
                MultiSelect = MultiSelect
            };

            var result = browse.ShowDialog();
            if (result != true)
                return false; 

            SelectedItems = browse.Items.Select(a => a.Path).ToArray();
            SelectedPath = SelectedItems.FirstOrDefault();
            if (!string.IsNullOrEmpty(SelectedPath))
            {
                //whether the user has selected a folder or a file we only want the folder path
                if (SelectedPath.Contains('\\')) { lastBrowseDir = OSHelper.UnadornedFilePath(PathSplitter.GetDirectoryName(SelectedPath)); }
            }
            return true;
        }

        /// <summary>Opens the item dialog on project items.</summary>
        public bool BrowseProjectItems()
        {
            var browse = new OpenItemDialog
            {
                Title = Caption,
                Filter = ProItemFilters.DataProject,
                InitialLocation = lastBrowseDir,
                MultiSelect = MultiSelect
            };

            var result = browse.ShowDialog();
            {
                if (result == true)
                {
                    SelectedItems = browse.Items.Select(a => a.Path).ToArray();
                    SelectedPath = SelectedItems.FirstOrDefault();
                    if (!string.IsNullOrEmpty(SelectedPath))
                    {
                        //whether the user has selected a folder or a file we only want the folder path
                        if (SelectedPath.Contains('\\'))
                        {
                            lastBrowseDir = OSHelper.UnadornedFilePath(PathSplitter.GetDirectoryName(SelectedPath));
                        }
                    }
                }
            }

            return (result == true);
        }

        /// <summary>Opens the item dialog on filtered items.</summary>
        public bool BrowseFilteredItems()
        {
            var browse = new OpenItemDialog
            {
                Title = Caption,
                Filter = ProItemFilters.Tasks,
                InitialLocation = lastBrowseDir,
                MultiSelect = MultiSelect
            };

            var result = browse.ShowDialog();
            {
                if (result == true)
                {
                    SelectedItems = browse.Items.Select(a => a.Path).ToArray();
                    SelectedPath = SelectedItems.FirstOrDefault();
                }
            }

            return (result == true);
        }
       
        /// <summary>Opens File Save Dialog Ex</summary>
        /// <returns>Bool, true if ok button pushed.</returns>
        public bool SaveItem()
        {
            var browse = new SaveItemDialog
            {
                Title = Caption,
                Filter = (string.IsNullOrEmpty(FileNameFilter) ? ProItemFilters.AllFiles : FileNameFilter),
                InitialLocation = lastBrowseDir,
                DefaultExt = ".xml"
            };

            var result = browse.ShowDialog();
            {
                if (result == true)
                {
                    var enteredPath = browse.FilePath.Replace(".xml", string.Empty);
                    SelectedPath = enteredPath;
                    SelectedItems = new[] { enteredPath };
                    return true;
                }
            }
            return false;
        }
    }
}
