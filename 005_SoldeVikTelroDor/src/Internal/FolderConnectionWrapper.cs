/*
 * Wraps an ArcGIS Pro folder connection project item so the smart catalog can use it as a paste
 * and drop target. Its name comes from the wrapped item, and it reports no extension and no
 * properties. Paste and drop each pair a check with an action. CanPaste and CanDrop reject a null
 * or empty source, a null destination, and destinations typed as geodatabases, packages, or server
 * or database connections, then filter each source item by type. Paste and DropAsync handle items
 * in array order through InternalExtensions and stop at the first failure, without undoing items
 * already handled.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Catalog;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    sealed class FolderConnectionWrapper : ItemWrapper, ICatalogPaster
    {
        /// <summary>
        /// Kept with its concrete type so Name can read it without casting the base item.
        /// </summary>
        private readonly FolderConnectionProjectItem folderConnectionItem;

        public FolderConnectionWrapper(FolderConnectionProjectItem item, ItemWrapper parent = null) :
          base(item, parent)
        {
            folderConnectionItem = item;
        }

        public override string Name => folderConnectionItem.Name;

        public override string Extension => null;

        public override bool HasProperties => false;

        /// <summary>
        /// Returns an already completed task, since HasProperties is false and there is nothing to
        /// show.
        /// </summary>
        public override Task ShowProperties() => Task.FromResult(default(int));

        public bool CanPaste(ItemWrapper[] source, ItemWrapper destination)
        {
            if (source == null || source.Length == 0 || destination == null)
            {
                return false;
            }
            // Lower-casing makes the match case-insensitive, so a destination typed ".GDB" is
            // refused like ".gdb".
            string text = destination.TypeID.ToLower();
            if (text == ".gdb" || text == ".mdb" || text == ".sde" || text == ".lpk" || text == ".gpk" || text == ".ags")
            {
                return false;
            }
            // Every source item must pass. One unsupported item, such as a ".lyrx" among ".mxd"
            // items, rejects the whole paste.
            foreach (ItemWrapper itemWrapper in source)
            {
                if (!IsSupportedType(itemWrapper.TypeID))
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsSupportedType(string type)
        {
            string text = type.ToLower();
            // ".lyrx" is refused, while ".lyr", ".layer" and ".lyr_x" are accepted further down.
            if (text == ".lyrx")
            {
                return false;
            }
            if (text == ".ags" || text == ".sde" || text == ".aprx" || text == ".atbx")
            {
                return true;
            }
            if (text == ".pyt")
            {
                return true;
            }
            if (text == ".tbx" || text == ".mxd" || text == ".lyr")
            {
                return true;
            }
            // Any type not listed here returns false.
            switch (text)
            {
                case ".gpkx":
                case ".lpkx":
                case ".sddl":
                case ".gpk":
                case ".lpk":
                case ".colorsetx":
                case ".stylx":
                case ".stylexml":
                case ".addinpackage":
                case ".contrpackage":
                case ".statepackage":
                case ".tbx_metadata":
                case ".prj___wkt":
                case ".prj___xml":
                case ".docx___xml":
                case ".pptx___xml":
                case ".addinx":
                case ".pictx":
                case ".contrx":
                case ".xlsx___xml":
                case ".gdb_localpath":
                case ".wtx_metadata":
                case ".clrexpr":
                case ".mapstyle":
                case ".ofsexpr":
                case ".locexpr":
                case ".sizexpr":
                case ".style___":
                case ".angexpr":
                case ".projecttemplate":
                case ".mapx":
                case ".pitemcollection":
                case ".nadatastore":
                case ".querylayerdef":
                case ".csvddtp":
                case ".layer":
                case ".lyr_x":
                    return true;
                default:
                    return false;
            }
        }

        public async Task<bool> Paste(ItemWrapper[] source, ItemWrapper
        destination, ICancelTracker token)
        {
            // Items are awaited one at a time, and the cancel tracker is passed to each call. The
            // first item that returns false ends the loop with false, and later items are not
            // attempted.
            foreach (ItemWrapper itemWrapper in source)
            {
                if (!await InternalExtensions.PasteItemAsync(itemWrapper, destination, token))
                {
                    return false;
                }
            }
            return true;
        }

        public bool CanDrop(ItemWrapper[] source, ItemWrapper destination)
        {
            if (source == null || source.Length == 0 || destination == null)
            {
                return false;
            }
            string text = destination.TypeID.ToLower();
            // Uses the same destination exclusions as CanPaste.
            if (text == ".gdb" || text == ".mdb" || text == ".sde" || text == ".lpk" || text == ".gpk" || text == ".ags")
            {
                return false;
            }
            foreach (ItemWrapper itemWrapper in source)
            {
                string type = itemWrapper.TypeID;
                // Dropping accepts only file-system and database connections, compared
                // case-insensitively. Any other type rejects the whole drop.
                if (string.Equals(type, "FileSystemConnection", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (!string.Equals(type, "DatabaseConnection", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        public async Task<bool> DropAsync(ItemWrapper[] source, ItemWrapper
        destination, ICancelTracker token)
        {
            foreach (ItemWrapper itemWrapper in source)
            {
                // Dispatches by type ID. A source of any other type matches neither branch and is
                // skipped instead of failing, so CanDrop is what keeps such items out.
                if (string.Equals(itemWrapper.TypeID,
                "FileSystemConnection", StringComparison.OrdinalIgnoreCase))
                {
                    if (!await
                        InternalExtensions.DropFileItemAsync(itemWrapper, destination, token))
                    {
                        return false;
                    }
                }
                else if (string.Equals(itemWrapper.TypeID, "DatabaseConnection",
                StringComparison.OrdinalIgnoreCase))
                {
                    if (!await InternalExtensions.DropDatabaseItemAsync(itemWrapper, destination,
                    token))
                        return false;
                }
            }
            return true;
        }
    }
}
