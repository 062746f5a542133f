/*
 * Fills and writes geodatabase row values taken from a spreadsheet, and finds the worksheet table
 * that a sheet name is linked to. LoadRowValues settles the row's subtype code in a map keyed by
 * field index and gives every editable field without a value its default. ApplyDictionaryValues
 * then passes each entry to SetFieldValue, which turns coded-domain text back into codes and
 * converts the value to the field's type. The map's keys must be valid positions in the field
 * list, because they are used directly as indexes. TryFindExcelTable opens the workbook through
 * Excel interop, and on a miss or a COM failure it drops the sheet's cache entry through
 * RemoveTableEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Exceptions;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects.Data;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal;

internal sealed partial class ExcelExportHelper
{
    private void LoadRowValues(Row row, Dictionary<int, object> keyValues)
    {
        // Stays null when the table has no subtype field or no subtype matches, so the defaults at
        // the end are then asked for without a subtype.
        Subtype subtype = null;
        IReadOnlyList<Field> fields = row.GetFields();
        Table table = row.GetTable();
        TableDefinition tableDefinition = table?.GetDefinition();
        try
        {
            int subtypeFieldIndex = -1;
            try
            {
                // A table that can't report a subtype field throws NotSupportedException;
                // swallowing it leaves the index at -1, so the table is treated as having no
                // subtypes.
                subtypeFieldIndex = tableDefinition.FindField(tableDefinition.GetSubtypeField());
            }
            catch (NotSupportedException) { }
            if (subtypeFieldIndex > -1)
            {
                var subtypeMatcher = new SubtypeMatcher();

                // Short-circuit order matters: a missing key or a value that won't convert to
                // Int32 both fall back to the table's default subtype code.
                if (!keyValues.TryGetValue(subtypeFieldIndex, out object subtypeValue) || !subtypeValue.TryToInt32(this.comHelper, out subtypeMatcher.SubtypeCode))
                {
                    subtypeMatcher.SubtypeCode = tableDefinition.GetDefaultSubtypeCode();
                }

                subtype = tableDefinition.GetSubtypes().FirstOrDefault(subtypeMatcher.Matches);

                if (subtype != null)
                {
                    // The map entry is replaced with the int code only when a subtype actually
                    // matched, so a value that matched no subtype is left as it was.
                    keyValues[subtypeFieldIndex] = subtypeMatcher.SubtypeCode;
                }
            }
            for (int index = 0; index < fields.Count; index++)
            {
                var currentField = fields[index];

                // Fields that can't be edited, or that already hold a non-null value, keep what
                // they have; e.g. a map with {2: "x", 3: null} fills index 3 but leaves index 2
                // alone.
                if (!currentField.IsEditable || keyValues.TryGetValue(index, out object currentValue) && currentValue != null)
                {
                    continue;
                }

                keyValues[index] = currentField.GetDefaultValue(subtype);
            }
        }
        finally
        {
            // Only the table and definition fetched here are disposed; the row belongs to the
            // caller.
            tableDefinition?.Dispose();
            table?.Dispose();
        }
    }

    private static void CheckCancelled(ICancelTracker cancelTracker)
    {
        // A null tracker means the work can't be cancelled, so the check does nothing.
        if (cancelTracker != null)
        {
            cancelTracker.ThrowIfCancellationRequested();
        }
    }

    private void ApplyDictionaryValues(Row row, List<Field> fields, Dictionary<int, object> keyValues)
    {
        foreach (var keyValue in keyValues)
        {
            int index = keyValue.Key;
            object value = keyValue.Value;
            // Each key is used both as the position in fields and as the row index, so the list
            // must be in the row's own field order.
            this.SetFieldValue(row, fields[index], index, value);
        }
    }

    private void SetFieldValue(Row row, Field field, int index, object xlsxValue)
    {
        var valueBox = new FieldValueBox();
        valueBox.Target = xlsxValue;
        try
        {
            // Excluded and non-editable fields return before anything is written, so the row keeps
            // its current value for them.
            if (excludedFieldNames.Contains(field.Name))
            {
                return;
            }

            if (!field.IsEditable)
            {
                return;
            }

            var format = CodedDomainFormat;

            // Conversion back from text happens only when the export wrote something other than
            // plain codes and the field has a coded-value domain.
            if (format != CodedDomainExportFormat.CODES && field.GetDomain(null).ToDomainDescription() is CodedValueDomain3 codedDomain)
            {
                KeyValuePair<object, string> SelectedCode;

                switch (format)
                {
                    case CodedDomainExportFormat.DESCRIPTIONS:
                        SelectedCode = codedDomain.CodedValues.FirstOrDefault(valueBox.MatchesValue);
                        // FirstOrDefault on KeyValuePair gives a null Key when nothing matches, so
                        // unmatched text goes on unchanged to the type conversion below.
                        if (SelectedCode.Key != null)
                        {
                            valueBox.Target = SelectedCode.Key;
                        }

                        break;
                    case CodedDomainExportFormat.CODES_AND_DESCRIPTIONS:
                        // Concatenating with "" turns a null cell into an empty string, so IndexOf
                        // can't throw; only the text before the first Separator is kept as the
                        // code.
                        string xlValueString = valueBox.Target + "";
                        var sepIndex = xlValueString.IndexOf(Separator, StringComparison.Ordinal);
                        if (sepIndex >= 0)
                        {
                            valueBox.Target = xlValueString.Substring(0, sepIndex);
                        }

                        break;
                }
            }

            switch (field.FieldType.ObtainProxy())
            {
                case FieldType.SmallInteger:
                    // A value that won't convert becomes DBNull.Value, which clears the field
                    // instead of raising an error; the numeric, date and time cases below follow
                    // the same pattern.
                    valueBox.Target = valueBox.Target.TryToInt16(this.comHelper, out short xInt16) ? xInt16 : DBNull.Value;
                    break;
                case FieldType.Integer:
                    valueBox.Target = valueBox.Target.TryToInt32(this.comHelper, out int xInt32) ? xInt32 : DBNull.Value;
                    break;
                case FieldType.Single:
                    valueBox.Target = valueBox.Target.TryToSingle(this.comHelper, out Single xSingle) ? xSingle : DBNull.Value;
                    break;
                case FieldType.Double:
                    valueBox.Target = valueBox.Target.TryToDouble(this.comHelper, out double xDouble) ? xDouble : DBNull.Value;
                    break;
                case FieldType.String:
                    // A null value becomes DBNull; anything else is passed through TryToString.
                    valueBox.Target = valueBox.Target == null ? DBNull.Value : valueBox.Target.TryToString(this.comHelper);

                    break;
                case FieldType.Date:
                    valueBox.Target = valueBox.Target.TryToDateTime(this.comHelper, out DateTime xDateTime) ? xDateTime : DBNull.Value;
                    break;
                case FieldType.OID:
                case FieldType.Geometry:
                case FieldType.Blob:
                case FieldType.Raster:
                case FieldType.GUID:
                case FieldType.GlobalID:
                case FieldType.XML:
                    // These types are never written from the sheet, so the row's value for them is
                    // left as it is.
                    return;
                case FieldType.BigInteger:
                    valueBox.Target = valueBox.Target.TryToInt64(this.comHelper, out long xInt64) ? xInt64 : DBNull.Value;
                    break;
                case FieldType.DateOnly:
                    valueBox.Target = valueBox.Target.TryToDateOnly(this.comHelper, out DateOnly xDateOnly) ? xDateOnly : DBNull.Value;
                    break;
                case FieldType.TimeOnly:
                    valueBox.Target = valueBox.Target.TryToTimeOnly(this.comHelper, out TimeOnly xTimeOnly) ? xTimeOnly : DBNull.Value;
                    break;
                case FieldType.TimestampOffset:
                    // The field's original value supplies the time-zone offset for parsing; when
                    // that value isn't a DateTimeOffset, the local offset of the current moment is
                    // used instead.
                    var DefaultDateTimeZone = row.GetOriginalValue(index);
                    var origTimestampOffset = DefaultDateTimeZone is DateTimeOffset value1 ? value1 : DateTimeOffset.Now;
                    TimeSpan offset = origTimestampOffset.Offset;
                    valueBox.Target = valueBox.Target.TryToDateTimeOffset(this.comHelper, offset, out DateTimeOffset xTimestampOffset) ? xTimestampOffset : DBNull.Value;
                    break;
            }

            // The null-conditional makes a null target count as blank as well: null?.ToString()
            // gives null, and null != false is true.
            if (!field.IsNullable && valueBox.Target?.ToString().IsNullOrWhiteSpace() != false)
                valueBox.Target = null;

            row[index] = valueBox.Target;
        }
        catch (GeodatabaseFieldException)
        {
            // A field that rejects the value gets the marker text in its place, so the rest of the
            // row is still written.
            row[index] = "#ERROR";
        }
    }

    // Drops the link of a worksheet that can't be found any more and tells of it.
    private void RemoveTableEntry(string sheetName)
    {
        // The event fires only when an entry was actually removed, so a repeated call for a
        // missing sheet stays silent.
        if (excelTableCache.Remove(sheetName))
            StateChanged?.Invoke(this, EventArgs.Empty);
    }

    private bool TryFindExcelTable(string sheetName, out Microsoft.Office.Interop.Excel.Application xlApp, out Microsoft.Office.Interop.Excel.Workbook xlWorkbook, out Microsoft.Office.Interop.Excel.Worksheet xlWorksheet)
    {
        xlApp = null;
        xlWorkbook = null;
        xlWorksheet = null;
        if (sheetName == null
            || !this.excelTableCache.TryGetValue(sheetName, out ExcelTableEntry syncInfo)
        )
        {
            return false;
        }

        bool removeEntry = false;
        try
        {
            // Each lookup starts its own Excel instance, which is closed again below when the
            // table isn't found.
            xlApp = new Microsoft.Office.Interop.Excel.Application();
            if (xlApp != null)
            {
                xlWorkbook = xlApp.Workbooks.Add(this.pendingName);
                if (xlWorkbook != null)
                {
                    string syncName = syncInfo.SheetName;
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in xlWorkbook.Worksheets)
                    {
                        foreach (Microsoft.Office.Interop.Excel.ListObject listObject in sheet.ListObjects)
                        {
                            // The cached SheetName is compared, ignoring case, with ListObject
                            // table names and not with worksheet names; the worksheet that holds
                            // the first match is returned.
                            if (listObject.Name.Equals(syncName, StringComparison.OrdinalIgnoreCase))
                            {
                                xlWorksheet = sheet;
                                // On success the application, workbook and worksheet are handed
                                // back still open, since the finally block cleans up only when
                                // removeEntry is set.
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached when Excel or the workbook could not be obtained, or when no table has the
            // cached name.
            removeEntry = true;
            return false;
        }
        catch (System.Runtime.InteropServices.COMException)
        {
            removeEntry = true;
            return false;
        }
        finally
        {
            if (removeEntry)
            {
                this.RemoveTableEntry(sheetName);
                if (xlWorkbook != null)
                {
                    // The workbook is closed without saving and its COM reference is released
                    // before Excel quits, and the out values are cleared so the caller gets
                    // nothing stale.
                    xlWorkbook.Close(false);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkbook);
                    xlWorkbook = null;
                }
                if (xlApp != null)
                {
                    xlApp.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlApp);
                    xlApp = null;
                }
            }
        }
    }
}
