/*
 * Creates feature classes and tables through geoprocessing tools, optionally from a template or
 * source, and builds a map from each source field name to the validated name that field gets in
 * the output. Both creation methods run a tool and check its result. They then filter the source
 * fields, move the OID field (and, for feature classes, the geometry field) to the front, validate
 * names against the output datastore's profile, and pass everything to MapFields, which fills the
 * DatasetResult. A file-based source then gets one more geoprocessing call on the output path.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    using Geoprocessing = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing;

    /// <summary>
    /// Stateless helpers; the only shared state is the read-only systemFieldTypes array used by
    /// both creation methods.
    /// </summary>
    internal static class DatasetCreator
    {
        /// <summary>
        /// Result of creating or copying a dataset
        /// </summary>
        public class DatasetResult
        {
            /// <summary>
            /// Lets callers unpack a result as a tuple, for example var (path, map) = await ...; it
            /// forwards to GetResults.
            /// </summary>
            public void Deconstruct(out string path, out IDictionary<string, string> fieldMap) => GetResults(out path, out fieldMap);

            public void GetResults(out string path, out IDictionary<string, string> fieldMap)
            {
                path = OutputPath;
                fieldMap = FieldMap;
            }

            /// <summary>
            /// Keys are source field names and values are output field names. The dictionary uses
            /// the default case-sensitive comparer, and MapFields adds with Add, so a repeated
            /// source name would throw.
            /// </summary>
            public IDictionary<string, string> FieldMap = new Dictionary<string, string>();
            /// <summary>
            /// Replaced by the geoprocessing tool's ReturnValue once the tool has run.
            /// </summary>
            public string OutputPath = string.Empty;
        }

        internal static async Task<DatasetResult> CreateFeatureClassAsync(string path, string name, GeometryType geometryType, SpatialReference spatialReference, FeatureSource templateDataset = null, bool createZ = false, bool createM = false, string aliasName = null, string templateName = null, ICancelTracker cancelable = null)
        {
            // An explicit spatial reference wins over the template's; if both are missing, sr
            // stays null and is passed on as null.
            SpatialReference sr = spatialReference ?? templateDataset?.GetSpatialReference();

            if (cancelable != null)
                cancelable.Message = string.Format(Properties.Resources.CreatingDataset, name);

            // Only the feature dataset output is used; when the target lies inside a feature
            // dataset, that dataset's spatial reference replaces sr in the tool call below. The
            // bool result is ignored, so featureDataset is simply null when the lookup fails.
            DatasetUtilities.TryGetDatasetSource(Path.Combine(path, name), out Datastore _, out FeatureDatasetDefinition featureDataset, out string _);
            // Null when the tracker is missing or is not an ICancellationSource, so the tool then
            // gets no token.
            CancellationToken? token = (cancelable as ICancellationSource)?.Token;
            // Prefers the template's map member over its full path; the template is null when no
            // template dataset is given.
            object template = templateDataset == null ? null : (object)templateDataset.MapMember ?? templateDataset.GetFullPath();

            IGPResult gpResult = await GeoprocessingHelpers.CreateFeatureClass(path, name, geometryType.ToString(), template, createM, createZ,
              featureDataset != null ? featureDataset.GetSpatialReference() : sr, templateName, aliasName, token, GPExecuteToolFlags.None);
            GeoprocessingHelpers.CheckResult(gpResult, GeoprocessingHelpers.ToolNames.MergeLayersTool);

            // The tool's ReturnValue is used as the output path and drives both the profile lookup
            // and the suffix test below.
            string outputPath = gpResult.ReturnValue;
            var result = new DatasetResult
            {
                OutputPath = outputPath,
            };

            if (templateDataset != null)
            {
                // When the target path opens as a file-system datastore, OID, geometry, blob,
                // raster and XML fields are kept out of validation; otherwise every template field
                // is validated.
                FieldType[] excludedTypes = DatasetUtilities.CanOpenFileSystemDatastore(path) ? systemFieldTypes : Array.Empty<FieldType>();
                List<IFieldDefinition> templateFields = templateDataset.GetFields();
                List<FieldDescriptor> fields = templateFields
                    .Where(f => !excludedTypes.Contains(f.FieldType))
                    .Select(f => new FieldDescriptor { Name = f.Name, Type = f.FieldType })
                    .ToList();

                // Position puts OID at index 0 and geometry right after it. For example, [NAME,
                // SHAPE, OBJECTID] becomes [OBJECTID, SHAPE, NAME]; without an OID, geometry goes
                // to index 0.
                int position = 0;
                FieldDescriptor oidField = fields.FirstOrDefault(f => f.Type == FieldType.OID);
                if (oidField != null)
                {
                    fields.Remove(oidField);
                    fields.Insert(position++, oidField);
                }
                FieldDescriptor geometryField = fields.FirstOrDefault(f => f.Type == FieldType.Geometry);
                if (geometryField != null)
                {
                    fields.Remove(geometryField);
                    fields.Insert(position, geometryField);
                }

                // The profile comes from the output path, not the template, so names are checked
                // against the datastore they will be written to.
                FieldTypeProfile profile = DatastoreResolver.ResolveFromPath(outputPath);
                IEnumerable<FieldValidation> validations = FieldNameValidator.Validate(fields, profile, null, 0, null, null);
                var geodatabase = templateDataset.GetTable().GetDatastore() as Geodatabase;
                // Local-database geodatabases are one of the two conditions for skipping
                // system-named fields in MapFields.
                bool isFileGeodatabase = geodatabase != null && geodatabase.GetGeodatabaseType() == GeodatabaseType.LocalDatabase;
                bool matchesOutputType = outputPath.EndsWith(StringResourceDecoder.Decrypt("", 62499), StringComparison.OrdinalIgnoreCase);

                // System-named fields are skipped only when the template sits in a local
                // geodatabase and the output path has the expected suffix; both flags are already
                // computed, so the non-short-circuit & changes nothing.
                MapFields(result, templateFields, validations, profile.ReservedNames, isFileGeodatabase & matchesOutputType,
                    StringResourceDecoder.Decrypt("", 62026), StringResourceDecoder.Decrypt("", 58202));
            }

            // Runs after mapping is finished; RunFile returns at once for a null or non-file-based
            // template.
            await RunFile(templateDataset, outputPath, cancelable);
            return result;
        }

        /// <summary>
        /// Follows the same flow as CreateFeatureClassAsync, but copies through CopyFeaturesAsync
        /// with no spatial reference or feature dataset lookup. Only the OID field is moved to the
        /// front.
        /// </summary>
        public static async Task<DatasetResult> CreateTableAsync(string path, string targetName, DataSource source = null, string aliasName = null, string templateName = null, ICancelTracker cancelable = null)
        {
            if (cancelable != null)
                cancelable.Message = string.Format(Properties.Resources.CopyingDataset, targetName);

            CancellationToken? token = (cancelable as ICancellationSource)?.Token;
            object input = source == null ? null : (object)source.MapMember ?? source.GetFullPath();

            IGPResult gpResult = await GeoprocessingHelpers.CopyFeaturesAsync(path, targetName, input, aliasName, templateName, token, GPExecuteToolFlags.None);
            GeoprocessingHelpers.CheckResult(gpResult, GeoprocessingHelpers.ToolNames.ExportDomainTool);

            var result = new DatasetResult
            {
                OutputPath = gpResult.ReturnValue,
            };

            if (source != null)
            {
                FieldType[] excludedTypes = DatasetUtilities.CanOpenFileSystemDatastore(path) ? systemFieldTypes : Array.Empty<FieldType>();
                List<IFieldDefinition> sourceFields = source.GetFields();
                List<FieldDescriptor> fields = sourceFields
                    .Where(f => !excludedTypes.Contains(f.FieldType))
                    .Select(f => new FieldDescriptor { Name = f.Name, Type = f.FieldType })
                    .ToList();

                FieldDescriptor oidField = fields.FirstOrDefault(f => f.Type == FieldType.OID);
                if (oidField != null)
                {
                    fields.Remove(oidField);
                    fields.Insert(0, oidField);
                }

                // Same value as result.OutputPath.
                string outputPath = gpResult.ReturnValue;
                FieldTypeProfile profile = DatastoreResolver.ResolveFromPath(outputPath);
                IEnumerable<FieldValidation> validations = FieldNameValidator.Validate(fields, profile, null, 0, null, null);
                var geodatabase = source.GetTable().GetDatastore() as Geodatabase;
                bool isFileGeodatabase = geodatabase != null && geodatabase.GetGeodatabaseType() == GeodatabaseType.LocalDatabase;
                bool matchesOutputType = outputPath.EndsWith(StringResourceDecoder.Decrypt("", 58543), StringComparison.OrdinalIgnoreCase);

                MapFields(result, sourceFields, validations, profile.ReservedNames, isFileGeodatabase & matchesOutputType,
                    StringResourceDecoder.Decrypt("", 58687), StringResourceDecoder.Decrypt("", 57471));
            }

            // RunFile uses the result's output path, so it acts on the copy rather than the
            // source.
            await RunFile(source, result.OutputPath, cancelable);
            return result;
        }

        // Import from GPX's output: a feature class over the source's schema; without the additional attributes only the source fields
        // that the attribute map names stay mapped.
        public static async Task<DatasetResult> CreateAsync(FeatureSource source, string workspace, string name, ICancelTracker cancelable,
            GeometryType geometryType, IReadOnlyDictionary<GPXAttributeTypes, string> attributes, bool keepAdditionalAttributes,
            SpatialReference spatialReference, bool hasZ)
        {
            DatasetResult result = await CreateFeatureClassAsync(workspace, name, geometryType, spatialReference, source, hasZ, false, null, null, cancelable);
            // A null attributes map keeps the whole field map. Otherwise output names are matched
            // case-insensitively to the attribute values. For example, {Name→Name, Ele→Ele,
            // Extra→Extra} with values {name, ele} loses Extra.
            if (!keepAdditionalAttributes && attributes != null)
            {
                var named = new HashSet<string>(attributes.Values, StringComparer.OrdinalIgnoreCase);
                // ToList snapshots the keys, because removing from the dictionary while
                // enumerating its Keys would throw.
                foreach (string field in result.FieldMap.Keys.Where(f => !named.Contains(f)).ToList())
                    result.FieldMap.Remove(field);
            }
            return result;
        }

        // For each field of the table, the index of the source field mapped to it (the map: source field -> output field), or -1.
        public static IList<int> GetFieldIndexes(this DataSource source, Table table, IDictionary<string, string> fieldMapping)
        {
            var indexes = new List<int>();
            foreach (Field field in table.GetDefinition().GetFields())
            {
                // The lookup scans mapped output names case-insensitively. A missing match yields
                // a default pair whose Key is null. If two source fields map to the same output
                // name, the first in enumeration order wins.
                string sourceName = fieldMapping.FirstOrDefault(p => string.Equals(p.Value, field.Name, StringComparison.OrdinalIgnoreCase)).Key;
                indexes.Add(sourceName == null ? -1 : source.FindField(sourceName));
            }
            return indexes;
        }

        /// <summary>
        /// Only validations whose field name matches a source field (case-insensitively) can add an
        /// entry. System-named fields are dropped when requested, and so is any field whose
        /// validated name is itself reserved.
        /// </summary>
        private static void MapFields(DatasetResult result, List<IFieldDefinition> sourceFields, IEnumerable<FieldValidation> validations, IEnumerable<string> reservedNames, bool skipSystemFields, string firstSystemSuffix, string secondSystemSuffix)
        {
            foreach (FieldValidation validation in validations)
            {
                string fieldName = validation.Field.Name;
                IFieldDefinition sourceField = sourceFields.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
                if (sourceField == null)
                    continue;

                if (skipSystemFields)
                {
                    // Effectively asks whether the field name equals a reserved name that ends
                    // with either suffix.
                    string systemName = reservedNames
                        .Where(n => n.EndsWith(firstSystemSuffix, StringComparison.OrdinalIgnoreCase) || n.EndsWith(secondSystemSuffix, StringComparison.OrdinalIgnoreCase))
                        .FirstOrDefault(n => string.Equals(n, fieldName, StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrEmpty(systemName))
                        continue;
                }

                // A validated name that is reserved never becomes a map target, so that field is
                // left unmapped rather than renamed.
                if (string.IsNullOrEmpty(reservedNames.FirstOrDefault(n => string.Equals(n, validation.ValidFieldName, StringComparison.OrdinalIgnoreCase))))
                    result.FieldMap.Add(sourceField.Name, validation.ValidFieldName);
            }
        }

        /// <summary>
        /// Runs a file tool on the output path, but only when the source exists and is file based.
        /// </summary>
        private static async Task RunFile(DataSource source, string path, ICancelTracker cancelable)
        {
            if (source == null || !source.IsFileBased)
                return;

            try
            {
                await GeoprocessingHelpers.RunFileToolAsync(Geoprocessing.MakeValueArray(path), null, GPExecuteToolFlags.None);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with a resource message, and the original exception is
                // kept as the inner exception.
                throw new Exception(Properties.Resources.RunFileFailed, ex);
            }
        }

        /// <summary>
        /// Tries feature class, table, feature dataset and raster dataset definitions in that
        /// order. Any exception moves on to the next kind, and false comes back only when all four
        /// lookups fail. Each definition is disposed as soon as it is found.
        /// </summary>
        public static bool DatasetExists(Geodatabase geodatabase, string name)
        {
            try
            {
                using (var definition = geodatabase.GetDefinition<FeatureClassDefinition>(name))
                    return true;
            }
            catch
            {
            }
            try
            {
                using (var definition = geodatabase.GetDefinition<TableDefinition>(name))
                    return true;
            }
            catch
            {
            }
            try
            {
                using (var definition = geodatabase.GetDefinition<FeatureDatasetDefinition>(name))
                    return true;
            }
            catch
            {
            }
            try
            {
                using (var definition = geodatabase.GetDefinition<RasterDatasetDefinition>(name))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        private static readonly FieldType[] systemFieldTypes = { FieldType.OID, FieldType.Geometry, FieldType.Blob, FieldType.Raster, FieldType.XML };
    }
}
