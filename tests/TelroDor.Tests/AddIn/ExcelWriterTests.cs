using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using SoldeVik.TelroDor.Tools.TableToExcel.ClosedXML;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The workbook writers of Export coordinates (CoordinateExporter2: one sheet per exported layer, the header in bold) and Table to Excel (OpenXmlHelper);
    // the cell validation Edit in Excel gives a field's column (DataValidationWriter).
    public class ExcelWriterTests
    {
        [Fact]
        public void EachLayerIsWrittenToItsOwnSheetOfTheWorkbook()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                foreach (string sheet in new[] { "roads", "rivers" })
                {
                    using (var xls = new ClosedXmlHelper(path, sheet, true))
                    {
                        xls.SetCellValue(1, 1, "X", true);
                        xls.SetCellValue(2, 1, sheet == "roads" ? 12.5 : 7d, false);
                        xls.Save();
                    }
                }

                using var workbook = new XLWorkbook(path);
                Assert.Equal(new[] { "roads", "rivers" }, new[] { workbook.Worksheet(1).Name, workbook.Worksheet(2).Name });
                Assert.True(workbook.Worksheet("roads").Cell(1, 1).Style.Font.Bold);
                Assert.Equal(12.5, workbook.Worksheet("roads").Cell(2, 1).GetDouble());
                Assert.Equal(7d, workbook.Worksheet("rivers").Cell(2, 1).GetDouble());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TableToExcelNamesEachCellByItsColumnLettersPastZ()
        {
            // OpenXmlHelper's cell references (0-based column): its rows stop on a hidden attribute name, so the reference is read alone.
            var reference = typeof(SoldeVik.TelroDor.Tools.TableToExcel.OpenXML.OpenXmlHelper).GetMethod("GetCellReference", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            Assert.Equal(new[] { "A1", "Z1", "AA2", "AZ2", "ZA3", "ZZ3", "AAA4" },
                new[] { (0, 1), (25, 1), (26, 2), (51, 2), (676, 3), (701, 3), (702, 4) }.Select(c => (string)reference.Invoke(null, new object[] { c.Item1, c.Item2 })));
        }

        [Fact]
        public void TableToExcelWritesDateOnlyTimeOnlyAndOffsetValuesAsTheNumbersOfTheirDateCells()
        {
            // RowExporter writes these fields' cells as numbers (excelType: Date) with the text ImportCSVTool formats.
            var format = SoldeVik.TelroDor.Internal.ImportCSVTool.GetFieldFormatterMap(new SoldeVik.TelroDor.Internal.IFieldDefinition[1], false, null)[0];
            Assert.Equal(new[] { (2, "44196"), (2, "44196.5"), (2, "0.75") },
                new object[] { new DateOnly(2020, 12, 31), new DateTimeOffset(2020, 12, 31, 12, 0, 0, TimeSpan.FromHours(2)), new TimeOnly(18, 0) }.Select(value => format(value, null, 0)));
        }
    
        [Fact]
        public void EditInExcelLimitsADoubleColumnWithARangeDomainToNumbersWithinTheDomain()
        {
            var range = new Microsoft.Office.Interop.Excel.Range(new Microsoft.Office.Interop.Excel.Worksheet());
            var apply = typeof(SoldeVik.TelroDor.Internal.ExcelExportHelper.DataValidationWriter).GetMethod("ApplyDoubleValidation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

            apply.Invoke(null, new object[] { range, new SoldeVik.TelroDor.Internal.FeatureLayer2 { MinValue = 0.5, MaxValue = 10d } });

            Assert.Equal(Microsoft.Office.Interop.Excel.XlDVType.xlValidateDecimal, range.Validation.Type);
            Assert.Equal(new object[] { 0.5, 10d }, new[] { range.Validation.Formula1, range.Validation.Formula2 });
        }
    }
}
