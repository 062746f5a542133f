/*
 * Static helpers for geoprocessing tools: license setup and checks, field and dataset name
 * validation against a workspace's rules, and splitting polyline JSON into smaller polylines. The
 * field helpers turn GPField entries into FieldDescriptor objects, fetch the workspace's
 * FieldRules and run FieldNameSanitizer over the list. The geometry helpers import JSON, build new
 * polylines and export each one back to a JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Geoprocessing.Utilities;

public static class GPUtils
{
    /// <summary>
    /// Copies the original name, the field type as text and the proposed valid name at
    /// construction, and keeps the wrapped result only to produce the error text.
    /// </summary>
    public class GPFieldValidationResult
    {
        private readonly FieldValidationResult validationResult;
        public string OriginalName { get; }
        public string Type { get; }
        public string ValidName { get; }
        public GPFieldValidationResult(FieldValidationResult result)
        {
            validationResult = result;
            FieldType type = validationResult.Field.Type;
            OriginalName = validationResult.Field.Name;
            Type = type.ToString();
            ValidName = validationResult.NewName;
        }

        public string GetError()
        {
            return validationResult.GetErrorMessage(false);
        }
    }

    /// <summary>
    /// Exceptions from either step are caught and discarded, so callers get no sign of failure, and
    /// the reflection call is skipped if license initialization throws.
    /// </summary>
    public static void Init()
    {
        try
        {
            LicenseInitializer.Initialize(LicenseContextProvider.GetContext());
            ReflectionInvoker.Invoke("StandardStyles", Array.Empty<object>());
        }
        catch
        {
        }
    }

    public static bool IsLicensed()
    {
        return LicenseChecker.IsLicensed(LicenseKeyProvider.GetKey(), "TelroDor", true);
    }

    public static GPFieldValidationResult[] ValidateFields(GPField[] fields, GPWorkspaceInfo wks)
    {
        List<FieldDescriptor> source = fields.Select((GPField b) =>
        {
            FieldDescriptor fieldDescriptor = new FieldDescriptor();
            fieldDescriptor.Name = b.Name;
            fieldDescriptor.Type = ParseFieldType(b.Type);
            return fieldDescriptor;
        }).ToList();
        // position counts the slots filled at the front. The first OID field goes to index 0 and
        // the first Geometry field right after it, or to 0 when there is no OID field, so [Name,
        // Shape, OBJECTID] becomes [OBJECTID, Shape, Name].
        int position = 0;
        FieldDescriptor oidField = source.FirstOrDefault((FieldDescriptor b) => b.Type == FieldType.OID);
        if (oidField != null)
        {
            source.Remove(oidField);
            source.Insert(position++, oidField);
        }

        FieldDescriptor geometryField = source.FirstOrDefault((FieldDescriptor b) => b.Type == FieldType.Geometry);
        if (geometryField != null)
        {
            source.Remove(geometryField);
            source.Insert(position, geometryField);
        }

        FieldRules fieldRules = WorkspaceContextFactory.GetFieldRules(wks);
        // The sanitizer receives this reordered list rather than the fields in input order.
        IEnumerable<FieldValidationResult> enumerable = FieldNameSanitizer.SanitizeFields(source, fieldRules, null, 0, null, null);
        return enumerable.Select((FieldValidationResult b) => new GPFieldValidationResult(b)).ToArray();
    }

    public static string GetValidFieldName(GPField field, GPField[] fields, GPWorkspaceInfo wks)
    {
        List<FieldDescriptor> list = fields.Select((GPField b) =>
        {
            FieldDescriptor fieldDescriptor = new FieldDescriptor();
            fieldDescriptor.Name = b.Name;
            fieldDescriptor.Type = ParseFieldType(b.Type);
            return fieldDescriptor;
        }).ToList();
        FieldRules fieldRules = WorkspaceContextFactory.GetFieldRules(wks);
        // pos is the index the new field takes once appended, so Skip(pos) picks its result. With
        // three existing fields pos is 3, and null comes back if fewer than four results exist.
        int pos = list.Count;
        FieldDescriptor fieldDescriptor = new FieldDescriptor();
        fieldDescriptor.Name = field.Name;
        fieldDescriptor.Type = ParseFieldType(field.Type);
        list.Add(fieldDescriptor);
        FieldValidationResult fieldValidationResult = FieldNameSanitizer.SanitizeFields(list, fieldRules, null, pos, null, null).Skip(pos).FirstOrDefault()!;
        if (fieldValidationResult == null)
        {
            return null;
        }

        return fieldValidationResult.NewName;
    }

    /// <summary>
    /// The match is case-insensitive, so "geometry" maps to Geometry; null or unrecognized text
    /// maps to FieldType.Unknown instead of throwing.
    /// </summary>
    internal static FieldType ParseFieldType(string value)
    {
        if (!Enum.TryParse<FieldType>(value, ignoreCase: true, out var result))
        {
            return FieldType.Unknown;
        }

        return result;
    }

    public static string GetValidDatasetName(string datasetName, GPWorkspaceInfo outputStorage)
    {
        return DatasetNameValidator.GetValidName(outputStorage, datasetName);
    }

    public static string[] GetSegments(string json)
    {
        // Because of the direct cast, JSON for a non-polyline geometry throws InvalidCastException
        // rather than reaching the null check.
        Polyline polyline = (Polyline)GeometryEngine.Instance.ImportFromJson(JsonImportFlags.JsonImportDefaults, json);
        if (polyline == null)
        {
            return null;
        }

        // Every segment of every part becomes its own polyline with the input spatial reference,
        // so parts of 3 and 2 segments give 5 strings.
        return polyline.Parts.SelectMany((ReadOnlySegmentCollection b) => b).Select((Segment b) => GeometryEngine.Instance.ExportToJson(JsonExportFlags.JsonExportDefaults, PolylineBuilderEx.CreatePolyline(b, polyline.SpatialReference))).ToArray();
    }

    public static string[] GetPartsFromMultipart(string json)
    {
        Polyline polyline = (Polyline)GeometryEngine.Instance.ImportFromJson(JsonImportFlags.JsonImportDefaults, json);
        if (polyline == null)
        {
            return null;
        }

        // Network simplification runs before splitting, and each resulting part is exported with
        // no spatial reference.
        Multipart simplified = GeometrySimplifier.Simplify(polyline, SimplifyType.Network, true);
        return simplified.Parts.Select((ReadOnlySegmentCollection b) => GeometryEngine.Instance.ExportToJson(JsonExportFlags.JsonExportDefaults, PolylineBuilderEx.CreatePolyline(b, null))).ToArray();
    }

    public static string[] GetParts(string json)
    {
        Polyline polyline = (Polyline)GeometryEngine.Instance.ImportFromJson(JsonImportFlags.JsonImportDefaults, json);
        if (polyline == null)
        {
            return null;
        }

        List<Polyline> list = new List<Polyline>();
        // One builder is reused: it copies the input's spatial reference and Z/M flags and is
        // emptied before each part, so each output holds one part.
        PolylineBuilderEx polylineBuilderEx = new PolylineBuilderEx(polyline.SpatialReference);
        polylineBuilderEx.HasM = polyline.HasM;
        polylineBuilderEx.HasZ = polyline.HasZ;
        foreach (ReadOnlySegmentCollection part in polyline.Parts)
        {
            polylineBuilderEx.SetEmpty();
            polylineBuilderEx.AddPart(part);
            list.Add(polylineBuilderEx.ToGeometry());
        }

        return list.Select((Polyline b) => GeometryEngine.Instance.ExportToJson(JsonExportFlags.JsonExportDefaults, b)).ToArray();
    }
}
