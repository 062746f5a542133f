using System;
using System.IO;
using ClosedXML.Excel;
using SoldeVik.TelroDor.Tools.TableToExcel.ClosedXML;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The workbook writer of Export coordinates (CoordinateExporter2): one sheet per exported layer, the header in bold.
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
    }
}
