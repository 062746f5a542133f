/*
 * Copies, moves, renames and deletes catalog items by running geoprocessing tools through Arcpy,
 * and picks destination names that do not collide with what is already in the target. The public
 * Copy overload tries the two Clipboard paste routes first. The per-item operations build a
 * destination by combining the target path with a name from GetAvailableName or
 * GetAvailableFileName. GetAvailableName resolves the source to a table name, cleans it for the
 * target and passes it to GetUniqueName, which opens the destination and appends a separator and
 * counter until nothing existing matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.Internal;

internal static class ItemCopyHelper
{
    /// <summary>
    /// Shared by DatastoreOpener.Resolve and DatastoreOpener.Open, so source paths and destination
    /// paths are recognised by the same set of datastore kinds: file and mobile geodatabases,
    /// databases, grid formats, folders and generic items.
    /// </summary>
    private static readonly IDatastoreOpener[] Openers =
    [
        DatastoreOpeners.FileGeodatabase(), DatastoreOpeners.MobileGeodatabase(), DatastoreOpeners.Database(),
        GridFormats.CreateOpener(), DatastoreOpeners.Folder(), ItemFactory.CreateOpener()
    ];

    /// <summary>
    /// Checks on the queued thread whether the item can be placed at the specified path.
    /// </summary>
    internal static async Task<bool> ValidateItemPathAsync(this Item item, string path)
    {
        // Without the core module there is nothing to validate against, so the item is reported as
        // not placeable.
        CoreModule? module = ItemPaths.GetCoreModule();
        if (module is null)
            return false;

        try
        {
            // ItemPaths.Validate runs inside QueuedTask.Run, ArcGIS Pro's worker thread for Core
            // calls. Any exception it throws is logged and treated as an invalid path rather than
            // propagated.
            return await QueuedTask.Run(() => ItemPaths.Validate(module, item, path));
        }
        catch (Exception ex)
        {
            Logger.LogException(ex);
            return false;
        }
    }

    #region Copy/Paste Methods

    public static bool CanCopy(ItemWrapper[] items, ICatalogPaster? clip, ItemWrapper target)
    {
        // True when either paste route accepts the items, which are the same two routes Copy
        // tries, in the same order.
        return Clipboard.CanPasteItems(clip, items, target) || Clipboard.CanPasteToTarget(clip, items, target);
    }

    /// <summary>
    /// Copies items to a specified target location.
    /// </summary>
    /// <param name="items">The items to copy.</param>
    /// <param name="clip">The paster that performs the paste.</param>
    /// <param name="target">The target location for copied items.</param>
    /// <param name="token">To check if operation should be canceled.</param>
    /// <returns>True if the copy process succeeds; otherwise, false.</returns>
    public static async Task<bool> Copy(ItemWrapper[] items, ICatalogPaster? clip, ItemWrapper target, ICancelTracker? token)
    {
        // Pasting the items themselves takes precedence and pasting into the target is the
        // fallback. When neither applies, false is returned and no paste runs.
        if (Clipboard.CanPasteItems(clip, items, target))
            return await Clipboard.PasteItems(clip, items, target, token);

        if (Clipboard.CanPasteToTarget(clip, items, target))
            return await Clipboard.PasteToTarget(clip, items, target, token);

        return false;
    }

    internal static async Task<bool> Copy(ItemWrapper a, ItemWrapper target, ICancelTracker? token)
    {
        // Only trackers that are also an ICancellationSource supply a token; otherwise the tool
        // runs without cancellation. The methods below follow the same pattern.
        CancellationToken? cancellation = token is ICancellationSource source ? source.Token : null;
        string sourcePath = a.Path;
        string targetPath = target.Path;
        // Geodatabase project items and folder connections are named from the file system, with
        // the extension kept only for geodatabase items. Every other item goes through
        // datastore-aware naming with no default extension.
        string? name = a is GdbProjectItemWrapper || a is FolderConnectionWrapper
            ? GetAvailableFileName(sourcePath, targetPath, a is GdbProjectItemWrapper)
            : GetAvailableName(sourcePath, targetPath, "");
        string destination = Path.Combine(targetPath, name!);

        // A tool call that completes without throwing yields true.
        await Arcpy.ExecuteAsync(Arcpy.Management.Copy(sourcePath, destination), cancellation, GPExecuteToolFlags.None);
        return true;
    }

    internal static async Task<bool> RenameItemAsync(ItemWrapper a, ItemWrapper target, ICancelTracker? token)
    {
        CancellationToken? cancellation = token is ICancellationSource source ? source.Token : null;
        string sourcePath = a.Path;
        string targetPath = target.Path;
        // Naming goes through the datastore path, with a decoded default extension applied when
        // the source name has none. The item is then renamed to that destination.
        string? name = GetAvailableName(sourcePath, targetPath, StringResourceDecoder.Decrypt("", 60136));
        string destination = Path.Combine(targetPath, name!);

        await Arcpy.ExecuteAsync(Arcpy.Management.Rename(sourcePath, destination), cancellation, GPExecuteToolFlags.None);
        return true;
    }

    internal static async Task<bool> DeleteItemAsync(ItemWrapper a, ItemWrapper target, ICancelTracker? token)
    {
        CancellationToken? cancellation = token is ICancellationSource source ? source.Token : null;
        string sourcePath = a.Path;
        string targetPath = target.Path;
        // The name in the target is chosen as in RenameItemAsync but with a different decoded
        // default extension, then the Move tool runs from the source path to that destination.
        string? name = GetAvailableName(sourcePath, targetPath, StringResourceDecoder.Decrypt("", 58512));
        string destination = Path.Combine(targetPath, name!);

        await Arcpy.ExecuteAsync(Arcpy.Management.Move(sourcePath, destination), cancellation, GPExecuteToolFlags.None);
        return true;
    }

    public static async Task RemoveItemsAsync(ItemWrapper[] items, ICancelTracker? token)
    {
        CancellationToken? cancellation = token is ICancellationSource source ? source.Token : null;
        // All paths go to a single Delete tool call, so the items are removed in one geoprocessing
        // run.
        await Arcpy.ExecuteAsync(Arcpy.Management.Delete(items.Select(i => i.Path).ToArray()), cancellation, GPExecuteToolFlags.None);
    }

    #endregion

    #region Naming Methods

    /// <summary>
    /// a is the source path, b the destination container and c the extension used when the source
    /// name has none. Null means the source could not be resolved to a named table.
    /// </summary>
    private static string? GetAvailableName(string a, string b, string c = "")
    {
        if (string.IsNullOrEmpty(a))
            return null;

        var (found, datastore, _, tableName) = DatastoreOpener.Resolve(a, Openers);
        if (!found)
            return null;

        SQLSyntax? syntax = Datastores.GetSqlSyntax(datastore);
        // For SQL-backed stores the table name is parsed and only its last part is kept, so a
        // qualified name such as db.owner.roads reduces to roads.
        if (syntax != null)
            (_, _, tableName) = syntax.ParseTableName(tableName);

        if (string.IsNullOrEmpty(tableName))
            return null;

        // The extension is split off so any counter is inserted before it. For example, roads.shp
        // yields the name roads and the extension .shp.
        string name = tableName, extension = "";
        if (!string.IsNullOrEmpty(name))
        {
            extension = Path.GetExtension(name);
            name = Path.GetFileNameWithoutExtension(name);
        }

        var cs = new StringBuilder(name);
        // Database targets get identifier-style names: a decoded character and spaces become
        // underscores, and a leading digit gets an underscore prefix, so "2020 data" becomes
        // _2020_data.
        if (NamingRules.IsDatabasePath(b))
        {
            cs.Replace(StringResourceDecoder.Decrypt("", 61827), "_");
            cs.Replace(" ", "_");
            if (int.TryParse(name.First().ToString(), out _))
                cs.Insert(0, "_");
        }

        // The profile for the destination supplies the characters the target rejects. They are
        // stripped after the database rewrites.
        FieldTypeProfile? profile = NamingRules.GetProfile(Path.Combine(b, name));
        HashSet<char>? invalidChars = profile == null ? null : profile.InvalidCharacters.ToHashSet();
        if (invalidChars != null && invalidChars.Count > 0)
        {
            for (int i = 0; i < cs.Length; i++)
            {
                // Decrementing i after a removal rechecks the index that now holds the next
                // character, so a##b with # invalid becomes ab.
                if (invalidChars.Contains(cs[i]))
                    cs.Remove(i--, 1);
            }
        }

        name = cs.ToString();
        // The source extension takes priority, and c is used only when the source had none.
        return GetUniqueName(b, name, string.IsNullOrEmpty(extension) ? c : extension);
    }

    /// <summary>
    /// Checks the destination as a geodatabase, then as a plain database, then as a folder. If none
    /// applies, or anything throws, the cleaned name is returned unchanged.
    /// </summary>
    private static string GetUniqueName(string destination, string name, string extension)
    {
        var (datastore, _) = DatastoreOpener.Open(destination, Openers);
        try
        {
            int counter = 1;
            try
            {
                Connector connector = datastore.GetConnector();
                if (datastore is Geodatabase geodatabase)
                {
                    SQLSyntax? syntax = Datastores.GetSqlSyntax(geodatabase);
                    // Mobile geodatabases qualify candidates with a fixed decoded catalog name,
                    // and enterprise connections with their database and user. Other geodatabases
                    // compare the bare candidate.
                    string? catalogName = connector is MobileGeodatabaseConnectionPath ? StringResourceDecoder.Decrypt("", 57485) : null;
                    string[] names = Datastores.GetDatasetNames(geodatabase);
                    string candidate = name;
                    while (true)
                    {
                        string qualified = candidate;
                        if (syntax != null)
                        {
                            if (connector is DatabaseConnectionProperties properties)
                                qualified = syntax.QualifyTableName(properties.Database, properties.User, candidate);
                            else if (!string.IsNullOrEmpty(catalogName))
                                qualified = syntax.QualifyTableName(catalogName, null, candidate);
                        }

                        // Dataset names are compared case-insensitively, so Roads collides with
                        // roads.
                        if (!names.Any(n => string.Equals(n, qualified, StringComparison.OrdinalIgnoreCase)))
                            break;

                        // The counter starts at 1. With roads and roads<sep>1 present, the loop
                        // settles on roads<sep>2, where <sep> is the decoded separator.
                        candidate = $"{name}{StringResourceDecoder.Decrypt("", 60528)}{counter++}";
                    }

                    return candidate;
                }

                if (datastore is Database database)
                {
                    SQLSyntax? syntax = Datastores.GetSqlSyntax(database);
                    // Only SQLite databases get a catalog prefix. For other databases the bare
                    // candidate is compared with the table names.
                    string? catalogName = connector is DatabaseConnectionProperties properties && properties.DBMS == EnterpriseDatabaseType.SQLite
                        ? StringResourceDecoder.Decrypt("", 57485)
                        : null;
                    IReadOnlyList<string> tableNames = database.GetTableNames();
                    string candidate = name;
                    while (true)
                    {
                        string qualified = candidate;
                        if (syntax != null && !string.IsNullOrEmpty(catalogName))
                            qualified = syntax.QualifyTableName(catalogName, null, candidate);

                        if (!tableNames.Any(n => string.Equals(n, qualified, StringComparison.OrdinalIgnoreCase)))
                            break;

                        candidate = $"{name}{StringResourceDecoder.Decrypt("", 60528)}{counter++}";
                    }

                    return candidate;
                }

                // Folder targets are checked only when the name is a legal file name. The
                // extension is carried on every candidate.
                if (Directory.Exists(destination) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
                {
                    string candidate = name + extension;
                    while (NamingRules.Exists(destination, candidate))
                        candidate = $"{name}{StringResourceDecoder.Decrypt("", 60528)}{counter++}{extension}";

                    return candidate;
                }
            }
            catch
            {
            }
        }
        finally
        {
            // The opened datastore is disposed on every path, including the returns inside the
            // try.
            datastore?.Dispose();
        }

        return name;
    }

    /// <summary>
    /// keepExtension splits the extension off so the counter lands before it; otherwise the whole
    /// last path segment is the name.
    /// </summary>
    private static string? GetAvailableFileName(string source, string destination, bool keepExtension)
    {
        if (string.IsNullOrEmpty(source))
            return null;

        string name = keepExtension ? Path.GetFileNameWithoutExtension(source) : Path.GetFileName(source);
        string extension = keepExtension ? Path.GetExtension(source) : "";
        IEnumerable<string?> existing = Directory.GetFileSystemEntries(destination).Select(e => Path.GetFileName(e));

        string result = name + extension;
        // Only the destination's direct entries are compared, and Contains matches them
        // case-sensitively. The first free index from 1 upward is used with its own decoded
        // separator: if a.gdb and a<sep>1.gdb are taken, the result is a<sep>2.gdb.
        if (existing.Contains(result))
        {
            int index = 1;
            do
                result = $"{name}{StringResourceDecoder.Decrypt("", 59942)}{index++}{extension}";
            while (existing.Contains(result));
        }

        return result;
    }

    #endregion
}
