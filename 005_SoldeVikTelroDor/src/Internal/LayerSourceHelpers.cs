using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// <para>Helpers for resolving data source paths, output names and field mappings, and for adding results to the map.</para>
/// </summary>
internal static class LayerSourceHelpers
{
    #region Methods

    /// <summary>
    /// <para>Gets, for every field of the given <paramref name="destinationTable">destination table</paramref>, the index of the
    /// matching field in the given <paramref name="source">source</paramref>. Source fields are matched by the names given
    /// in the <paramref name="fieldNameMappings">field name mappings</paramref>.</para>
    /// </summary>
    public static List<int> ResolveFieldIndices(DataSource source, Table destinationTable, IDictionary<string, string> fieldNameMappings)
    {

        #region Input validation

        if (source == null || destinationTable == null || fieldNameMappings == null)
            return [];

        #endregion

        var sourceFields = source.GetFields();
        var dict = sourceFields.Select(f => f.Name)
            .Where(fieldNameMappings.ContainsKey)
            .ToDictionary(name => fieldNameMappings[name], source.FindField);
        return CollectMappedFieldIndexes(source, destinationTable, dict);
    }

    /// <summary>
    /// <para>Whether a field of the given type takes a value from a source field: the object id and global id, which the datastore
    /// fills itself, and raster fields don't.</para>
    /// </summary>
    private static bool IsSupported(this FieldType fieldType) =>
        fieldType is not (FieldType.OID or FieldType.GlobalID or FieldType.Raster);

    /// <summary>
    /// <para>Gets, for every field of the given <paramref name="destinationTable">destination table</paramref>, the source index
    /// found in the given <paramref name="fieldNameMappings">field name mappings</paramref>, or -1 if there is none. A geometry
    /// field without a mapping is matched to the shape field of a feature source.</para>
    /// </summary>
    internal static List<int> CollectMappedFieldIndexes(DataSource source, Table destinationTable, IDictionary<string, int> fieldNameMappings)
    {
        var indexes = new List<int>();
        foreach (var field in destinationTable.GetDefinition().GetFields())
        {
            int sourceIndex;

            var fieldType = field.FieldType;
            if (!fieldType.IsSupported())
                sourceIndex = -1;

            else if (!fieldNameMappings.TryGetValue(field.Name, out sourceIndex))
            {
                sourceIndex = -1;

                if (fieldType == FieldType.Geometry && source is FeatureSource featureSource)
                    sourceIndex = source.FindField(featureSource.FindGeometryField()?.Name);
            }

            indexes.Add(sourceIndex);
        }

        return indexes;
    }

    /// <summary>
    /// <para>Suggests an output path for the given <paramref name="target">target</paramref> parameter, in the home folder for
    /// file outputs and in the default geodatabase otherwise.</para>
    /// </summary>
    public static Task DispatchAsync(string suffix, IParameter target, IParameter source, bool allowOverwrite = false, bool forceUpdate = false)
    {
        if (target is IFileParameter)
            return QueueOnMainAsync(suffix, target, source, allowOverwrite, false, forceUpdate);

        return QueueDefaultAsync(suffix, target, source, allowOverwrite, false, forceUpdate);
    }

    /// <summary>
    /// <para>Suggests an output path in the project's default geodatabase.</para>
    /// </summary>
    public static Task QueueDefaultAsync(string suffix, IParameter target, IParameter source, bool allowOverwrite = false, bool allowNoSource = true, bool forceUpdate = false)
    {
        return ProcessPathAsync(Project.Current.DefaultGeodatabasePath, suffix, target, source, allowOverwrite, allowNoSource, forceUpdate);
    }

    /// <summary>
    /// <para>Suggests an output path in the project's home folder.</para>
    /// </summary>
    public static Task QueueOnMainAsync(string suffix, IParameter target, IParameter source, bool allowOverwrite = false, bool allowNoSource = true, bool forceUpdate = false)
    {
        return ProcessPathAsync(Project.Current.HomeFolderPath, suffix, target, source, allowOverwrite, allowNoSource, forceUpdate);
    }

    /// <summary>
    /// <para>Builds a valid and unique output name in the given <paramref name="path">workspace</paramref> from the name of the
    /// <paramref name="source">source</paramref> and the given <paramref name="suffix">suffix</paramref>, and sets it as the value
    /// of the <paramref name="target">target</paramref> parameter. A value that the user has changed is kept unless
    /// <paramref name="allowOverwrite"/> is set.</para>
    /// </summary>
    public static async Task ProcessPathAsync(string path, string suffix, IParameter target, IParameter source, bool allowOverwrite = false, bool allowNoSource = true, bool forceUpdate = false)
    {
        if (!XtSingleton<BehaviorSettings>.Instance.GenerateDefaultOutputValue && !forceUpdate)
            return;

        if (target.IsChanged && !allowOverwrite)
            return;

        var sourcePath = await GetPath(source);
        if (string.IsNullOrWhiteSpace(sourcePath) && !allowNoSource)
            return;

        if (target.IsChanged && !allowOverwrite)
            return;

        Datastore datastore = null;
        var datasetName = string.Empty;
        await QueuedTask.Run(() =>
        {
            FeatureDatasetDefinition featureDataset = null;
            return DatasetUtilities.TryGetDatasetSource(sourcePath, out datastore, out featureDataset, out datasetName);
        });

        if (string.IsNullOrWhiteSpace(datasetName) && string.IsNullOrWhiteSpace(suffix))
            return;

        if (target.IsChanged && !allowOverwrite)
            return;

        var name = datasetName;
        if (datastore != null)
        {
            try
            {
                // Strip the database and owner qualifiers
                await QueuedTask.Run(() =>
                {
                    var syntax = datastore.GetSQLSyntax();
                    if (syntax != null)
                        (_, _, name) = syntax.ParseTableName(name);
                });
            }
            catch (Exception)
            {
            }
        }

        var extension = "";
        if (string.IsNullOrWhiteSpace(name))
            name = suffix;
        else
        {
            extension = Path.GetExtension(name);
            name = Path.GetFileNameWithoutExtension(name);
            if (!string.IsNullOrWhiteSpace(suffix))
                name = string.Concat(name, StringResourceDecoder.Decrypt("", 60609), suffix);
        }

        if (target.IsChanged && !allowOverwrite)
            return;

        var isGeodatabase = DatasetUtilities.IsValidGeodatabasePath(path);
        if (target is IFileParameter && isGeodatabase)
            path = Path.GetDirectoryName(path);

        if (target.IsChanged && !allowOverwrite)
            return;

        var builder = new StringBuilder(name);
        if (isGeodatabase)
        {
            builder.Replace(StringResourceDecoder.Decrypt("", 61732), StringResourceDecoder.Decrypt("", 60609));
            builder.Replace(StringResourceDecoder.Decrypt("", 60028), StringResourceDecoder.Decrypt("", 60609));

            // Geodatabase names may not start with a digit
            var first = name.First();
            if (int.TryParse(first.ToString(), out _))
                builder.Insert(0, StringResourceDecoder.Decrypt("", 58333));
        }

        var invalidCharacters = Path.GetInvalidFileNameChars().ToHashSet();
        if (invalidCharacters != null && invalidCharacters.Count > 0)
        {
            for (int i = 0; i < builder.Length; i++)
            {
                if (invalidCharacters.Contains(builder[i]))
                    builder.Remove(i--, 1);
            }
        }

        name = builder.ToString();
        extension = GetOutputExtension(target, extension);

        // Find the first name that isn't taken in the workspace
        await QueuedTask.Run(() =>
        {
            var (outputDatastore, _) = DatasetUtilities.FindDatastoreDataset(path, null);
            if (outputDatastore == null)
                return;

            using (outputDatastore)
            {
                if (outputDatastore is Geodatabase geodatabase)
                {
                    name = new[] { name }
                        .Concat(Enumerable.Range(1, int.MaxValue).Select(i => $"{name}{i}"))
                        .FirstOrDefault(candidate => !DatasetUtilities.DatasetExists(path, candidate));
                    return;
                }

                name = new[] { name + extension }
                    .Concat(Enumerable.Range(1, int.MaxValue).Select(i => $"{name}{i}{extension}"))
                    .FirstOrDefault(candidate => !File.Exists(Path.Combine(path, candidate)) && !Directory.Exists(Path.Combine(path, candidate)));
            }
        });

        if (target.IsChanged && !allowOverwrite)
            return;

        await target.SetAsText(Path.Combine(path, name));
        target.SetValueFromText(PropertyNames2.Parameter.ValueAsText);
        target.SetValueFromText(PropertyNames2.Parameter.DisplayValue);
    }

    /// <summary>
    /// <para>Gets the path of the data behind the given <paramref name="parameter">parameter</paramref>.</para>
    /// </summary>
    private static async Task<string> GetPath(IParameter parameter)
    {
        string path = null;

        if (parameter is IDataSourceCollection2 collection)
        {
            var source = collection.Sources.FirstOrDefault(s => s is not FailedDataSource);
            if (source == null)
                return path;

            path = source.Identifier;
        }
        else if (parameter is IDatasetSource datasetSource)
            path = datasetSource.SourcePath;
        else if (parameter is IFileParameter fileParameter)
            path = fileParameter.FullName;

        return path;
    }

    /// <summary>
    /// <para>Gets the extension of an output for the given <paramref name="parameter">parameter</paramref>.</para>
    /// </summary>
    private static string GetOutputExtension(IParameter parameter, string extension)
    {
        if (parameter is IFileParameter fileParameter)
        {
            if (!string.IsNullOrEmpty(extension) &&
                fileParameter.FileFilters.Any(filter => filter.Extensions2.Any(candidate => candidate.EqualsIgnoreCase(extension.TrimStart('.')))))
            {
                return extension;
            }

            return string.Concat(StringResourceDecoder.Decrypt("", 60314), fileParameter.DesiredExtension);
        }

        if (parameter is OutputFeatureClassParameter)
            return StringResourceDecoder.Decrypt("", 59133);

        if (parameter is OutputFileParameter2)
            return StringResourceDecoder.Decrypt("", 57643);

        if (parameter is DatasetParameter datasetParameter)
        {
            return string.Concat(StringResourceDecoder.Decrypt("", 60314),
                                 datasetParameter.HasGeometry ? StringResourceDecoder.Decrypt("", 57776) : StringResourceDecoder.Decrypt("", 59346));
        }

        return extension;
    }

    /// <summary>
    /// <para>Checks that the output of the <paramref name="second">second</paramref> parameter is none of the inputs of the
    /// <paramref name="first">first</paramref> parameter.</para>
    /// </summary>
    public static async Task<bool> AreSourcesCompatibleAsync(IParameter first, IParameter second)
    {
        if (first == null || !first.Enabled || second == null || !second.Enabled)
            return true;

        var sourcePaths = new List<string>();
        if (first is IDataSourceCollection2 collection)
        {
            foreach (var source in collection.Sources)
            {
                var sourcePath = await GetPath(source);
                if (!string.IsNullOrWhiteSpace(sourcePath))
                    sourcePaths.Add(sourcePath);
            }
        }

        if (sourcePaths.Count <= 0)
            return true;

        string targetPath;
        if (second is IDataSourceCollection2 targetCollection)
            targetPath = await GetPath(targetCollection.Selected);
        else if (second is IDatasetSource datasetSource)
            targetPath = await GetPath(datasetSource);
        else
            targetPath = second.ValueAsText;

        if (string.IsNullOrWhiteSpace(targetPath))
            return true;

        return sourcePaths.All(sourcePath =>
            string.Compare(PathUtilities.NormalizePath(sourcePath), PathUtilities.NormalizePath(targetPath), StringComparison.InvariantCultureIgnoreCase) != 0);
    }

    /// <summary>
    /// <para>Checks that the selected source of the given <paramref name="collection">collection</paramref> is not a query layer.</para>
    /// </summary>
    public static bool IsNonSqlQueryLayer(IDataSourceCollection2 collection)
    {
        if (collection.Selected is not FeatureSource2 featureSource)
            return true;

        var layer = MapViewResolver.Resolve<FeatureLayer>(featureSource.Layer);
        CIMDataConnection connection = layer != null
            ? MapMemberConnectionResolver.GetDataConnection(layer).UnwrapConnection()
            : null;

        return connection is not CIMSqlQueryDataConnection;
    }

    /// <summary>
    /// <para>Gets the path of the data behind the given <paramref name="source">source</paramref>.</para>
    /// </summary>
    internal static async Task<string> GetPath(IDataSource source)
    {
        string path = null;

        if (source is MapSource mapSource)
        {
            var layer = mapSource.Layer;
            MapMember member = layer == null ? null : MapViewResolver.Resolve<MapMember>(layer);
            var connection = await QueuedTask.Run(() => member == null ? null : MapMemberConnectionResolver.GetDataConnection(member));
            path = connection != null ? connection.GetDataSourcePath(null) : null;
        }
        else if (source is DatasetDataSource datasetSource)
        {
            var dataset = datasetSource.Dataset;
            await QueuedTask.Run(() =>
            {
                using var datastore = dataset.GetDatastore();
                if (datastore is Geodatabase)
                    path = dataset.GetDatasetFilePath();
            });
        }

        if (string.IsNullOrWhiteSpace(path))
            path = source.Identifier;

        return path;
    }

    /// <summary>
    /// <para>Gets the path of the dataset behind the given <paramref name="source">source</paramref>.</para>
    /// </summary>
    internal static async Task<string> GetPath(IDatasetSource source)
    {
        var datasetPath = source.SourcePath;
        string path = null;

        await QueuedTask.Run(() =>
        {
            var (found, datastoreOfPath, _, datasetName) = DatasetUtilities.ResolveDatasetSource(datasetPath, null);
            if (!found || datastoreOfPath == null || !datastoreOfPath.TryOpenDataset<Dataset>(datasetName, out var dataset))
                return;

            using var datastore = dataset.GetDatastore();
            if (datastore is Geodatabase)
                path = dataset.GetDatasetFilePath();
        });

        return path ?? datasetPath;
    }

    /// <summary>
    /// <para>Adds the feature class at the given <paramref name="path">path</paramref> to the given
    /// <paramref name="container">container</paramref>, or to the active map.</para>
    /// </summary>
    public static async Task<FeatureLayer> AddFeatureLayerAsync(string path, ILayerContainerEdit container = null)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        try
        {
            if (!XtSingleton<BehaviorSettings>.Instance.AddOutputToMap)
                return null;

            container ??= MapView.Active?.Map;
            if (container == null)
                return null;

            return await QueuedTask.Run(() => LayerFactory.Instance.CreateLayer(new Uri(path), container) as FeatureLayer);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, StringResourceDecoder.Decrypt("", 59952));
            throw;
        }
    }

    /// <summary>
    /// <para>Adds the table at the given <paramref name="path">path</paramref> to the active map.</para>
    /// </summary>
    public static async Task<StandaloneTable> AddStandaloneTableAsync(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        try
        {
            if (!XtSingleton<BehaviorSettings>.Instance.AddOutputToMap)
                return null;

            var map = MapView.Active?.Map;
            if (map == null)
                return null;

            return await QueuedTask.Run(() => StandaloneTableFactory.Instance.CreateStandaloneTable(new Uri(path), map));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, StringResourceDecoder.Decrypt("", 57403));
            throw;
        }
    }

    /// <summary>
    /// <para>Adds the raster at the given <paramref name="path">path</paramref> to the active map.</para>
    /// </summary>
    public static async Task<RasterLayer> AddRasterLayerAsync(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        try
        {
            if (!XtSingleton<BehaviorSettings>.Instance.AddOutputToMap)
                return null;

            var map = MapView.Active?.Map;
            if (map == null)
                return null;

            return await QueuedTask.Run(() => LayerFactory.Instance.CreateLayer(new Uri(path), map) as RasterLayer);
        }
        catch (Exception ex)
        {
            Logger.Error(ex, StringResourceDecoder.Decrypt("", 62623));
            throw;
        }
    }

    /// <summary>
    /// <para>Gets a valid name for a new field of the given <paramref name="fieldType">type</paramref> which doesn't clash with
    /// the <paramref name="existingFields">existing fields</paramref>.</para>
    /// </summary>
    public static string GetValidFieldName(string name, FieldType fieldType, IEnumerable<Field> existingFields, string workspacePath)
    {
        var descriptors = existingFields.Select(field => new FieldDescriptor
        {
            Name = field.Name,
            Type = FieldTypeConverter.drsi(field.FieldType)
        }).ToList();
        int existingCount = descriptors.Count;

        descriptors.Add(new FieldDescriptor
        {
            Name = name,
            Type = FieldTypeConverter.drsi(fieldType)
        });

        return FieldNameValidator.MakeUniqueName(name, descriptors.Take(existingCount).Select(descriptor => descriptor.Name), comparer: StringComparer.OrdinalIgnoreCase);
    }

    #endregion
}
