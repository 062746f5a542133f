/*
 * Writes the rows of the export source to a delimited text file. RunExport validates the file path
 * and delimiter, reads the field list and opens a row cursor. It writes a header of field names,
 * then one line per row, with JoinValues passing each value through QuoteField. One values array
 * is reused throughout: it first holds the field names and is then refilled for each row by the
 * base class resolver. Line breaks are stripped from each data line after joining, and progress is
 * reported to the tracker on a scale from 5 to 100.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Editing.Attributes;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor.Internal
{
    internal class CsvExporter : PointExportBase
    {
        /// <summary>
        /// Character used to quote field values.
        /// </summary>
        private const char QuoteChar = '"';

        /// <summary>
        /// Null unless set; RunExport then falls back to UTF-8.
        /// </summary>
        private Encoding encoding;

        private readonly Regex cleanupPattern = new Regex(@"[\r\n]+", RegexOptions.Compiled);

        /// <summary>
        /// Gets the name of the export format.
        /// </summary>
        /// <value>The name of the export format.</value>
        public override string ExportName => "Csv";

        public Encoding Encoding
        {
            get
            {
                return this.encoding;
            }

            set
            {
                this.encoding = value;
            }
        }

        /// <summary>
        /// Stores the path in the base class OutputPath, so both property names share one value.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.OutputPath;
            }

            set
            {
                this.OutputPath = value;
            }
        }

        public string Delimiter { get; set; }

        /// <summary>
        /// Runs the base checks first, then rejects a null or empty file path or delimiter with
        /// InvalidOperationException. RunExport calls this before any cursor or file is opened.
        /// </summary>
        protected override void ValidateSettings()
        {
            base.ValidateSettings();
            if (string.IsNullOrEmpty(this.FilePath))
            {
                throw new InvalidOperationException("File path is not specified.");
            }
            if (string.IsNullOrEmpty(this.Delimiter))
            {
                throw new InvalidOperationException("Delimiter is not specified.");
            }
        }

        internal override void RunExport(ICancelTracker tracker)
        {
            IFieldDefinition[] fields = null;
            long rowCount = 0;
            bool[] flags = null;
            tracker.SetMessage(Resources.PreparingExport);
            this.ValidateSettings();
            tracker.SetMessage(Resources.ReadingFields);
            // Fields are read once, and their order fixes the column order of the header and of
            // every row.
            fields = this.Source.GetFields(false).ToArray();
            tracker.ThrowIfCancellationRequested();
            using (RowCursor rowCursor = this.Source.GetRowCursor(out rowCount))
            {
                tracker.ThrowIfCancellationRequested();
                // Progress runs from 0 to 100: position 5 is set after the header and 100 at the
                // end.
                tracker.InitCancelTracker(0L, 100L, 1L);
                Encoding encoding = this.Encoding;
                if (encoding == null)
                {
                    encoding = Encoding.UTF8;
                }
                tracker.SetMessage(string.Format(Resources.ExportingRows, 0, rowCount));
                using StreamWriter streamWriter = new StreamWriter(this.FilePath, append: false, encoding);
                // This array is sized to the fields. It first carries the header names and is then
                // reused as the row buffer by FillValues.
                string[] values = this.GetFieldNames(fields).ToArray();
                string header = this.JoinValues(values, false);
                streamWriter.WriteLine(header);
                tracker.SetPosition(5L);
                PointExportBase.FieldValueResolver resolver = new PointExportBase.FieldValueResolver(fields, this.ExportDomainDescriptions, this.Source);
                int exported = 0;
                DateTime lastUpdate = DateTime.Now;
                while (rowCursor.MoveNext())
                {
                    using Row row = rowCursor.Current;
                    tracker.ThrowIfCancellationRequested();
                    // Refills values in place for the current row.
                    resolver.FillValues(values, row, true, out flags);
                    string line = this.JoinValues(values, false);
                    // Removes every run of CR or LF characters, including those inside quoted
                    // values, so each row takes exactly one line of the file.
                    line = this.cleanupPattern.Replace(line, string.Empty);
                    streamWriter.WriteLine(line);
                    exported++;
                    TimeSpan elapsed = DateTime.Now - lastUpdate;
                    // Throttles progress updates to at most one every 100 ms.
                    if (elapsed.TotalMilliseconds > 100.0)
                    {
                        lastUpdate = DateTime.Now;
                        tracker.SetMessage(string.Format(Resources.ExportingRows, exported, rowCount));
                        // Maps exported rows onto 5 to 100 with integer division. For example, 50
                        // of 200 rows gives 5 + 4750 / 200 = 5 + 23 = 28.
                        tracker.SetPosition(5L + exported * 95 / rowCount);
                    }
                }
                tracker.SetPosition(100L);
            }
        }

        /// <summary>
        /// Returns null or empty unchanged. Otherwise it doubles every embedded quote and wraps the
        /// value in quotes when it held a quote, contains the delimiter or a newline, or starts or
        /// ends with a space. For example, with delimiter ',' the value a"b becomes "a""b" and x,y
        /// becomes "x,y".
        /// </summary>
        internal string QuoteField(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            string text = value;
            int quoteIndex = text.IndexOf(QuoteChar);
            text = text.Replace("\"", "\"\"");
            if (quoteIndex >= 0
                || text.Contains(this.Delimiter)
                || text.Contains(Environment.NewLine)
                || text[0] == ' '
                || text[text.Length - 1] == ' ')
            {
                text = "\"" + text + "\"";
            }
            return text;
        }

        /// <summary>
        /// Quotes each value and joins the values with Delimiter, and a null value becomes an empty
        /// field. With prependDelimiter true a delimiter also precedes the first value, so three
        /// values give three delimiters instead of two.
        /// </summary>
        public string JoinValues(object[] values, bool prependDelimiter = false)
        {
            StringBuilder builder = new StringBuilder();
            for (int j = 0; j < values.Length; j++)
            {
                if (prependDelimiter ? j >= 0 : j > 0)
                {
                    builder.Append(this.Delimiter);
                }
                builder.Append(this.QuoteField(Convert.ToString(values[j])));
            }
            return builder.ToString();
        }
    }
}
