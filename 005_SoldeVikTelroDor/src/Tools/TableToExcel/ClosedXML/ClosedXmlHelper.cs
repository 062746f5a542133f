/*
 * Wraps a ClosedXML workbook that holds one named worksheet. The constructor loads the existing
 * file only when it exists and keepExistingWorkbook is true; otherwise it starts an empty
 * workbook, then adds the worksheet. SetCellValue writes 1-based cells, optionally in bold, and
 * Save writes the workbook to the stored file name. Both throw once the helper is disposed.
 */
namespace SoldeVik.TelroDor.Tools.TableToExcel.ClosedXML
{
    #region Usings

    using System;
    using System.IO;
    using global::ClosedXML.Excel;

    #endregion

    [Serializable]
    internal sealed class ClosedXmlHelper : IDisposable
    {
        private XLWorkbook _xlWorkbook;
        private IXLWorksheet _sheet;
        private readonly string _fileName;
        private bool _disposed;

        public ClosedXmlHelper(string fileName, string worksheetName)
            : this(fileName, worksheetName, false)
        {
        }

        public ClosedXmlHelper(string fileName, string worksheetName, bool keepExistingWorkbook = false)
        {
            if (worksheetName == null)
            {
                throw new ArgumentNullException("worksheetName");
            }

            _fileName = fileName ?? throw new ArgumentNullException("fileName");

            // The non-short-circuit & evaluates both operands, but the file is loaded only when
            // both are true.
            _xlWorkbook = File.Exists(fileName) & keepExistingWorkbook
                ? new XLWorkbook(fileName)
                : new XLWorkbook();

            _sheet = _xlWorkbook.AddWorksheet(worksheetName);
        }

        public void SetCellValue(int row, int column, object value, bool bold = false)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            // xl with ClosedXml is 1-based, not 0-based as it is elsewhere.
            IXLCell cell = _sheet.Cell(row, column);
            cell.SetValue(XLCellValue.FromObject(value));
            if (bold)
            {
                cell.Style.Font.SetBold();
            }
        }

        public void Save()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            _xlWorkbook.SaveAs(_fileName);
        }

        /// <summary>
        /// Disposal releases the workbook without saving, so Save must be called first to keep any
        /// changes.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _xlWorkbook.Dispose();
            _xlWorkbook = null;
            _sheet = null;
            _disposed = true;
        }
    }
}
