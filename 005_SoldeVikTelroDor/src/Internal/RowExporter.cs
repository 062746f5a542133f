/*
 * Streams rows from a layer or table cursor into one or more xlsx files through a single shared
 * OpenXmlHelper. WriteRows writes a header row through CreateNewExcelFile, then fills each row's
 * values with the resolver, formats each value through the field formatter map, and writes it
 * typed by field type, or as a shared string when the value is null. After every 1,000,000 data
 * rows it finishes the current sheet and starts a new file. Progress and cancellation are checked
 * at most every 100 ms, and Dispose finishes and releases the helper only once.
 */
namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using ArcGIS.Core.Data;

    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Spreadsheet;

    using global::SoldeVik.TelroDor.Core;
    using global::SoldeVik.TelroDor.Objects.Data;
    using global::SoldeVik.TelroDor.Tools.TableToExcel.OpenXML;

    using FieldType = global::SoldeVik.TelroDor.Objects.Data.FieldType;
    using Row = ArcGIS.Core.Data.Row;

    /// <summary>
    ///     Exports the rows of a layer or table to Excel files.
    /// </summary>
    internal sealed class RowExporter : IDisposable
    {
        #region Sentry

        private bool _disposed;

        /// <summary>
        /// Finish is called before the helper is disposed so the open document is closed out, and
        /// the field is nulled, so the exporter cannot write after disposal.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_disposed)
            {
                return;
            }

            if (_spreadsheetDocument != null)
            {
                _spreadsheetDocument.Finish();
                ((IDisposable)_spreadsheetDocument).Dispose();
                _spreadsheetDocument = null;
            }

            _disposed = true;
        }

        #endregion Sentry

        #region Constants

        /// <summary>
        ///     How often to update progress window (miliseconds)
        /// </summary>
        public const int ProgressUpdateMax = 100;

        #endregion Constants

        #region Fields

        /// <summary>
        ///     Culture of field dates
        /// </summary>
        private readonly CultureInfo _fieldsDateFormat = CultureInfo.GetCultureInfo("en-ca");

        /// <summary>
        ///     Cell type written for null values
        /// </summary>
        private readonly string _nullCellType = ((EnumValue<CellValues>)CellValues.SharedString).InnerText;

        /// <summary>
        /// Created in the constructor and shared by WriteRows and CreateNewExcelFile; it is null
        /// after Dispose.
        /// </summary>
        private OpenXmlHelper _spreadsheetDocument;

        #endregion Fields

        #region Construction

        /// <summary>
        ///     Creates the exporter writing to the given file
        /// </summary>
        /// <param name="fileName"></param>
        public RowExporter(string fileName)
        {
            _spreadsheetDocument = new OpenXmlHelper(fileName);
        }

        #endregion Construction

        #region Methods

        /// <summary>
        ///     Internal method for calling with a located ProgressTracker
        /// </summary>
        public void WriteRows(LayerFieldSource table, string filePath,
            IFieldDefinition[] tableFields, ICancelTracker cancelTracker,
            bool useEnglishWithNoCache, bool useCsvQuotedTextDates)
        {
            using RowCursor rowCursor = table.GetRowCursor(out long rowCount);

            // Track when to split next XLSX file
            int rowSplitLimit = 1_000_000 * 1; // <-- Excel goes up to 1048576 rows

            // Counts files, and the first has no suffix; a new file starts when the row count
            // reaches rowSplitLimit * splitSuffix, e.g. at 1,000,000 rows the second file begins,
            // and at 2,000,000 the third.
            int splitSuffix = 1;

            // 16384 is Excel's column maximum; the header uses the same cap, and the cell loop
            // runs only over rowValues.Length.
            int setLimit = Math.Min(16384, tableFields.Length);
            object[] rowValues = new object[setLimit];

            // Cell type strings are computed once per field here instead of once per cell.
            var excelTypes = tableFields.Select(ex =>
                excelType(ex.FieldType)
            );
            string[] excelTypesStr = excelTypes.Select(fs =>
                ((EnumValue<CellValues>)fs).InnerText
            ).ToArray();

            CreateNewExcelFile(filePath, tableFields, useEnglishWithNoCache, setLimit);

            // Each entry takes the value, the whole row array and the column index, and returns a
            // target index and the text to write.
            var fieldFormatterMap =
                ImportCSVTool.GetFieldFormatterMap(
                    tableFields,
                    useCsvQuotedTextDates,
                    table);

            var resolver = new PointExportBase.FieldValueResolver(tableFields, useCsvQuotedTextDates, table);

            DateTime firstAttempt = DateTime.Now;

            int masterRowCursor = 0;
            while (rowCursor.MoveNext()) // <-- For actual rows
            {
                // The check runs before the row is read, so with 1,000,000 rows already written,
                // row 1,000,001 becomes the first data row of the new file.
                if (masterRowCursor >= rowSplitLimit * splitSuffix)
                {
                    splitSuffix++;
                    // The current sheet is closed before CreateNewExcelFile starts the next one on
                    // the same helper.
                    _spreadsheetDocument.FinishSheet();

                    // The suffix is appended to the end of filePath as given, so the second file's
                    // path is filePath followed by 2.
                    string filePathCurrent = $"{filePath}{splitSuffix}";
                    CreateNewExcelFile(filePathCurrent, tableFields, useEnglishWithNoCache, setLimit);
                }

                using Row loadedRow = rowCursor.Current;

                // Shift all the new data in. 
                const bool applyNullBcp = false;
                // The same rowValues array is overwritten for every row; isDbNull holds one flag
                // per column.
                resolver.FillValues(rowValues, loadedRow, applyNullBcp, out bool[] isDbNull);
                object[] rowValueSet = rowValues;

                _spreadsheetDocument.StartRow();

                for (int iu = 0; iu < rowValues.Length; iu++)
                {
                    (int nextConductIndex, string valueResult) =
                        fieldFormatterMap[iu](rowValues[iu], rowValueSet, iu);
                    // Null cells take the shared-string type whatever the field type is.
                    string usingType = isDbNull[iu]
                        ? _nullCellType
                        : excelTypesStr[iu];
                    _spreadsheetDocument.WriteRowValue(valueResult, usingType, nextConductIndex);
                }

                _spreadsheetDocument.FinishRow(); // <-- Always!
                masterRowCursor++;
                {
                    TimeSpan et = DateTime.Now - firstAttempt;
                    // Progress, and the cancellation check, run only after more than 100 ms since
                    // the last update, so cancelling can take up to that interval plus one row.
                    if (et.TotalMilliseconds > (double)ProgressUpdateMax)
                    {
                        CheckCancelled(cancelTracker);
                        firstAttempt = DateTime.Now;
                        cancelTracker.SetMessage($"Exported {masterRowCursor} of {rowCount} rows");
                        // Integer division truncates, e.g. 250 of 1000 rows gives 25, and 333 of
                        // 1000 gives 33.
                        cancelTracker.SetPosition((100 * masterRowCursor) / rowCount);
                    }
                }
            }

            // Only the sheet is finished here; the document as a whole is finished in Dispose.
            _spreadsheetDocument.FinishSheet();
            cancelTracker.SetMessage($"Exported {masterRowCursor} of {rowCount} rows");
            cancelTracker.SetPosition(100L);
        }

        /// <summary>
        /// Numeric and OID types map to Number, date and time types to Date, and every other type
        /// to InlineString.
        /// </summary>
        private static CellValues excelType(FieldType ft)
        {
            switch (ft)
            {
                case FieldType.Integer: return CellValues.Number;
                case FieldType.SmallInteger: return CellValues.Number;
                case FieldType.Single: return CellValues.Number;
                case FieldType.Double: return CellValues.Number;
                case FieldType.Date: return CellValues.Date;
                case FieldType.DateOnly: return CellValues.Date;
                case FieldType.TimeOnly: return CellValues.Date;
                case FieldType.OID: return CellValues.Number;
                case FieldType.TimestampOffset: return CellValues.Date;
                case FieldType.BigInteger: return CellValues.Number;
                default: return CellValues.InlineString;
            }
        }

        /// <summary>
        ///     Opens the given file and adds the header row to it
        /// </summary>
        private void CreateNewExcelFile(string xlsxPath, IFieldDefinition[] tableFields, bool useFieldAlias, int limit)
        {
            // Starts a sheet at xlsxPath on the shared helper, then writes row 1 with one header
            // cell per field, up to limit.
            OpenXmlHelper sw = _spreadsheetDocument;
            sw.StartSheet(xlsxPath);

            // Header should be 1-based (row 1, column 1->1+N)
            _spreadsheetDocument.StartRow();
            // WriteRows passes useEnglishWithNoCache here, so true writes alias names and false
            // writes field names.
            bool visibleIfAlias = useFieldAlias;
            IEnumerable<string> lineItem =
                (visibleIfAlias
                    ? tableFields.Select(ft => ft.AliasName)
                    : tableFields.Select(ft => ft.Name)
                ).Take(limit);
            foreach (string item in lineItem)
            {
                _spreadsheetDocument.WriteHeaderValue(item);
            }

            _spreadsheetDocument.FinishRow(); // <-- Always!
        }

        /// <summary>
        /// A requested cancellation throws out of WriteRows mid-export; its using blocks still
        /// dispose the cursor and the current row.
        /// </summary>
        internal static void CheckCancelled(ICancelTracker cancelTracker)
        {
            cancelTracker.ThrowIfCancellationRequested();
        }

        #endregion Methods
    }
}
