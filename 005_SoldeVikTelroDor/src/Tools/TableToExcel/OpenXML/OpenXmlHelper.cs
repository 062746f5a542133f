/*
 * Streams tables into an .xlsx workbook with the Open XML SDK's forward-only writer. The
 * constructor creates the package, the workbook part, a stylesheet and an empty sheet list. Each
 * sheet is then written by nesting calls in order: StartSheet, then StartRow, header or row values
 * and FinishRow for each row, then FinishSheet. This order matters because the writer emits start
 * and end elements that must match. The shared row and column counters produce each cell's
 * "A1"-style reference, and Finish passes the workbook part to WorkbookXmlWriter for shared
 * strings.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.TableToExcel.OpenXML
{
    [Serializable]
    internal sealed class OpenXmlHelper : IDisposable
    {
        private readonly string _fileName;

        private bool _disposed;
        private WorkbookXmlWriter _openXmlWriterHelper;

        private SpreadsheetDocument _spreadsheetDocument;
        private OpenXmlWriter _writer;
        private WorkbookPart _workbookPart;
        private int _rowId;
        private int _columnId;
        private WorksheetPart _worksheetPart;
        /// <summary>
        /// Style index placed in the s attribute of every header cell.
        /// </summary>
        private const int _headerStyleID = 1;

        public OpenXmlHelper(string fileName) : this(fileName, false)
        {
        }

        private int _sheetId = 1;
        /// <summary>
        /// Deletes an existing file unless keepExistingWorkbook is set. It then builds the empty
        /// Sheets list that StartSheet appends to.
        /// </summary>
        public OpenXmlHelper(string fileName, bool keepExistingWorkbook = false)
        {
            _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
            if (!keepExistingWorkbook && File.Exists(_fileName))
            {
                File.Delete(_fileName);
            }

            _spreadsheetDocument = SpreadsheetDocument.Create(_fileName, SpreadsheetDocumentType.Workbook);
            _workbookPart = _spreadsheetDocument.AddWorkbookPart();
            _openXmlWriterHelper = new WorkbookXmlWriter();
            _openXmlWriterHelper.AddStylesheetPart(_workbookPart);
            _workbookPart.Workbook = new Workbook();
            _workbookPart.Workbook.AppendChild(new Sheets());
        }

        public void StartSheet(string sheetName)
        {
            _worksheetPart = _workbookPart.AddNewPart<WorksheetPart>();

            // Id is the relationship id that links this Sheets entry to the new worksheet part.
            // SheetId comes from a counter that starts at 1 and rises after each sheet.
            var sheet = new Sheet()
            {
                Id = _workbookPart.GetIdOfPart(_worksheetPart),
                SheetId = Convert.ToUInt32(_sheetId),
                Name = sheetName
            };

            _workbookPart.Workbook.Sheets.Append(sheet);

            // The Worksheet and SheetData elements stay open until FinishSheet closes them, so all
            // rows must be written in between.
            _writer = OpenXmlWriter.Create(_worksheetPart);
            _writer.WriteStartElement(new Worksheet());

            _writer.WriteStartElement(new SheetData());

            _sheetId++;
            // Resetting both counters makes the first StartRow produce row 1 and the first cell
            // land in column "A".
            _rowId = 0;
            _columnId = 0;
        }

        public void FinishSheet()
        {
            // Closes SheetData first and then Worksheet, the reverse of the order in which they
            // were opened.
            _writer.WriteEndElement();
            _writer.WriteEndElement();

            _writer.Close();
            _writer.Dispose();
            _writer = null;
        }

        public void StartRow()
        {
            _rowId++;
            _columnId = 0;

            // The r attribute carries the 1-based row number that was just incremented.
            List<OpenXmlAttribute> attributes = [new OpenXmlAttribute("r", null, _rowId.ToString())];
            _writer.WriteStartElement(new Row(), attributes);
        }

        public void WriteHeaderValue(string value)
        {
            // Gives the cell type text for a shared-string cell, which WriteCell receives as its
            // data type.
            var str = new EnumValue<CellValues>(CellValues.SharedString).InnerText;

            List<OpenXmlAttribute> attributes =
            [
                new OpenXmlAttribute("r", null, GetCellReference(_columnId, _rowId) ?? ""),
                new OpenXmlAttribute("s", null, $"{_headerStyleID}")
            ];
            _openXmlWriterHelper.WriteCell(_writer, value, str, _headerStyleID, attributes);
            _columnId++;
        }

        public void WriteRowValue(string value, string dataTypeString, int styleId)
        {
            List<OpenXmlAttribute> attributes =
            [
                new OpenXmlAttribute("r", null, GetCellReference(_columnId, _rowId) ?? ""),
                new OpenXmlAttribute("s", null, $"{styleId}")
            ];
            // The column advances after each cell, so the next reference moves one letter to the
            // right.
            _openXmlWriterHelper.WriteCell(_writer, value, dataTypeString, styleId, attributes);
            _columnId++;
        }

        public void FinishRow()
        {
            _writer.WriteEndElement();
        }

        public void Finish()
        {
            _openXmlWriterHelper.WriteSharedStrings(_spreadsheetDocument.WorkbookPart);
        }

        public void Save()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            _writer.Close();
        }

        void IDisposable.Dispose()
        {
            // The flag makes repeated Dispose calls do nothing. Any open writer is disposed before
            // the document.
            if (!_disposed)
            {
                _writer?.Dispose();
                _writer = null;

                _spreadsheetDocument.Dispose();
                _spreadsheetDocument = null;

                _disposed = true;
            }
        }


        /// <summary>
        /// Turns a zero-based column into letters using base 26 with no zero digit. For column 27,
        /// 27 % 26 = 1 gives "B" and 27 / 26 - 1 = 0 continues the loop. Then 0 gives "A" and the
        /// index becomes -1, which stops the loop, so row 3 yields "AB3".
        /// </summary>
        private static string GetCellReference(int columnIndex, int rowIndex)
        {
            StringBuilder cellReference = new();
            do
            {
                int remainder = columnIndex % 26;
                columnIndex = columnIndex / 26 - 1;

                char c = (char)('A' + remainder);
                cellReference.Insert(0, c);
            } while (columnIndex >= 0);

            return $"{cellReference}{rowIndex}";
        }
    }
}
