/*
 * Searches folders for project files and reports which maps in them use any of the given dataset
 * ids. Search walks the sorted search roots, skips a root already covered by a searched ancestor,
 * and lazily enumerates matching files under each one. Each file is opened as a zip archive whose
 * entries are parsed into CIM definitions keyed by URI. Each map's layers and tables are then
 * flattened out of that dictionary, and their data connections are resolved to paths. Any path
 * whose formatted form equals a formatted id yields a DatasetMapping; an optional callback is
 * polled so a caller can stop the lazy search early.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ContentSearcher(IEnumerable<string> ids, IEnumerable<string> searchPaths, Func<bool>? isCancelled = null)
{
    /// <summary>
    /// Copied once at construction, so later changes to the caller's sequence are not seen.
    /// </summary>
    private readonly string[] _ids = [.. ids];
    /// <summary>
    /// Sorted case-insensitively so roots are visited in order and a parent folder always comes
    /// before its subfolders.
    /// </summary>
    private readonly string[] _searchPaths = Sort(searchPaths);
    private readonly Func<bool>? _isCancelled = isCancelled;

    /// <summary>
    /// With no callback the search is never cancelled.
    /// </summary>
    private bool IsCancelled => _isCancelled is not null && _isCancelled();

    public IEnumerable<DatasetMapping> Search()
    {
        // Holds roots that were fully enumerated; because roots arrive in sorted order this list
        // stays sorted, which the binary search in Contains relies on.
        List<string> searchedPaths = new(_searchPaths.Length);

        foreach (string searchPath in _searchPaths)
        {
            if (IsCancelled)
                yield break;

            // Skips a root equal to or nested in an earlier searched root, e.g. C:\Data\Sub after
            // C:\Data, so its files are not reported twice.
            if (IsSearched(searchPath))
                continue;

            foreach (string filePath in EnumerateFiles(searchPath))
            {
                // Checked per file as well, so a large root can be stopped partway through.
                if (IsCancelled)
                    yield break;

                foreach (DatasetMapping mapping in GetMappings(filePath, _ids))
                    yield return mapping;
            }

            searchedPaths.Add(searchPath);
        }

        bool IsSearched(string path) => Contains(searchedPaths.ToArray(), path);
    }

    private static IEnumerable<string> EnumerateFiles(string folderPath)
    {
        EnumerationOptions options = new()
        {
            RecurseSubdirectories = true
        };

        // Recurses into every subfolder below the root.
        return Directory.EnumerateFiles(folderPath, "*.aprx", options);
    }

    private static string[] Sort(IEnumerable<string> manyNames)
    {
        string[] sorted = manyNames.ToArray();

        Array.Sort(sorted, StringComparer.OrdinalIgnoreCase);

        return sorted;
    }

    private static bool Contains(string[] sortedManyIds, string path)
    {
        // Tests the path itself, then each ancestor until GetDirectoryName returns null past the
        // root; e.g. C:\A\B checks C:\A\B, then C:\A, then C:\.
        if (Array.BinarySearch(sortedManyIds, path, StringComparer.OrdinalIgnoreCase) >= 0)
            return true;

        while (Path.GetDirectoryName(path) is { } folderPath)
        {
            path = folderPath;

            if (Array.BinarySearch(sortedManyIds, path, StringComparer.OrdinalIgnoreCase) >= 0)
                return true;
        }

        return false;
    }

    private static IEnumerable<DatasetMapping> GetMappings(string filePath, string[] ids)
    {
        // Only names ending in a decoded suffix are read; every other file gives no mappings.
        if (filePath.EndsWith(StringResourceDecoder.Decrypt("", 61594), StringComparison.OrdinalIgnoreCase))
            return GetProjectMappings(filePath, ids);

        return Enumerable.Empty<DatasetMapping>();
    }

    private static IEnumerable<DatasetMapping> GetProjectMappings(string projectPath, string[] ids)
    {
        // Projects whose containing folder ends in a decoded suffix are skipped entirely.
        if (Path.GetDirectoryName(projectPath)!.EndsWith(StringResourceDecoder.Decrypt("", 63353), StringComparison.OrdinalIgnoreCase))
            yield break;

        Debug.WriteLine(string.Concat(StringResourceDecoder.Decrypt("", 62412), projectPath));

        Dictionary<string, ArcGIS.Core.CIM.CIMObject> cimDict = ReadCimObjects(projectPath);

        // An unreadable archive or one with no usable definitions gives no mappings.
        if (cimDict.Count is 0)
            yield break;

        Debug.WriteLine(string.Concat(StringResourceDecoder.Decrypt("", 62787), projectPath));

        ArcGIS.Core.CIM.CIMMap[] maps = cimDict.Values.OfType<ArcGIS.Core.CIM.CIMMap>().ToArray();

        // One FileDetails instance is shared by every mapping from this project.
        FileDetails fileDetails = new(projectPath);

        foreach (ArcGIS.Core.CIM.CIMMap map in maps)
        {
            Debug.WriteLine(string.Concat(StringResourceDecoder.Decrypt("", 63395), map.Name));

            ArcGIS.Core.CIM.CIMObject[] cims = GetCIMs(cimDict, map).ToArray();

            foreach (DatasetMapping mapping in GetDatasetMappings(cims, fileDetails, map.Name, ids))
                yield return mapping;
        }
    }

    private static IEnumerable<DatasetMapping> GetDatasetMappings(
        IEnumerable<ArcGIS.Core.CIM.CIMObject> cims, FileDetails fileDetails, string mapName, string[] ids)
    {
        // Built fresh for each map, keyed by the formatted id with the original id as value; ids
        // whose formatted forms collide make ToDictionary throw.
        Dictionary<string, string> remainingIds = ids.ToDictionary(id => NameFormatter.Format(id), id => id);

        string folderPath = fileDetails.Location;

        foreach (ArcGIS.Core.CIM.CIMObject obj in cims)
        {
            // Stops scanning layers once every id has been found in this map.
            if (remainingIds.Count is 0)
                yield break;

            ArcGIS.Core.CIM.CIMDataConnection? dataConnection = obj.GetLayerDataConnection();

            if (dataConnection is null)
                continue;

            foreach (ArcGIS.Core.CIM.CIMDataConnection source in dataConnection.EnumerateConnections())
            {
                // The project's folder is passed along with each connection when its path is
                // resolved.
                string? path = source.GetDataSourcePath(folderPath);

                string? key = path is null ? null : NameFormatter.Format(path);

                Debug.WriteLine(string.Concat(StringResourceDecoder.Decrypt("", 60629), key));

                if (key is null || !remainingIds.ContainsKey(key))
                    continue;

                // The original id, not the formatted key, goes into the mapping.
                yield return new DatasetMapping(remainingIds[key], mapName, fileDetails);

                // Removed so each id is reported at most once per map, even when several layers
                // use it.
                remainingIds.Remove(key);
            }
        }
    }

    private static Dictionary<string, ArcGIS.Core.CIM.CIMObject> ReadCimObjects(string path)
    {
        Dictionary<string, ArcGIS.Core.CIM.CIMObject> cimDict = new();

        try
        {
            // FileShare.ReadWrite lets the project be read while another process holds it open for
            // writing.
            using var fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            using var archive = new ZipArchive(fileStream, ZipArchiveMode.Read);

            ZipArchiveEntry[] entries = archive.Entries.ToArray();

            for (int entriesIndex = 0; entriesIndex < entries.Length; entriesIndex++)
            {
                ZipArchiveEntry entry = entries[entriesIndex];

                string entryName = entry.Name;

                // Entries whose names end in either of two decoded suffixes are not read.
                if (entryName.EndsWith(StringResourceDecoder.Decrypt("", 61095)) || entryName.EndsWith(StringResourceDecoder.Decrypt("", 61579)))
                    continue;

                using Stream s = entry.Open();
                using StreamReader reader = new StreamReader(s);

                Debug.WriteLine(string.Concat("Index Entry: ", entry.FullName));

                string readToEnd = reader.ReadToEnd();

                ArcGIS.Core.CIM.CIMDefinition? cimObject = ReadCimDefinition(entry.FullName, readToEnd) as ArcGIS.Core.CIM.CIMDefinition;

                if (cimObject is not null)
                {
                    // A duplicate URI makes Add throw, which lands in the catch below and ends
                    // reading with the definitions gathered so far.
                    cimDict.Add(cimObject.URI, cimObject);

                    Debug.WriteLine(string.Concat("Added JSON definition to dictionary: ", entry.FullName));
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing file or a bad archive, is only logged, and whatever
            // was collected is returned.
            Debug.WriteLine($"LayerFilesToFeatureClasses: failed to read .jpc from .aprx {ex}");
        }

        return cimDict;
    }

    private static ArcGIS.Core.CIM.CIMObject? ReadCimDefinition(string name, string jsonOrXml)
    {
        try
        {
            // Only entries whose names end in one of two decoded suffixes are parsed.
            if (!name.EndsWith(StringResourceDecoder.Decrypt("", 57446), StringComparison.OrdinalIgnoreCase)
                && !name.EndsWith(StringResourceDecoder.Decrypt("", 61221), StringComparison.OrdinalIgnoreCase))
                return null;

            // The format is chosen by content: a brace plus a decoded marker means JSON, and an
            // angle bracket plus the Esri schema namespace means XML; anything else gives null.
            if (jsonOrXml.Contains('{') && jsonOrXml.Contains(StringResourceDecoder.Decrypt("", 58575)))
                return ArcGIS.Core.CIM.CIMObject.FromJson(jsonOrXml);

            if (jsonOrXml.Contains('<') && jsonOrXml.Contains("http://www.esri.com/schemas/ArcGIS/"))
                return ArcGIS.Core.CIM.CIMObject.FromXml(jsonOrXml);
        }
        catch (Exception ex)
        {
            // Parse errors are logged and the entry is treated as not a definition.
            Debug.WriteLine($"{StringResourceDecoder.Decrypt("", 58227)}{name}{StringResourceDecoder.Decrypt("", 62419)} {ex}");
        }
        return null;
    }

    private static IEnumerable<ArcGIS.Core.CIM.CIMObject> GetCIMs(IReadOnlyDictionary<string, ArcGIS.Core.CIM.CIMObject> cimDict, ArcGIS.Core.CIM.CIMMap map) =>
        GetCIMs(cimDict, map.Layers, map.StandaloneTables);

    /// <summary>
    /// Flattens layer URIs into definitions in map order, with all layers first and tables after
    /// them.
    /// </summary>
    private static IEnumerable<ArcGIS.Core.CIM.CIMObject> GetCIMs(IReadOnlyDictionary<string, ArcGIS.Core.CIM.CIMObject> cimDict, string[]? layerUris, string[]? tableUris)
    {
        if (layerUris is not null)
        {
            foreach (string uri in layerUris)
            {
                // A URI missing from the dictionary leaves definition null, and that layer is
                // skipped.
                cimDict.TryGetValue(uri, out ArcGIS.Core.CIM.CIMObject? definition);

                // The group layer itself is not yielded, only its nested layers and tables,
                // recursively.
                if (definition is ArcGIS.Core.CIM.CIMGroupLayer groupLayer)
                {
                    foreach (ArcGIS.Core.CIM.CIMObject child in GetCIMs(cimDict, groupLayer.Layers, groupLayer.StandaloneTables))
                        yield return child;
                }
                else if (definition is ArcGIS.Core.CIM.CIMTopologyLayer topologyLayer)
                {
                    // Topology and parcel fabric layers are yielded themselves, followed by their
                    // sublayers but no tables.
                    yield return definition;

                    foreach (ArcGIS.Core.CIM.CIMObject child in GetCIMs(cimDict, topologyLayer.Layers, null))
                        yield return child;
                }
                else if (definition is ArcGIS.Core.CIM.CIMParcelFabricLayer parcelFabricLayer)
                {
                    yield return definition;

                    foreach (ArcGIS.Core.CIM.CIMObject child in GetCIMs(cimDict, parcelFabricLayer.Layers, null))
                        yield return child;
                }
                else if (definition is not null)
                {
                    yield return definition;
                }
            }
        }

        if (tableUris is not null)
        {
            foreach (string uri in tableUris)
            {
                cimDict.TryGetValue(uri, out ArcGIS.Core.CIM.CIMObject? table);

                yield return table!;
            }
        }
    }
}
