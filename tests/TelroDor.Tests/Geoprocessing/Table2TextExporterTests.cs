using System;
using System.IO;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Geoprocessing.Data;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class Table2TextExporterTests
    {
        // The script toolbox opens the exporter on a file with the table's fields, hands it each row, then closes it:
        // a header of field names, a value holding the delimiter or a quote is quoted (quotes doubled), a date at
        // midnight loses its time in any column, a text keeps it (only the line's end was trimmed), a null is left empty.
        [Fact]
        public void Rows_are_written_delimited_with_a_header()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            var fields = new[] { new GPField("DAY", "Date"), new GPField("NAME", "String", "Name") };
            try
            {
                var exporter = new Table2TextExporter(path, fields, ";", false);
                exporter.Export(new object[] { new DateTime(2020, 1, 2), "a;b" }, fields);
                exporter.Export(new object[] { null, "say \"hi\"" }, fields);
                exporter.Export(new object[] { null, "at 00:00:00" }, fields);
                exporter.DisposeForPython();

                Assert.Null(exporter.Error);
                Assert.Equal(new[] { "DAY;NAME", "2020-01-02;\"a;b\"", ";\"say \"\"hi\"\"\"", ";at 00:00:00" }, File.ReadAllLines(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // A file that can't be created is reported in Error.
        [Fact]
        public void A_file_that_cannot_be_created_is_reported()
        {
            var exporter = new Table2TextExporter(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "t.csv"),
                new[] { new GPField("NAME", "String") }, ",", false);

            Assert.Contains(nameof(DirectoryNotFoundException), exporter.Error);
        }
    }
}
