/*
 * Wraps ArcGIS Pro geoprocessing calls behind small async helpers and converts domain and field
 * enums into the keyword text those tools take. Every wrapper reads its tool identifier from a
 * ToolNames field at call time, packs its arguments with Geoprocessing.MakeValueArray and returns
 * the IGPResult task from ExecuteToolAsync. AddFieldAsync resolves a layer's table path on the
 * main CIM thread and hands one FieldDefinition to AddFields, which turns any number of
 * definitions into a single semicolon-separated field specification. The policy and type
 * converters return either tool keywords or display labels for the same enums.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Exceptions;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using ESRI.ArcGIS.ItemIndex;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    using Geoprocessing = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing;

    internal static partial class GeoprocessingHelpers
    {
        public static partial class ToolNames
        {
            /// <summary>
            /// These are mutable public static fields, not constants, so assigning one changes the
            /// tool that every wrapper using it runs from then on.
            /// </summary>
            public static string AddField;
            public static string AddFields;
            public static string SelectLayerTool;
            public static string ClipLayersTool;
            public static string MergeLayersTool;
            public static string DissolveTool;
            public static string ExportTableTool;
            public static string GetCount;
            public static string JoinTablesTool;
            public static string SortRowsTool;
            public static string SummaryTool;
            public static string ConvertDomainTool;
            public static string RenameDataset;
            public static string SplitDomainTool;
            public static string CreateDomainTool;
            public static string Copy;
            public static string DeleteDomainTool;
            public static string AssignDomainTool;
            public static string ToolParameterKey14;
            public static string AlterFieldTool;
            public static string DeleteFieldTool;
            public static string CalculateFieldTool;
            public static string ListFieldsTool;
            public static string ListDomainsTool;
            public static string SetCodedValuesTool;
            public static string SetRangeTool;
            public static string ExportDomainTool;
            public static string CopyFieldPairTool;
            public static string AddFieldWithLengthTool;
            public static string AddCountFieldTool;
            public static string ImportDomainTool;
            public static string ReadDomainTool;
            public static string ToolParameterKey28;
            public static string RemoveTableTool;
            public static string CompareTablesTool;
        }

        /// <summary>
        /// GetPath is called on the caller's thread, so this overload belongs inside
        /// QueuedTask.Run, as ArcGIS core data access requires; it passes the table's local file
        /// path on to the string overload.
        /// </summary>
        public static Task<IGPResult> AddFields(ArcGIS.Core.Data.Table inputTable, CancellationToken? cancelToken = null,params FieldDefinition[] addFields) =>
            AddFields(inputTable.GetPath().LocalPath, cancelToken, addFields);
        /// <summary>
        /// Builds one specification string for all definitions and runs the tool once, so several
        /// fields are added in a single geoprocessing call.
        /// </summary>
        public static async Task<IGPResult> AddFields(string inputTablePath, 
            CancellationToken? cancelToken = null, params FieldDefinition[] addFields)
        {
            // The first flag puts a semicolon only between entries. With no definitions the
            // specification stays empty and the tool still runs.
            var fieldsString = ""; bool first = true;
            foreach (var addField in addFields)
            {
                if (!first) fieldsString += ";"; 
                // Each entry is space-separated in a fixed order: name, type token, '#',
                // precision, scale, length, alias, nullable, required, domain. For example, Age as
                // Integer with precision 9, scale 0, length 255, no alias, nullable and not
                // required gives "Age Integer # 9 0 255  True False ", with a double space where
                // the empty alias sits.
                fieldsString += $"{addField.FieldName} {addField.FieldType.ToDisplayName(addField.FieldPrecision)} # {addField.FieldPrecision} {addField.FieldScale} {addField.FieldLength} {addField.FieldAlias} {addField.NullableField} {addField.FieldRequired} {addField.Domain}"; first = false;
            }
            // Two parameters only: the table path and the combined specification.
            var toolParams = Geoprocessing.MakeValueArray(inputTablePath, fieldsString);
            return await Geoprocessing.ExecuteToolAsync(ToolNames.AddFields, toolParams);
        }
        /// <summary>
        /// The object argument is cast straight to FeatureLayer, so any other type throws
        /// InvalidCastException. The defaults are precision 9, scale 0 and length 255, with the
        /// field nullable, not required and without a domain.
        /// </summary>
        private static async Task<IGPResult> AddFieldAsync(object inputLayer,
    string fieldName, FieldType fieldType, int precision = 9, int scale = 0, int length = 255, string alias = "",
    bool nullable = true, bool required = false, string domain = "", CancellationToken? cancelToken = null)
        {
            var inputFeatureLayer = (FeatureLayer)inputLayer;
            // Each table read is wrapped in its own QueuedTask.Run because layer table access has
            // to run on the main CIM thread. That gives three separate hops: the datastore path,
            // the join check and the name.
            var gdbPath = await QueuedTask.Run(() =>
                inputFeatureLayer.GetTable().GetDatastore().GetPath().LocalPath);
            string tablePath;
            // A plain table is addressed by its bare table name. A joined table is addressed as
            // the datastore path, a backslash and the layer's display name, for example
            // C:\data\a.gdb\Parcels.
            if (await QueuedTask.Run(() => inputFeatureLayer.GetTable().IsJoinedTable()) == false)
                tablePath = await QueuedTask.Run(() => inputFeatureLayer.GetTable().GetName());
            else
                tablePath = gdbPath + "\\" + inputFeatureLayer.Name;
            // Wraps the single definition for the params array, so it uses the same specification
            // format as a multi-field call.
            return await AddFields(tablePath, cancelToken, new FieldDefinition(fieldName, fieldType, 
                precision, scale, length, alias, nullable, required, domain));
        }

        /// <summary>
        /// Produces the type token placed in the AddFields specification. Precision only matters
        /// for Date, and any FieldType without a case falls back to its enum name.
        /// </summary>
        private static string ToDisplayName(this FieldType source, int precision = 0)
        {
            switch (source)
            {
                case FieldType.Blob: return "Blob";
                // AddFields passes the definition's FieldPrecision here, so a Date field with
                // precision 1 gets the decoded token, while 0 or any other value gives "Date".
                case FieldType.Date: return precision != 1 ? "Date" : StringResourceDecoder.Decrypt("", 60199);
                case FieldType.Double: return "Double";
                case FieldType.Geometry: return "Geometry";
                case FieldType.GUID: return "Guid";
                case FieldType.Integer: return "Integer";
                case FieldType.OID: return "OID";
                case FieldType.Raster: return "Raster";
                case FieldType.Single: return "Single";
                case FieldType.SmallInteger: return "SmallInteger";
                case FieldType.String: return "String";
                case FieldType.GlobalID: return "GlobalID";
                case FieldType.XML: return "XML";
                case FieldType.BigInteger: return StringResourceDecoder.Decrypt("", 61167);
                case FieldType.DateOnly: return "DateOnly";
                case FieldType.TimeOnly: return "TimeOnly";
                case FieldType.TimestampOffset: return "Blob";
                default: return source.ToString();
            }
        }

        /// <summary>
        /// Runs the GetCount tool with a layer as its only input. The next two methods do the same
        /// for a feature class and for a path, and none of the three takes cancellation or flags.
        /// </summary>
        public static async Task<IGPResult> RunLayerToolAsync(FeatureLayer inputFeatureLayer)
        {
            var toolParams = Geoprocessing.MakeValueArray(inputFeatureLayer);
            return await Geoprocessing.ExecuteToolAsync(ToolNames.GetCount, toolParams);
        }

        public static async Task<IGPResult> RunFeatureClassToolAsync(FeatureClass inputFeatureClass)
        {
            var toolParams = Geoprocessing.MakeValueArray(inputFeatureClass);
            return await Geoprocessing.ExecuteToolAsync(ToolNames.GetCount, toolParams);
        }

        public static async Task<IGPResult> RunDatasetToolAsync(string tablePath)
        {
            var toolParams = Geoprocessing.MakeValueArray(tablePath);
            return await Geoprocessing.ExecuteToolAsync(ToolNames.GetCount, toolParams);
        }

        // The count tool on a dataset path, as the Run*ToolAsync beside it (DatasetCreator runs it on a file-system output it created).
        public static Task<IGPResult> RunFileToolAsync(IReadOnlyList<string> toolParams, CancellationToken? cancelToken, GPExecuteToolFlags flags) =>
            Geoprocessing.ExecuteToolAsync(ToolNames.GetCount, toolParams, null, cancelToken, null, flags);

        // A new table from a template (DatasetCreator.CreateTableAsync, which checks the result under ExportDomainTool's name): the output folder
        // and name, the template, the configuration keyword and the alias.
        public static Task<IGPResult> CopyFeaturesAsync(object folder, string name, object template, string alias, string configKeyword,
            CancellationToken? cancelToken, GPExecuteToolFlags flags) =>
            Geoprocessing.ExecuteToolAsync(ToolNames.ExportDomainTool, Geoprocessing.MakeValueArray(folder, name, template, configKeyword ?? string.Empty, alias ?? string.Empty), null, cancelToken, null, flags);

        /// <summary>
        /// The bool picks one of two decoded keywords as the third parameter. The cancellation
        /// token and flags are passed through by name to ExecuteToolAsync.
        /// </summary>
        public static Task<IGPResult> RunPairToolAsync(string inputPath, string outputPath, bool option = false,
            CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            string optionText = option ? StringResourceDecoder.Decrypt("", 60343) : StringResourceDecoder.Decrypt("", 59495);
            var toolParams = Geoprocessing.MakeValueArray(inputPath, outputPath, optionText);
            return Geoprocessing.ExecuteToolAsync(ToolNames.CopyFieldPairTool, toolParams, cancellationToken: cancelToken, flags: flags);
        }

        /// <summary>
        /// Passes a path, a 64-bit number and a text value, in that order, to the
        /// AddFieldWithLengthTool identifier.
        /// </summary>
        public static Task<IGPResult> RunNamedToolAsync(string inputPath, long value, string text,
            CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            var toolParams = Geoprocessing.MakeValueArray(inputPath, value, text);
            return Geoprocessing.ExecuteToolAsync(ToolNames.AddFieldWithLengthTool, toolParams, cancellationToken: cancelToken, flags: flags);
        }

        /// <summary>
        /// Like RunNamedToolAsync but without the text value: only the path and the number go to
        /// AddCountFieldTool.
        /// </summary>
        public static Task<IGPResult> RunCountToolAsync(string inputPath, long value,
            CancellationToken? cancelToken = null, GPExecuteToolFlags flags = GPExecuteToolFlags.None)
        {
            var toolParams = Geoprocessing.MakeValueArray(inputPath, value);
            return Geoprocessing.ExecuteToolAsync(ToolNames.AddCountFieldTool, toolParams, cancellationToken: cancelToken, flags: flags);
        }

        /// <summary>
        /// Returns the tool keyword for a split policy. Any value other than DefaultValue or
        /// Duplicate gets the third keyword instead of an error.
        /// </summary>
        internal static string GetSplitPolicyName(DomainSplitPolicy domainSplitPolicy)
        {
            switch (domainSplitPolicy)
            {
                case DomainSplitPolicy.DefaultValue:
                    return StringResourceDecoder.Decrypt("", 61092);
                case DomainSplitPolicy.Duplicate:
                    return StringResourceDecoder.Decrypt("", 57860);
                default:
                    return StringResourceDecoder.Decrypt("", 63058);
            }
        }
        /// <summary>
        /// Returns the tool keyword for a merge policy in the same pattern: DefaultValue and
        /// AreaWeighted have their own keywords and every other value shares the last one.
        /// </summary>
        internal static string GetMergePolicyName(DomainMergePolicy domainMergePolicy)
        {
            switch (domainMergePolicy)
            {
                case DomainMergePolicy.DefaultValue:
                    return StringResourceDecoder.Decrypt("", 59873);
                case DomainMergePolicy.AreaWeighted:
                    return StringResourceDecoder.Decrypt("", 62999);
                default:
                    return StringResourceDecoder.Decrypt("", 57899);
            }
        }

        /// <summary>
        /// Returns a readable label rather than a tool keyword. Every branch assigns a value, so
        /// the result is never null, and an unlisted policy becomes "Unknown".
        /// </summary>
        internal static string GetSplitPolicyLabel(DomainSplitPolicy domainSplitPolicy)
        {
            string methodName = null;
            switch (domainSplitPolicy)
            {
                case DomainSplitPolicy.DefaultValue:
                    methodName = "Default Value";
                    break;
                case DomainSplitPolicy.Duplicate:
                    methodName = "Duplicate";
                    break;
                default:
                    methodName = "Unknown";
                    break;
            }

            return methodName;
        }
        /// <summary>
        /// AreaWeighted is shown to the user as "Weighted Sum". As with split policies, any
        /// unlisted value reads "Unknown".
        /// </summary>
        internal static string GetMergePolicyLabel(DomainMergePolicy domainMergePolicy)
        {
            string methodName = null;
            switch (domainMergePolicy)
            {
                case DomainMergePolicy.AreaWeighted:
                    methodName = "Weighted Sum";
                    break;
                case DomainMergePolicy.DefaultValue:
                    methodName = "Default Value";
                    break;
                default:
                    methodName = "Unknown";
                    break;
            }

            return methodName;
        }

        /// <summary>
        /// Maps a domain field type to the geoprocessing type keyword, for example Integer to LONG
        /// and SmallInteger to SHORT. String and any value without a case fall through to TEXT.
        /// </summary>
        internal static string GetDomainFieldTypeText(DomainFieldType domainFieldType)
        {
            string domainFieldTypeName;
            switch (domainFieldType)
            {
                case DomainFieldType.SmallInteger:
                    domainFieldTypeName = "SHORT";
                    break;
                case DomainFieldType.Integer:
                    domainFieldTypeName = "LONG";
                    break;
                case DomainFieldType.Single:
                    domainFieldTypeName = "FLOAT";
                    break;
                case DomainFieldType.Double:
                    domainFieldTypeName = "DOUBLE";
                    break;
                case DomainFieldType.Date:
                    domainFieldTypeName = "DATETIME";
                    break;
                case DomainFieldType.BigInteger:
                    domainFieldTypeName = "BIGINT";
                    break;
                case DomainFieldType.DateOnly:
                    domainFieldTypeName = "DATEONLY";
                    break;
                case DomainFieldType.TimeOnly:
                    domainFieldTypeName = "TIMEONLY";
                    break;
                default:
                    domainFieldTypeName = "TEXT";
                    break;
            }

            return domainFieldTypeName;
        }
        /// <summary>
        /// Only Range maps to RANGE. Every other domain type, including values added to the enum
        /// later, is reported as CODED.
        /// </summary>
        internal static string GetDomainTypeText(DomainType domainType)
        {
            string domainTypeName;
            switch (domainType)
            {
                case DomainType.Range:
                    domainTypeName = "RANGE";
                    break;
                default:
                    domainTypeName = "CODED";
                    break;
            }

            return domainTypeName;
        }
    }

}
