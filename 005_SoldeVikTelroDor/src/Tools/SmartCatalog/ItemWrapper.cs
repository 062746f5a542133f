/*
 * Wraps a catalog item so a browsing tool can show and edit it: names with and without extension,
 * renaming, images, modified time, size, children and selection. The static Create factory chooses
 * the subclass: folder connections, geodatabases whose workspace factory does not end in
 * "FileGDB", or this base class. Children built by GetItemsAsync get their parent passed in. Other
 * wrappers find their parent later from the directory of their path. Item enumeration and refresh
 * run on QueuedTask, while most properties read the item directly and turn failures into null,
 * zero or a fallback.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Internal.Core;
using ESRI.ArcGIS.ItemIndex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.SmartCatalog
{
    [System.Diagnostics.DebuggerDisplay("{GetType().Name} - {Path}")]
    public class ItemWrapper
    {
        private Item _item;
        /// <summary>
        /// Holds the item only when it implements IProjectItemSelected, so Select and Unselect do
        /// nothing for other item kinds.
        /// </summary>
        private IProjectItemSelected _projectItemSelected;
        /// <summary>
        /// Set by the constructor for children from GetItemsAsync, otherwise filled on first read
        /// of Parent.
        /// </summary>
        private ItemWrapper _parent;
        /// <summary>
        /// Null means the extension has not been worked out yet. Empty means the item has no
        /// separate extension.
        /// </summary>
        public string _extension;

        private bool _gisRelated = true;

        /// <summary>
        /// Lowercased sidecar extensions counted as part of a shapefile's size. The static
        /// constructor fills the list before any use.
        /// </summary>
        private static readonly List<string> _shpExtensions;

        public ItemWrapper(Item item, ItemWrapper parent = null)
        {
            _item = item;
            _projectItemSelected = item as IProjectItemSelected;
            _parent = parent;
            Initialize();
        }

        private void Initialize()
        {
            // An item counts as GIS related unless its info value marks it browse-dialog-only as
            // "Folder", compared case-insensitively.
            ItemInfoValue infoValue = GetItemInfoValue();
            _gisRelated = !string.Equals("Folder", infoValue.browseDialogOnly, System.StringComparison.InvariantCultureIgnoreCase);
        }

        internal ItemInfoValue GetItemInfoValue()
        {
            return ItemInfoUtil.GetItemInfoValue(_item);
        }

        public ItemWrapper Parent
        {
            get
            {
                try
                {
                    // Any exception from resolving the parent path yields null, so callers must
                    // handle a missing parent.
                    if (_parent == null)
                        _parent = GetParent();
                    return _parent;
                }
                catch
                {
                    return null;
                }
            }
        }

        public virtual ItemWrapper GetParent()
        {
            // A null or empty directory, as for a root path, gives a null parent through
            // Create(string).
            return Create(System.IO.Path.GetDirectoryName(Path));
        }

        public bool GisRelated { get { return _gisRelated; } }

        public bool IsInvalid { get { return _item.IsInvalid; } }

        public string FullName { get { return _item.Name; } }

        public virtual string Name
        {
            get
            {
                string name = _item.Name;
                // The extension is stripped only under a folder connection, so "roads.shp" shows
                // as "roads" there and stays "roads.shp" elsewhere.
                if (!string.IsNullOrEmpty(Extension))
                {
                    name = System.IO.Path.ChangeExtension(name, null);
                }
                return name;
            }
        }

        public async Task<bool> SetName(string name)
        {
            // The result compares against the name before renaming, so a rename to the same name
            // reports false.
            string originalName = _item.Name;
            string extension = Extension;
            // Adds back the extension that Name hides, so renaming "roads" to "streets" under a
            // folder connection becomes "streets.shp".
            if (!string.IsNullOrEmpty(extension))
                name = string.Concat(name, ".", extension);
            string typeId = TypeID;
            // For these type IDs the new name gets a leading slash, so "data" becomes "/data".
            if (typeId.StartsWith("s3://") || string.Equals(typeId, "AGOL://") || typeId.StartsWith("unknown://"))
            {
                if (!name.StartsWith("/"))
                {
                    name = string.Concat("/", name);
                }
            }
            if (!await _item.Rename(name))
                return false;
            return originalName != _item.Name;
        }

        public virtual string Extension
        {
            get
            {
                // Computed once; later changes of the parent do not change the cached value.
                if (_extension == null)
                {
                    _extension = string.Empty;
                    if (Parent is FolderConnectionWrapper)
                        _extension = System.IO.Path.GetExtension(_item.Name).TrimStart('.');
                }
                return _extension;
            }
        }

        public string Path { get { return _item.Path; } }
        public string PhysicalPath { get { return _item.PhysicalPath; } }
        public string TypeID { get { return _item.TypeID; } }

        public Task<ImageSource> GetSmallImage()
        {
            return GetImage(false);
        }

        public Task<ImageSource> GetLargeImage()
        {
            return GetImage(true);
        }

        private Task<ImageSource> GetImage(bool large)
        {
            // Custom items give their own images. The large one is a ready property and the small
            // one comes from the asynchronous thumbnail.
            if (_item is CustomItemBase customItem)
            {
                if (large)
                    return Task.FromResult(customItem.LargeImage);
                else
                    return customItem.GetThumbnailAsync();
            }
            var imageSource = ItemImageManager.GetImageSourceFromItem(TypeID, null, _item.Type, large);
            // Falls back to an image chosen from the item's name when its type yields none.
            if (imageSource == null)
            {
                imageSource = ItemImageManager.GetImageSource(_item.Name, large);
            }
            return Task.FromResult(imageSource);
        }

        public void Select()
        {
            // Copied to a local before the null-conditional call.
            var selected = _projectItemSelected;
            selected?.Select();
        }

        public void Unselect()
        {
            var selected = _projectItemSelected;
            selected?.Unselect();
        }

        public virtual bool HasProperties => _item.HasProperties();

        public virtual Task ShowProperties()
        {
            return _item.ShowProperties("");
        }

        public DateTime? ModifiedTime
        {
            get
            {
                try
                {
                    // Tries, in order, the info value as a number, then as a date string, then the
                    // file or folder write time, then the item's own modified time. The first that
                    // gives a value wins.
                    string lastModifiedTime = GetItemInfoValue().lastModifiedTime;
                    if (!string.IsNullOrEmpty(lastModifiedTime))
                    {
                        double unixTimeSeconds;
                        if (double.TryParse(lastModifiedTime, out unixTimeSeconds))
                        {
                            var typeId = TypeID;
                            // Type IDs ending in ".zip" store milliseconds, others seconds, so
                            // "90" means 90 seconds normally but 0.09 seconds for a zip. The cast
                            // to long drops any fraction first.
                            var dateTime = (!string.IsNullOrEmpty(typeId) && typeId.EndsWith(".zip", StringComparison.CurrentCultureIgnoreCase)) ? DateTimeOffset.FromUnixTimeMilliseconds((long)unixTimeSeconds).LocalDateTime : DateTimeOffset.FromUnixTimeSeconds((long)unixTimeSeconds).LocalDateTime;
                            return dateTime;
                        }
                        if (DateTime.TryParse(lastModifiedTime, out DateTime dateTime1))
                        {
                            return dateTime1;
                        }

                    }
                    var path = Path;
                    if (File.Exists(path))
                    {
                        return File.GetLastWriteTime(path);
                    }

                    if (Directory.Exists(path))
                    {
                        return Directory.GetLastWriteTime(path);
                    }

                    TimeInstant modified = _item.GetModifiedTime();
                    if (modified == null) return null;

                    return modified.Time;
                }
                catch
                {
                    return null;
                }
            }
        }

        public long FileSize
        {
            get
            {
                // Shapefiles sum their sidecar files. If that throws, the size falls through to
                // the item's content length.
                if (TypeID.StartsWith(".shp"))
                {
                    try
                    {
                        return GetShapefileSize(_item.Path);
                    }
                    catch { }
                }
                return ItemInfoUtil.GetContentLength(_item);
            }
        }

        private static long GetShapefileSize(string path)
        {
            var directory = System.IO.Path.GetDirectoryName(path);
            var baseName = System.IO.Path.GetFileNameWithoutExtension(path);
            // Lists every file sharing the base name in the shapefile's folder, e.g. "roads.shp",
            // "roads.dbf" and "roads.txt".
            var files = Directory.EnumerateFiles(directory, $"{baseName}.*");
            long totalSize = 0;
            foreach (var file in files)
            {
                // Only the final extension is compared, lowercased, so "roads.txt" is skipped
                // while "ROADS.DBF" counts.
                var extension = System.IO.Path.GetExtension(file)?.ToLower();
                if (!_shpExtensions.Contains(extension))
                    continue;
                var fileInfo = new FileInfo(file);
                totalSize += fileInfo.Length;
            }
            return totalSize;
        }

        public bool IsDataset()
        {
            if (_item.IsDataset()) return true;
            // Layer files with ".qlr" type IDs and ".gmdb" type IDs count as datasets even when
            // the item says otherwise.
            if (TypeID.StartsWith(".qlr")) return true;
            return TypeID.EndsWith(".gmdb");
        }

        public bool HasItems => _item.HasItems();

        public bool IsContainer => _item.IsContainer;

        // The names of the items selected in the host's catalog pane (the catalog view's context menu heads with them).
        public static IEnumerable<string> GetSelectedTagsStrings() =>
            Project.GetCatalogPane(false)?.SelectedItems.Select(x => x.Name) ?? Enumerable.Empty<string>();

        public Task<ItemWrapper[]> GetItemsAsync()
        {
            return QueuedTask.Run(() =>
            {
                var items = _item.GetItems();
                // Only a "[DEFAULT]" type ID that is also the default folder drops children named
                // ".css", compared case-insensitively.
                bool isDefaultFolder = string.Equals(TypeID, "[DEFAULT]") && _item.IsDefaultFolder();
                // Higher sort order comes first, and equal ones order by displayed Name, which may
                // omit the extension.
                return items.Select((x) => Create(x, this)).Where((x) => !isDefaultFolder || !string.Equals(x.FullName, ".css", StringComparison.CurrentCultureIgnoreCase)).OrderByDescending<ItemWrapper, int>(x => x.GetSortOrder()).ThenBy(x => x.Name).ToArray();
            });
        }

        private int GetSortOrder()
        {
            try
            {
                // Reads a non-public SortOrder property by reflection. A missing property or
                // non-int value throws and is caught below.
                return (int)typeof(Item).GetProperty("SortOrder", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(_item);
            }
            catch
            {
                // Zero puts the item after any with a positive sort order and before any with a
                // negative one.
                return 0;
            }
        }

        public Task Refresh()
        {
            return QueuedTask.Run(() =>
            {
                _item.Refresh();
            });
        }

        public void Changed(string path)
        {
            // Builds a fresh item for the path and reports that to the current project, rather
            // than using the wrapped item.
            var item = ItemFactory.Instance.Create(path);
            Project.Current.ItemChanged(item);
        }

        public static ItemWrapper Create(string path)
        {
            // Null or empty paths give null instead of calling the item factory.
            if (string.IsNullOrEmpty(path))
                return null;
            return Create(ItemFactory.Instance.Create(path));
        }

        internal static ItemWrapper Create(Item item, ItemWrapper parent = null)
        {
            if (item == null)
                return null;

            if (item is FolderConnectionProjectItem folderConnectionItem)
            {
                // Checked before the geodatabase case, so a folder connection always gets its own
                // wrapper.
                return new FolderConnectionWrapper(folderConnectionItem, parent);
            }

            if (item is GDBProjectItem gdbItem && !gdbItem.Workspace.WorkspaceFactory.EndsWith("FileGDB"))
            {
                return new GDBItemWrapper(gdbItem, parent);
            }

            return new ItemWrapper(item, parent);
        }

        static ItemWrapper()
        {
            _shpExtensions = new List<string>();
            _shpExtensions.Add(".cpg");
            _shpExtensions.Add(".dbf");
            _shpExtensions.Add(".fbn");
            _shpExtensions.Add(".fbx");
            _shpExtensions.Add(".ixs");
            _shpExtensions.Add(".loc");
            _shpExtensions.Add(".lock");
            _shpExtensions.Add(".mxs");
            _shpExtensions.Add(".prj");
            _shpExtensions.Add(".qix");
            _shpExtensions.Add(".shp");
            _shpExtensions.Add(".sbn");
            _shpExtensions.Add(".sbx");
            _shpExtensions.Add(".shp.xml");
            _shpExtensions.Add(".shx");
        }
    }
}
