/*
 * Wraps geoprocessing tools that handle joins, domain splits, domains, feature classes and field
 * and subtype schema edits, turning typed arguments into the positional string values those tools
 * expect. Most methods check required inputs, map enum values to tool keywords through the private
 * ToGPValue overloads, pack the arguments in parameter order with Geoprocessing.MakeValueArray,
 * and hand the array to the class's ExecuteToolAsync with the caller's token and flags. A few
 * factory methods return a ToolRequest record instead of running anything, so a caller can collect
 * requests and run each later through ExecuteAsync. CreateFeatureClassAsync validates its
 * arguments and then hands them to the class's CreateFeatureClass rather than to ExecuteToolAsync.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using SoldeVik.TelroDor.Enums;
using DomainType = SoldeVik.TelroDor.Enums.DomainType;

namespace SoldeVik.TelroDor.Internal
{
    using Geoprocessing = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing;

    internal static partial class GeoprocessingHelpers
    {
        /// <summary>
        /// Runs the join tool on two required inputs.
        /// </summary>
        internal static async Task<IGPResult> JoinTablesAsync(string firstArgument, string secondArgument, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
        {
            // IsNullOrWhiteSpace treats null, "" and blank text such as "   " alike, so a blank
            // input throws here before any value array is built or any tool runs.
            if (string.IsNullOrWhiteSpace(firstArgument))
                throw new ArgumentException("The first input is required.");
            // Checked separately so the exception message says which of the two inputs is missing.
            if (string.IsNullOrWhiteSpace(secondArgument))
                throw new ArgumentException("The second input is required.");

            // The capacity matches the two values always added below, so the list never grows.
            var arguments = new List<object>(2);
            // The add order is the tool's positional parameter order; swapping these two lines
            // swaps the tool's inputs.
            arguments.Add(firstArgument);
            arguments.Add(secondArgument);

            // MakeValueArray converts each argument into the string form the geoprocessing tool
            // reads, keeping the list order.
            IReadOnlyList<string> values = Geoprocessing.MakeValueArray(arguments.ToArray());
            // The tool's result is returned unchanged, so callers inspect it themselves.
            return await ExecuteToolAsync(ToolNames.JoinTablesTool, values, cancellationToken, flags, null);
        }

        /// <summary>
        /// Runs the split domain tool; the third input is passed only when given.
        /// </summary>
        internal static async Task<IGPResult> SplitDomainAsync(string firstInput, string secondInput, string thirdInput, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
        {
            // Only the first two inputs are required; the third is optional and is never
            // validated.
            if (string.IsNullOrWhiteSpace(firstInput))
                throw new ArgumentException("The first input is required.");
            if (string.IsNullOrWhiteSpace(secondInput))
                throw new ArgumentException("The second input is required.");

            // Capacity three covers the case where the optional third input is present.
            var arguments = new List<object>(3);
            arguments.Add(firstInput);
            arguments.Add(secondInput);
            // A blank third input is left out entirely rather than passed as empty, so the array
            // holds two values; for example "a", "b", "  " yields ["a", "b"] and the tool falls
            // back to its own handling for that position.
            if (!string.IsNullOrWhiteSpace(thirdInput))
                arguments.Add(thirdInput);

            // The first input is used as a folder path and is created if absent, so the tool
            // receives an existing folder; this runs after validation, so a blank path never
            // reaches Directory.CreateDirectory.
            if (!Directory.Exists(firstInput))
                Directory.CreateDirectory(firstInput);

            // The value array is built only after the folder exists.
            IReadOnlyList<string> values = Geoprocessing.MakeValueArray(arguments.ToArray());
            return await ExecuteToolAsync(ToolNames.SplitDomainTool, values, cancellationToken, flags, null);
        }

        /// <summary>
        /// Creates a domain; optional policies and types are passed as empty values when not set.
        /// </summary>
        internal static async Task<IGPResult> CreateDomainAsync(DomainSplitPolicy? splitPolicy, DomainMergePolicy? mergePolicy, DomainType? domainType, DomainFieldType? fieldType, string domainName, string tableName, string fieldName, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
        {
            // An unset optional becomes null instead of being dropped, which keeps every later
            // value in its position; for example splitPolicy null and mergePolicy SumValues give
            // null then "SUM_VALUES" as the last two values.
            string split = splitPolicy.HasValue ? ToGPValue(splitPolicy.Value) : null;
            // Same null-for-unset rule as the split policy above.
            string merge = mergePolicy.HasValue ? ToGPValue(mergePolicy.Value) : null;
            // DomainType.Range maps to "RANGE" and every other value to "CODED".
            string domain = domainType.HasValue ? ToGPValue(domainType.Value) : null;
            // Unlisted field types fall through to "TEXT" in the DomainFieldType mapping.
            string field = fieldType.HasValue ? ToGPValue(fieldType.Value) : null;

            // The tool order differs from the method's parameter order: name, table and field come
            // first, then field type, domain type, split policy and merge policy.
            IReadOnlyList<string> values = Geoprocessing.MakeValueArray(domainName, tableName, fieldName, field, domain, split, merge);
            // No argument here is validated, so blank names reach the tool as they are.
            return await ExecuteToolAsync(ToolNames.ListDomainsTool, values, cancellationToken, flags, null);
        }

        /// <summary>
        /// Creates a domain for the given field type and domain type.
        /// </summary>
        internal static async Task<IGPResult> CreateFieldDomainAsync(string tableName, string fieldName, string domainName, FieldType fieldType, DomainType domainType, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
        {
            // Takes the ArcGIS FieldType directly and converts it through the two-argument
            // ToGPValue overload, which maps it to a DomainFieldType keyword first.
            IReadOnlyList<string> values = Geoprocessing.MakeValueArray(tableName, fieldName, domainName, ToGPValue(fieldType, 0), ToGPValue(domainType));
            // Uses the same tool name as CreateDomainAsync, with a five-value array instead of
            // seven.
            return await ExecuteToolAsync(ToolNames.ListDomainsTool, values, cancellationToken, flags, null);
        }

        /// <summary>
        /// Creates a feature class of a supported geometry type.
        /// </summary>
        internal static async Task<IGPResult> CreateFeatureClassAsync(string name, string aliasName, GeometryType geometryType, object defaultValue, bool? hasZ, bool? hasM, SpatialReference spatialReference, string configuration, string template, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
        {
            // Name and alias are both required; whitespace-only text counts as missing.
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("A name is required.");
            // A blank alias throws here, before the geometry type is checked.
            if (string.IsNullOrWhiteSpace(aliasName))
                throw new ArgumentException("An alias name is required.");
            // Only Point, Polyline, Polygon, Multipoint and Multipatch pass; any other value, for
            // example Envelope, throws with the message "Geometry type Envelope is not
            // supported.".
            if (geometryType != GeometryType.Point && geometryType != GeometryType.Polyline && geometryType != GeometryType.Polygon && geometryType != GeometryType.Multipoint && geometryType != GeometryType.Multipatch)
                throw new ArgumentException(string.Format("Geometry type {0} is not supported.", (object)geometryType));

            // The geometry type is passed as its enum name text, so GeometryType.Polygon becomes
            // "Polygon"; the remaining arguments pass through unchecked, apart from the order
            // shown in this call.
            return await CreateFeatureClass(name, aliasName, geometryType.ToString(), defaultValue, hasM, hasZ, spatialReference, configuration, template, cancellationToken, flags);
        }

        /// <summary>Deletes a domain of a workspace.</summary>
        internal static Task<IGPResult> DeleteDomainAsync(string workspace, string domainName, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.DeleteDomainTool, Geoprocessing.MakeValueArray(workspace, domainName), cancellationToken, flags, null);

        /// <summary>Renames a domain and sets its description and policies.</summary>
        internal static Task<IGPResult> AlterDomainAsync(string workspace, string domainName, string newName, string description, DomainSplitPolicy splitPolicy, DomainMergePolicy mergePolicy, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.AlterFieldTool, Geoprocessing.MakeValueArray(workspace, domainName, newName, description, ToGPValue(splitPolicy), ToGPValue(mergePolicy)), cancellationToken, flags, null);

        /// <summary>Sets the minimum and maximum of a range domain.</summary>
        internal static Task<IGPResult> SetValueForRangeDomainAsync(string workspace, string domainName, string minValue, string maxValue, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.DeleteFieldTool, Geoprocessing.MakeValueArray(workspace, domainName, minValue, maxValue), cancellationToken, flags, null);

        /// <summary>Deletes codes of a coded value domain.</summary>
        internal static Task<IGPResult> DeleteCodedValueFromDomainAsync(string workspace, string domainName, IEnumerable<string> codes, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.ListFieldsTool, Geoprocessing.MakeValueArray(workspace, domainName, string.Join(";", codes)), cancellationToken, flags, null);

        /// <summary>Adds a code and its description to a coded value domain.</summary>
        internal static Task<IGPResult> AddCodedValueToDomainAsync(string workspace, string domainName, string code, string description, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.CalculateFieldTool, Geoprocessing.MakeValueArray(workspace, domainName, code, description), cancellationToken, flags, null);

        // The schema tools the Modify table worker runs on its output (DatasetBuilder), each checked by the caller under the tool it names.

        /// <summary>A tool and its values, run with <see cref="ExecuteAsync"/>.</summary>
        internal sealed record ToolRequest(string ToolName, IReadOnlyList<string> Values);

        /// <summary>
        /// Runs a request built by the factory methods below, so a list of requests can be created
        /// up front and executed later, each with the token and flags chosen at run time.
        /// </summary>
        internal static Task<IGPResult> ExecuteAsync(ToolRequest request, CancellationToken? cancellationToken, GPExecuteToolFlags flags)
            => ExecuteToolAsync(request.ToolName, request.Values, cancellationToken, flags, null);

        /// <summary>Migrates a table's object ids to 64-bit.</summary>
        internal static ToolRequest MigrateObjectIdTo64Bit(string table)
            => new("management.MigrateObjectIDTo64Bit", Geoprocessing.MakeValueArray(table));

        /// <summary>Migrates a date field to high precision.</summary>
        internal static ToolRequest MigrateDateFieldToHighPrecision(string table, string fieldName)
            => new("management.MigrateDateField", Geoprocessing.MakeValueArray(table, fieldName));

        /// <summary>Deletes fields of a table.</summary>
        internal static ToolRequest DeleteField(string table, IEnumerable<string> fieldNames)
            => new(ToolNames.DeleteFieldTool, Geoprocessing.MakeValueArray(table, string.Join(";", fieldNames)));

        /// <summary>Renames a field, sets its alias, type, length and nullability (null or 0 leave them as they are).</summary>
        internal static Task<IGPResult> AlterFieldAsync(string table, string fieldName, string newFieldName, string newAlias, string fieldType, long length, bool isNullable, bool clearAlias, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.SortRowsTool, Geoprocessing.MakeValueArray(table, fieldName, newFieldName, newAlias, fieldType, length > 0 ? (object)length : null, isNullable ? "NULLABLE" : "NON_NULLABLE", clearAlias), cancellationToken, flags, null);

        /// <summary>Sets a field's default value, for the given subtypes ("code: name") or the table.</summary>
        internal static Task<IGPResult> AssignDefaultToFieldAsync(string table, string fieldName, object defaultValue, IList<string> subtypes, bool clearValue, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.SummaryTool, Geoprocessing.MakeValueArray(table, fieldName, defaultValue, subtypes == null ? null : string.Join(";", subtypes), clearValue), cancellationToken, flags, null);

        /// <summary>Makes a field the table's subtype field (or clears it).</summary>
        internal static Task<IGPResult> SetSubtypeFieldAsync(string table, string fieldName, bool clearValue, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.CopyFieldPairTool, Geoprocessing.MakeValueArray(table, fieldName, clearValue), cancellationToken, flags, null);

        /// <summary>Adds a subtype to a table.</summary>
        internal static Task<IGPResult> AddSubtypeAsync(string table, int code, string description, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.AddFieldWithLengthTool, Geoprocessing.MakeValueArray(table, code, description), cancellationToken, flags, null);

        /// <summary>Assigns a domain to a field, for the given subtypes ("code: name") or the table.</summary>
        internal static Task<IGPResult> AssignDomainToFieldAsync(string table, string fieldName, string domainName, IList<string> subtypes, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.SetRangeTool, Geoprocessing.MakeValueArray(table, fieldName, domainName, subtypes == null ? null : string.Join(";", subtypes)), cancellationToken, flags, null);

        /// <summary>Sets a table's default subtype.</summary>
        internal static Task<IGPResult> SetDefaultSubtypeAsync(string table, int code, CancellationToken? cancellationToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.Default)
            => ExecuteToolAsync(ToolNames.AddCountFieldTool, Geoprocessing.MakeValueArray(table, code), cancellationToken, flags, null);

        /// <summary>Finalizes an output dataset written by the worker.</summary>
        internal static Task<IGPResult> FinalizeAsync(string table, CancellationToken? cancellationToken = null)
            => ExecuteToolAsync(ToolNames.ToolParameterKey14, Geoprocessing.MakeValueArray(table), cancellationToken, GPExecuteToolFlags.None, null);

        /// <summary>
        /// Maps the split policy to the tool keyword; any value other than Duplicate and
        /// GeometryRatio, including the enum's default, becomes "DEFAULT".
        /// </summary>
        private static string ToGPValue(DomainSplitPolicy policy) => policy switch
        {
            DomainSplitPolicy.Duplicate => "DUPLICATE",
            DomainSplitPolicy.GeometryRatio => "GEOMETRY_RATIO",
            _ => "DEFAULT",
        };

        /// <summary>
        /// Any merge policy other than SumValues and AreaWeighted becomes "DEFAULT".
        /// </summary>
        private static string ToGPValue(DomainMergePolicy policy) => policy switch
        {
            DomainMergePolicy.SumValues => "SUM_VALUES",
            DomainMergePolicy.AreaWeighted => "AREA_WEIGHTED",
            _ => "DEFAULT",
        };

        /// <summary>
        /// Two-way mapping: only Range is checked, so every other DomainType value yields "CODED".
        /// </summary>
        private static string ToGPValue(DomainType domainType) => domainType == DomainType.Range ? "RANGE" : "CODED";

        /// <summary>
        /// Maps each listed DomainFieldType to the tool's field type keyword; anything not listed,
        /// including values added to the enum later, yields "TEXT".
        /// </summary>
        private static string ToGPValue(DomainFieldType fieldType) => fieldType switch
        {
            DomainFieldType.SmallInteger => "SHORT",
            DomainFieldType.Integer => "LONG",
            DomainFieldType.BigInteger => "BIGINTEGER",
            DomainFieldType.Single => "FLOAT",
            DomainFieldType.Double => "DOUBLE",
            DomainFieldType.Date => "DATE",
            DomainFieldType.DateOnly => "DATEONLY",
            DomainFieldType.TimeOnly => "TIMEONLY",
            _ => "TEXT",
        };

        /// <summary>
        /// Converts the ArcGIS FieldType to a DomainFieldType with FromArcGisFieldType and then
        /// reuses the DomainFieldType mapping above, so both field type enums share one keyword
        /// table; a field type that converts to DomainFieldType.Double gives "DOUBLE".
        /// </summary>
        private static string ToGPValue(FieldType fieldType, int length) => ToGPValue(fieldType.FromArcGisFieldType());
    }
}
