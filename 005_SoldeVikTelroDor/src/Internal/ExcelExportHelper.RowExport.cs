/*
 * Builds an in-memory ADO recordset from the rows of a feature source and converts single values
 * for export. ExportRows creates the recordset with a client-side cursor and appends one column
 * per requested field, using GetFieldWidth for the column's type argument. It then opens the
 * recordset and walks a cursor over the source, turning each row into values through GetValues and
 * recording each row's object id in the same order. GetValues replaces coded-domain values
 * according to CodedDomainFormat, using GetKey to match the domain's key type, and turns date and
 * time values into DateTime. The TryGetInt helpers parse integers with the invoker's culture first
 * and the invariant culture second.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects.Data;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal;

internal sealed partial class ExcelExportHelper
{
    /// <summary>
    /// Reads the rows of the requested source into a new disconnected recordset.
    /// </summary>
    /// <param name="request">Source to read.</param>
    /// <param name="fields">Fields to export, in column order.</param>
    /// <param name="cancelTracker">Used to report progress and detect cancelation.</param>
    /// <returns>The recordset and the object ids of the exported rows.</returns>
    private static (object Recordset, List<long> Oids) ExportRows(ExportRequest request, List<IFieldDefinition> fields, ICancelTracker cancelTracker = null)
    {
        // Passing true makes GetTypeFromProgID throw when the ADODB.Recordset class is not
        // registered, instead of returning null.
        dynamic recordset = Activator.CreateInstance(Type.GetTypeFromProgID("ADODB.Recordset", true));
        // 3 is adUseClient, so the recordset lives in memory and needs no connection.
        recordset.CursorLocation = 3;
        var oids = new List<long>();
        var lastCheck = DateTime.Now;
        var source = request.Definition;
        var selectedOnly = request.UseSelection;

        var query = new FeatureQuery();
        query.Source = source;
        query.UseSelection = selectedOnly;
        long rowCount = 0;
        // rowCount comes from the query and sets the progress range below.
        using var cursor = query.OpenCursor(cancelTracker, out rowCount);

        (object, List<long>) result;
        // Progress moves in about a hundred steps: 250 rows give a step of 2, while 50 rows give
        // 0, which is raised to 1 so every row steps.
        var step = rowCount / 100L;
        if (step == 0L)
            step = 1L;
        if (cancelTracker != null)
            cancelTracker.InitCancelTracker(0L, rowCount, step);
        if (cancelTracker != null)
            cancelTracker.Message = ProgressMessage;

        try
        {
            var recordsetFields = recordset.Fields;
            // Standard ADO constants: -1 adFldUnspecified, 32 adFldIsNullable, 32768
            // adFldKeyColumn, and 3 for adOpenStatic and adLockOptimistic.
            var unspecified = -1;
            var isNullable = 32;
            var keyColumn = 32768;
            var cursorType = 3;
            var lockType = 3;

            //Columns
            foreach (var field in fields)
            {
                // Cancellation is polled at most once per 100 ms, not on every field.
                if ((DateTime.Now - lastCheck).TotalMilliseconds > 100d)
                {
                    cancelTracker.ThrowIfCancellationRequested();
                    lastCheck = DateTime.Now;
                }

                // A nullable OID field ends with 32 | 32768 = 32800, because AddAttribute replaces
                // the -1 on the first flag.
                var attributes = unspecified;
                if (field.IsNullable)
                    attributes = AddAttribute(attributes, isNullable);
                if (field.FieldType == FieldType.OID)
                    attributes = AddAttribute(attributes, keyColumn);
                // A negative field length is passed as a defined size of 0.
                recordsetFields.Append(field.Name, GetFieldWidth(field), field.Length >= 0 ? field.Length : 0, attributes);
            }

            // ADO accepts new columns only on a closed recordset, so Open must follow all Append
            // calls.
            recordset.Open(CursorType: cursorType, LockType: lockType, Options: 0);

            //Rows
            var indexes = fields.Select(f => source.FindField(f.Name)).ToArray();
            // Update takes parallel arrays, so names and the values from GetValues share the field
            // order.
            var names = fields.Select(f => f.Name).OfType<object>().ToArray();
            var rowIndex = 0;
            foreach (var row in cursor.AsEnumerable())
            {
                using (row)
                {
                    var values = GetValues(row, fields, indexes);
                    recordset.AddNew();
                    recordset.Update(names, values);
                    // Object ids are collected in the same order as the recordset rows.
                    oids.Add(row.GetObjectID());

                    // rowIndex starts at 0, so the first row always steps; with a step of 2, rows
                    // 0, 2, 4 and so on do.
                    if (rowIndex % step == 0L && cancelTracker != null)
                    {
                        cancelTracker.Step();
                        cancelTracker.Message = $"{ProgressMessage} {rowIndex}/{rowCount}";
                    }

                    if ((DateTime.Now - lastCheck).TotalMilliseconds > 100d)
                    {
                        cancelTracker.ThrowIfCancellationRequested();
                        lastCheck = DateTime.Now;
                    }

                    rowIndex++;
                }
            }

            // The final position is the count actually read, which can differ from rowCount.
            if (cancelTracker != null)
            {
                cancelTracker.SetPosition(rowIndex);
                cancelTracker.Message = $"{ProgressMessage} {rowIndex}/{rowCount}";
            }
        }
        catch (Exception)
        {
        }

        result = (recordset, oids);
        return result;
    }

    // The progress message of the row export.
    private static string ProgressMessage => Properties.Resources.ExportingRows;

    // A recordset field's attributes with one more flag (the unspecified value, -1, holds none).
    private static int AddAttribute(int attributes, int flag) => attributes == -1 ? flag : attributes | flag;

    /// <summary>
    /// A coded-domain field gets 8 unless codes alone are exported. Other types take their value
    /// from FieldTypeWidths, or 0 for an unlisted type. An OID is raised to 20 when
    /// FieldMetadataReader.dria accepts the field.
    /// </summary>
    private static object GetFieldWidth(IFieldDefinition field)
    {
        var width = 0;
        if (CodedDomainFormat != CodedDomainExportFormat.CODES && field.DomainDefinition is CodedValueDomain3)
            return 8;

        var type = field.FieldType;
        if (!FieldTypeWidths.TryGetValue(type, out width))
            return 0;
        if (type == FieldType.OID && FieldMetadataReader.dria(field))
            width = 20;
        return width;
    }

    /// <summary>
    /// True when FieldTypeWidths has an entry for the type.
    /// </summary>
    private static bool HasFieldWidth(FieldType fieldType)
    {
        return FieldTypeWidths.ContainsKey(fieldType);
    }

    /// <summary>
    /// indexes holds each field's position in the source, parallel to fields, so row[index] reads
    /// the matching column.
    /// </summary>
    private static object[] GetValues(Row row, List<IFieldDefinition> fields, int[] indexes)
    {
        var values = new List<object>();
        for (var i = 0; i < fields.Count; i++)
        {
            var field = fields[i];
            var index = indexes[i];
            var value = row[index];
            if (value != null)
            {
                //Coded domains
                if (field.DomainDefinition is CodedValueDomain3 domain)
                {
                    var codedValues = domain.CodedValues;
                    // The key is converted to the domain's key type first, so a boxed int 2 can
                    // equal a short key 2.
                    var key = GetKey(value, codedValues);
                    var match = codedValues.FirstOrDefault(kv => Equals(kv.Key, key));
                    // When no code matches, FirstOrDefault yields a default pair with a null Key,
                    // and the raw value is kept.
                    if (match.Key != null)
                    {
                        object converted;
                        switch (CodedDomainFormat)
                        {
                            case CodedDomainExportFormat.CODES:
                                converted = match.Key;
                                break;
                            case CodedDomainExportFormat.DESCRIPTIONS:
                                converted = match.Value;
                                break;
                            case CodedDomainExportFormat.CODES_AND_DESCRIPTIONS:
                                // Key 1 with description "Open" becomes "1", then Separator, then
                                // "Open".
                                converted = $"{match.Key}{Separator}{match.Value}";
                                break;
                            default:
                                converted = value;
                                break;
                        }
                        value = converted;
                    }
                }

                //Dates and times
                if (value is DateOnly date)
                    value = date.ToDateTime(TimeOnly.MinValue);
                else if (value is TimeOnly time)
                    value = fzr.OLEBase.ToDateTime(time);
                else if (value is DateTimeOffset offset)
                    value = offset.DateTime;
            }
            else
            {
                // A missing value becomes DBNull for nullable fields and the field's default value
                // otherwise.
                value = field.IsNullable ? DBNull.Value : field.DefaultValue;
            }

            values.Add(value);
        }

        return values.ToArray();
    }

    /// <summary>
    /// Converts the value to the runtime type of the first key. With an empty dictionary the value
    /// is returned unchanged. Convert.ChangeType throws when the value cannot be converted.
    /// </summary>
    private static object GetKey(object value, Dictionary<object, string> codedValues)
    {
        var key = value;
        if (codedValues.Count > 0)
        {
            var first = codedValues.First();
            var keyType = first.Key.GetType();
            if (key.GetType() != keyType)
                key = Convert.ChangeType(key, keyType);
        }

        return key;
    }

    /// <summary>
    /// Strings pass through; anything else is formatted with the invoker's culture.
    /// </summary>
    private static string GetStringValue(object value, ComInvoker invoker)
    {
        return value as string ?? Convert.ToString(value, invoker.Culture);
    }

    /// <summary>
    /// Null and DBNull give false. Primitive values are converted directly, and Convert.ToInt16
    /// throws OverflowException for values such as 40000. Other values are formatted and parsed
    /// with the invoker's culture, then retried with the invariant culture.
    /// </summary>
    private static bool TryGetInt16(object value, ComInvoker invoker, out short result)
    {
        result = 0;
        if (value is null or DBNull)
            return false;
        if (value.GetType().IsPrimitive)
        {
            result = Convert.ToInt16(value, invoker.InvariantCulture);
            return true;
        }

        if (short.TryParse(Convert.ToString(value, invoker.Culture), NumberStyles.Integer, invoker.Culture, out var parsed)
            || short.TryParse(Convert.ToString(value, invoker.InvariantCulture), NumberStyles.Integer, invoker.InvariantCulture, out parsed))
        {
            result = parsed;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same steps as TryGetInt16 with a 32-bit range.
    /// </summary>
    private static bool TryGetInt32(object value, ComInvoker invoker, out int result)
    {
        result = 0;
        if (value is null or DBNull)
            return false;
        if (value.GetType().IsPrimitive)
        {
            result = Convert.ToInt32(value, invoker.InvariantCulture);
            return true;
        }

        if (int.TryParse(Convert.ToString(value, invoker.Culture), NumberStyles.Integer, invoker.Culture, out var parsed)
            || int.TryParse(Convert.ToString(value, invoker.InvariantCulture), NumberStyles.Integer, invoker.InvariantCulture, out parsed))
        {
            result = parsed;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same steps as TryGetInt16 with a 64-bit range.
    /// </summary>
    private static bool TryGetInt64(object value, ComInvoker invoker, out long result)
    {
        result = 0L;
        if (value is null or DBNull)
            return false;
        if (value.GetType().IsPrimitive)
        {
            result = Convert.ToInt64(value, invoker.InvariantCulture);
            return true;
        }

        if (long.TryParse(Convert.ToString(value, invoker.Culture), NumberStyles.Integer, invoker.Culture, out var parsed)
            || long.TryParse(Convert.ToString(value, invoker.InvariantCulture), NumberStyles.Integer, invoker.InvariantCulture, out parsed))
        {
            result = parsed;
            return true;
        }

        return false;
    }
}
