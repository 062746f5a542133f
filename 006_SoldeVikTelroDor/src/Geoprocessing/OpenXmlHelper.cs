// Written from SAXExporterForPython's calls (the script toolbox's table-to-Excel export): one workbook streamed to a file,
// sheet by sheet and row by row, through OpenXmlWriterHelper's cell writer, shared strings and styles.
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace SoldeVik.TelroDor.Geoprocessing
{
    internal sealed class OpenXmlHelper : OpenXmlWriterHelper, IDisposable
    {
        // SaveCustomStylesheet's cell formats are 0 to 4; the date format comes after them.
        public const int DateStyleIndex = 5;

        private readonly SpreadsheetDocument _document;
        private readonly List<(string Name, string PartId)> _sheets = new List<(string, string)>();
        private OpenXmlWriter _writer;

        public OpenXmlHelper(string fileName)
        {
            _document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook);
            _document.AddWorkbookPart();
        }

        public void StartSheet(string name)
        {
            var part = _document.WorkbookPart.AddNewPart<WorksheetPart>();
            _sheets.Add((name, _document.WorkbookPart.GetIdOfPart(part)));
            _writer = OpenXmlWriter.Create(part);
            _writer.WriteStartElement(new Worksheet());
            _writer.WriteStartElement(new SheetData());
        }

        public void StartNewRow() => _writer.WriteStartElement(new Row());

        public void WriteCell(string text) => WriteCell(text, CellValues.SharedString.ToString(), 0);

        // The exporter names the cell type by its enum name; the cell writer reads the type's XML name.
        public void WriteCell(string value, string cellType, int styleIndex) =>
            WriteCellValueSax(_writer, value, new EnumValue<CellValues>(Enum.Parse<CellValues>(cellType)).InnerText, styleIndex);

        public void EndRow() => _writer.WriteEndElement();

        public void CloseSheet()
        {
            _writer.WriteEndElement();
            _writer.WriteEndElement();
            _writer.Close();
            _writer = null;
        }

        public void SaveDocument()
        {
            var workbookPart = _document.WorkbookPart;
            SaveCustomStylesheet(workbookPart);
            CreateShareStringPart(workbookPart);
            var sheets = new Sheets();
            uint id = 1;
            foreach (var (name, partId) in _sheets)
                sheets.Append(new Sheet { Name = name, SheetId = id++, Id = partId });
            workbookPart.Workbook = new Workbook(sheets);
            workbookPart.Workbook.Save();
        }

        public override void SaveCustomStylesheet(WorkbookPart workbookPart)
        {
            base.SaveCustomStylesheet(workbookPart);
            var stylesheet = workbookPart.WorkbookStylesPart.Stylesheet;
            stylesheet.CellFormats.Append(new CellFormat { NumberFormatId = 22U, ApplyNumberFormat = true });
            stylesheet.CellFormats.Count = (uint)stylesheet.CellFormats.ChildElements.Count;
            stylesheet.Save();
        }

        public void Dispose()
        {
            _writer?.Close();
            _document.Dispose();
        }
    }
}
