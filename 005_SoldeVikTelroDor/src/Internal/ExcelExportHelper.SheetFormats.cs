/*
 * Reads cell values as numbers with a fallback between two cultures, builds worksheet names that
 * fit a 31-character limit and avoid existing names, and captures formula and number-format text
 * from a template workbook. CaptureWorkbookInfo drives ExportSheetFormats, which writes a template
 * to a temp file, opens it through the ComInvoker, reads four cells of its active sheet, releases
 * each COM object and deletes the file. The captured text lands in static fields on
 * DataValidationWriter, where other code reads it. Both TryParse methods share IsBlank and take
 * their two cultures from the invoker.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;

using Range = Microsoft.Office.Interop.Excel.Range;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class ExcelExportHelper {
        /// <summary>
        /// Returns false with result 0 for blank input. Values whose type code counts as numeric
        /// are converted directly with the secondary culture. Any other value is turned to text and
        /// parsed with the primary culture first, then with the secondary culture, so a cell text
        /// such as "1,5" can succeed under whichever culture uses a comma decimal separator.
        /// </summary>
        private static bool TryParseSingle(object value, ComInvoker invoker, out float result) {
            float parsed = 0f;
            result = 0f;
            if (IsBlank(value)) {
                return false;
            }
            if (StaticInstanceHolder487.IsNumeric(Slot431.GetTypeCode(value))) {
                result = SingleConverter.ToSingle(value, SecondaryCultureReader.Read(invoker));
                return true;
            }
            // Each attempt formats and parses with the same culture; the second runs only if the
            // first fails, and failure of both leaves result at 0.
            if (!SingleParser.TryParse(InstanceHolder0798.ToString(value, PrimaryCultureReader.Read(invoker)), NumberStyles.Float, PrimaryCultureReader.Read(invoker), out parsed)
                && !SingleParser.TryParse(InstanceHolder0798.ToString(value, SecondaryCultureReader.Read(invoker)), NumberStyles.Float, SecondaryCultureReader.Read(invoker), out parsed)) {
                return false;
            }
            result = parsed;
            return true;
        }

        /// <summary>
        /// Same flow as TryParseSingle, but text parsing uses NumberStyles.Any, which also accepts
        /// thousands separators, currency symbols and parentheses that NumberStyles.Float rejects.
        /// </summary>
        private static bool TryParseDouble(object value, ComInvoker invoker, out double result) {
            double parsed = 0d;
            result = 0d;
            if (IsBlank(value)) {
                return false;
            }
            if (StaticInstanceHolder487.IsNumeric(Slot431.GetTypeCode(value))) {
                result = SingletonHolder3869.ToDouble(value, SecondaryCultureReader.Read(invoker));
                return true;
            }
            if (!DoubleParser.TryParse(InstanceHolder0798.ToString(value, PrimaryCultureReader.Read(invoker)), NumberStyles.Any, PrimaryCultureReader.Read(invoker), out parsed)
                && !DoubleParser.TryParse(InstanceHolder0798.ToString(value, SecondaryCultureReader.Read(invoker)), NumberStyles.Any, SecondaryCultureReader.Read(invoker), out parsed)) {
                return false;
            }
            result = parsed;
            return true;
        }

        /// <summary>
        /// Treats both a real null and whatever NullValueChecker reports as null as an empty cell.
        /// </summary>
        private static bool IsBlank(object value) {
            return value == null || NullValueChecker.IsNull(value);
        }

        /// <summary>
        /// Returns null when Slot260.cpca accepts the name. Otherwise the result has at most 31
        /// characters, with every character from the decoded set replaced by '_'.
        /// </summary>
        private static string MakeUniqueSheetName(string name, string[] existingNames, ComInvoker invoker) {
            SheetNameState state = new SheetNameState();
            if (Slot260.cpca(name)) {
                return null;
            }
            // Truncating here keeps later suffix arithmetic valid, since the base name never
            // exceeds 31 characters.
            if (StaticInstanceHolder256.GetLength(name) > 31) {
                name = SingletonHolder4255.Substring(name, 0, 31);
            }
            char[] invalidChars = CharArrayReader.ToCharArray(StringResourceDecoder.Decrypt("", 61938));
            char[] chars = SingletonHolder21110.ToCharArray(name);
            for (int index = 0; index < chars.Length; index++) {
                if (invalidChars.Contains(chars[index])) {
                    chars[index] = '_';
                }
            }
            state.expectedText = name = StringFactory.Create(chars);
            // The predicate is bound to the state object, so each change of state.expectedText
            // changes what the next Any call tests for.
            state.matchPredicate = new Func<string, bool>(state.MatchesText);
            int counter = 1;
            // The counter starts at 1 and rises by one per clash; the suffix is appended with no
            // separator, e.g. a clash on "Data" yields the candidate "Data1".
            while (existingNames.Any(state.matchPredicate)) {
                string suffix = SingletonHolder3345.ToString(ref counter, PrimaryCultureReader.Read(invoker));
                // Each candidate is cut from the sanitized base, not from the previous candidate.
                // For a 31-character base, suffix "1" keeps 30 characters and suffix "10" keeps
                // 29, so the result stays at 31.
                if (StaticInstanceHolder256.GetLength(name) + StaticInstanceHolder256.GetLength(suffix) > 31) {
                    int length = 31 - StaticInstanceHolder256.GetLength(suffix);
                    state.expectedText = SingletonHolder4255.Substring(name, 0, length);
                } else {
                    state.expectedText = name;
                }
                state.expectedText = SingletonHolder1515.Concat(state.expectedText, suffix);
                counter++;
            }
            return state.expectedText;
        }

        /// <summary>
        /// When SingletonHolder2215.cnwv returns false for all three stored values, only logs and
        /// returns without opening Excel. Otherwise all four DataValidationWriter fields are
        /// overwritten, including with null for any value the export did not reach.
        /// </summary>
        private static void CaptureWorkbookInfo(Microsoft.Office.Interop.Excel.Application application, ComInvoker invoker) {
            if (!SingletonHolder2215.cnwv(DataValidationWriter.CustomFormulaText)
                && !SingletonHolder2215.cnwv(DataValidationWriter.DateFormulaText)
                && !SingletonHolder2215.cnwv(DataValidationWriter.DateFormat)) {
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 59981), Array.Empty<object>());
                return;
            }
            ExportSheetFormats(application, invoker, out string customFormula, out string dateFormula, out string dateFormat, out string timeFormat);
            DataValidationWriter.CustomFormulaText = customFormula;
            DataValidationWriter.DateFormulaText = dateFormula;
            DataValidationWriter.DateFormat = dateFormat;
            DataValidationWriter.TimeFormat = timeFormat;
        }

        /// <summary>
        /// The outs start as null. An exception partway through keeps the values read so far and
        /// leaves the rest null, since the catch logs and does not rethrow.
        /// </summary>
        private static void ExportSheetFormats(Microsoft.Office.Interop.Excel.Application application, ComInvoker invoker, out string customFormula, out string dateFormula, out string dateFormat, out string timeFormat) {
            customFormula = null;
            dateFormula = null;
            dateFormat = null;
            timeFormat = null;
            SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 62522), Array.Empty<object>());
            string tempPath = null;
            try {
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 62485), Array.Empty<object>());
                // The template bytes go to a fresh temp file because the workbook is opened from a
                // path.
                tempPath = Slot223.GetTempFileName();
                using (FileStream stream = SingletonHolder1019.Create(tempPath)) {
                    byte[] template = TemplateWorkbookResource.GetBytes();
                    StreamWriteHelper.Write(stream, template, 0, template.Length);
                    SingletonHolder125.Close(stream);
                }
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 59885), Array.Empty<object>());

                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 59107), Array.Empty<object>());
                // Fifteen Type.Missing slots match the optional parameters of Workbooks.Open, with
                // only the first, the file path, filled in.
                object[] openArguments = Enumerable.Repeat<object>(Type.Missing, 15).ToArray();
                openArguments[0] = tempPath;
                Workbooks workbooks = WorkbookPathResolver.GetWorkbooks(application);
                Workbook workbook = (Workbook)invoker.InvokeNamedMethod<Workbooks>(workbooks, StringResourceDecoder.Decrypt("", 59819), openArguments);
                // The Workbooks collection is released as soon as the workbook is obtained; each
                // Range below is also released right after its single read.
                SelfHolder3293.Release(workbooks);

                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 60229), Array.Empty<object>());
                Worksheet worksheet = (Worksheet)ActiveSheetReader.GetActiveSheet(workbook);

                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 57550), Array.Empty<object>());
                Range range = RangeReader.GetRange(worksheet, StringResourceDecoder.Decrypt("", 58752), Type.Missing);
                // FormulaR1C1Local returns the formula in R1C1 notation using the names and
                // separators of the running Excel's language, not invariant English.
                object value = invoker.GetExpressionProperty<Range, object>(range, r => r.FormulaR1C1Local);
                SelfHolder3293.Release(range);
                customFormula = InstanceHolder0479.ToText(value);
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 58799), new object[] { customFormula });

                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 58248), Array.Empty<object>());
                range = RangeReader.GetRange(worksheet, StringResourceDecoder.Decrypt("", 61229), Type.Missing);
                value = invoker.GetExpressionProperty<Range, object>(range, r => r.FormulaR1C1Local);
                SelfHolder3293.Release(range);
                dateFormula = InstanceHolder0479.ToText(value);
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 62599), new object[] { dateFormula });

                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 60596), Array.Empty<object>());
                range = RangeReader.GetRange(worksheet, StringResourceDecoder.Decrypt("", 59003), Type.Missing);
                // The last two cells are read for their NumberFormat rather than a formula.
                value = invoker.GetExpressionProperty<Range, object>(range, r => r.NumberFormat);
                SelfHolder3293.Release(range);
                dateFormat = InstanceHolder0479.ToText(value);
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 58620), new object[] { dateFormat });

                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 61627), Array.Empty<object>());
                range = RangeReader.GetRange(worksheet, StringResourceDecoder.Decrypt("", 60652), Type.Missing);
                value = invoker.GetExpressionProperty<Range, object>(range, r => r.NumberFormat);
                SelfHolder3293.Release(range);
                timeFormat = InstanceHolder0479.ToText(value);
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 62942), new object[] { timeFormat });

                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 59325), Array.Empty<object>());
                // The method named by the decoded string is invoked with a single false argument
                // before the workbook reference is released.
                invoker.InvokeNamedMethod<Workbook>(workbook, StringResourceDecoder.Decrypt("", 62716), new object[] { false });
                SelfHolder3293.Release(workbook);
                SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 61253), Array.Empty<object>());
            } catch (Exception ex) {
                // Failures are logged and swallowed, so callers always receive the out values,
                // possibly null.
                SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 60757));
            } finally {
                // Runs on success and failure alike; a delete error is logged on its own so it
                // cannot replace an earlier exception's log entry.
                if (Slot243.FileExists(tempPath)) {
                    SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 61521), Array.Empty<object>());
                    try {
                        StaticInstanceHolder323.DeleteFile(tempPath);
                        SingletonHolder1355.Debug(StringResourceDecoder.Decrypt("", 61433), Array.Empty<object>());
                    } catch (Exception ex) {
                        SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 62909));
                    }
                }
            }
        }
    }
}
