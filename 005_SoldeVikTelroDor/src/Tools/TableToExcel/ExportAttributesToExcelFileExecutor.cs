/*
 * Exports the rows of a geodatabase row cursor to an Excel workbook. Execute first checks the
 * current license, by version binding and then either a dated validity window or the subscription
 * state. It then deletes any existing output file, gets a cursor and record count, sets the sheet
 * name and passes the cursor to WriteData. WriteData writes a bold header row and then one row per
 * record through a ClosedXML helper created inside a separate AppDomain. WriteDataToSheet instead
 * drives a running Excel instance through COM interop, writing each row as one range with
 * per-column number formats. Static helpers read the registry to find installed Excel versions and
 * choose row and column limits from them.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ClosedXML.Excel;
using ObriNo.Licensing.Core;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Policy;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Exceptions;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Executors;
using Excel = Microsoft.Office.Interop.Excel;

namespace SoldeVik.TelroDor.Tools.TableToExcel
{
    /// <summary>
    /// Uses FileName, FieldArray, Context, UseAliases, GridType, GetRows and GetValueManager, which
    /// are not declared in this class.
    /// </summary>
    public class ExportAttributesToExcelFileExecutor : ExportAttributesToFileExecutor
    {
        /// <summary>
        /// Excel does not accept worksheet names longer than this many characters.
        /// </summary>
        public const int MaxWorksheetNameLength = 31;
        /// <summary>
        /// Column limit of an .xlsx worksheet; with XlsxMaxRowCount it caps what WriteData writes.
        /// </summary>
        public const int XlsxMaxColumnCount = 16384;
        public const int XlsxMaxRowCount = 1048576;
        /// <summary>
        /// The .xls (Excel 2003) limits, used when no newer Excel version is found.
        /// </summary>
        public const int MaxFieldCount = 256;
        public const int MaxRowCount = 65536;

        /// <summary>
        /// Serves both as the COM ProgID checked for registration and as the prefix of the registry
        /// keys searched for installed versions.
        /// </summary>
        private const string ExcelProgId = "Excel.Application";
        private const int Excel2003ProductVersion = 11;
        // 2003 = product version 11   2010 = 14   2013 = 15
        protected string _currentSheetName;

        public override string DefaultFileExtension => "xlsx";

        /// <summary>
        /// Runs the base validation first, then rejects field lists wider than the target sheet can
        /// hold.
        /// </summary>
        protected override void ValidateParameters()
        {
            base.ValidateParameters();
            // Without a file name the limit depends on the installed Excel. For example, 300
            // fields with only Excel 2003 registered give a limit of 256, so this throws. With a
            // file name, ClosedXML writes .xlsx directly and the limit is 16384.
            var maxColumnCount = string.IsNullOrEmpty(FileName) ? GetMaxColumnCount() : XlsxMaxColumnCount;
            if (FieldArray.Length > maxColumnCount)
                throw new ArgumentOutOfRangeException(nameof(FieldArray),
                    $"Number of fields exceeds maximum of {maxColumnCount}");
        }

        /// <inherit-doc/>
        /// <exception cref="UserCancelException">When cancellation is requested.</exception>
        internal override void Execute(ICancelTracker cancelTracker)
        {
            // Starts as null so the finally block disposes a cursor only if GetRows assigned one.
            RowCursor rowCursor = null;
            int records;
            var licenseInfo = LicenseManager.Current.LicenseInfo;
            // A version-bound license must name a major version, and it must equal the product's
            // own; a missing value fails as well.
            if (licenseInfo.IsVersionBound)
            {
                var licensedVersion = licenseInfo.MajorVersion;
                if (!licensedVersion.HasValue || licensedVersion.Value != ProductInfo.MajorVersion)
                    throw new EngineInitializationException();
            }

            // Each usage type is checked in its own way; None and unlisted values stop the export
            // before anything is written.
            switch (licenseInfo.UsageType)
            {
                case LicenseUsageType.Perpetual:
                case LicenseUsageType.Trial:
                    var licBegin = licenseInfo.Activation.LicBegin;
                    // With no activation begin date, year 1 is used, so the begin date never
                    // narrows the window.
                    var beginDate = licBegin.HasValue ? licBegin.Value : new DateTime(1, 1, 1);
                    // The window starts unbounded. Each rule below can only narrow it: the start
                    // moves to the latest of the begin, cutoff and upgrade dates, and the end
                    // moves to the earliest of the maintenance end dates.
                    DateTime startDate = DateTime.MinValue,
                        endDate = DateTime.MaxValue;
                    if (startDate < beginDate) startDate = beginDate;
                    if (licenseInfo.Lic2018CutoffDate.HasValue &&
                        startDate < licenseInfo.Lic2018CutoffDate.Value)
                        startDate = licenseInfo.Lic2018CutoffDate.Value;
                    if (licenseInfo.UpgradeDate.HasValue)
                    {
                        if (startDate < licenseInfo.UpgradeDate.Value)
                            startDate = licenseInfo.UpgradeDate.Value;
                        if (licenseInfo.UpgradeMaintenanceMonths.HasValue &&
                            licenseInfo.UpgradeMaintenanceMonths.Value > 0)
                        {
                            // Upgrade maintenance is counted from the upgrade date; for example,
                            // 12 months after it becomes the latest allowed day.
                            var upgradeEnd = licenseInfo.UpgradeDate.Value.AddMonths(
                                licenseInfo.UpgradeMaintenanceMonths.Value);
                            if (endDate > upgradeEnd)
                                endDate = upgradeEnd;
                        }
                    }

                    // Extended maintenance limits the end only when the flag is set and an end
                    // date is present.
                    if (licenseInfo.ExtendedMaintenanceEnd.HasValue && licenseInfo.HasExtendedMaintenance)
                    {
                        if (endDate > licenseInfo.ExtendedMaintenanceEnd.Value)
                            endDate = licenseInfo.ExtendedMaintenanceEnd.Value;
                    }

                    if (licenseInfo.MaintenanceMonths.HasValue && licenseInfo.MaintenanceMonths.Value > 0)
                    {
                        // Ordinary maintenance is counted from beginDate, not from the upgrade
                        // date, so both limits can apply and the earlier one wins.
                        var maintenanceEnd = beginDate.AddMonths(licenseInfo.MaintenanceMonths.Value);
                        if (endDate > maintenanceEnd)
                            endDate = maintenanceEnd;
                    }

                    var today = DateTime.Now.Date;
                    // The start may lie up to one day after today, which tolerates clock or
                    // time-zone differences, but today must not be later than endDate.
                    if (!(startDate <= today + TimeSpan.FromDays(1)) || !(today <= endDate))
                        throw new LicenseExpiredException();
                    if (licenseInfo.UsageType == default(LicenseUsageType))
                        throw new UnknownLicenseException();
                    break;
                case LicenseUsageType.Subscription:
                    var remaining = licenseInfo.SubscriptionRemaining;
                    // Only a known, used-up subscription looks at the grace period; an unknown
                    // remaining time passes. Once the subscription has run out, the grace period
                    // must be known and positive.
                    if (remaining.HasValue && remaining.Value.TotalMilliseconds <= 0)
                    {
                        var graceRemaining = licenseInfo.GracePeriodRemaining;
                        if (!graceRemaining.HasValue || graceRemaining.Value.TotalMilliseconds <= 0)
                            throw new LicenseTerminatedException();
                    }

                    break;
                case LicenseUsageType.None:
                    throw new NotSupportedException();
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Sets the progress label before each phase, so a cancel reports where it happened.
            cancelTracker.CancelAction("Initializing");
            PostInitialize();
            // The old output is removed so the helper, which is asked to keep an existing
            // workbook, starts from an empty one.
            if (!string.IsNullOrEmpty(FileName) && File.Exists(FileName))
            {
                File.Delete(FileName);
            }

            cancelTracker.CancelAction("Querying");
            cancelTracker.ThrowIfCancelling();
            // The record count from GetRows is the divisor for progress in WriteData.
            GetRows(out rowCursor, out records);
            _currentSheetName = Resources.TableToExcelWorksheetName;
            try
            {
                cancelTracker.ThrowIfCancelling();
                cancelTracker.SetProgressRange(0, 100, 1);
                // Without a file name nothing is written, but progress is still reported as
                // complete.
                if (!string.IsNullOrEmpty(FileName))
                    WriteData(cancelTracker, rowCursor, records);

                cancelTracker.Progress = 100;
            }
            finally
            {
                // The cursor is disposed whether writing finished, failed or was cancelled.
                rowCursor?.Dispose();
            }
        }

        internal virtual void WriteData(ICancelTracker cancelTracker, RowCursor table, int records)
        {
            var fields = Context.GetExportFields(FieldArray, false);
            // One row is kept for the header. For example, 2,000,000 records give 1,048,575 data
            // rows.
            var maxRows = Math.Min(XlsxMaxRowCount - 1, records);
            var fieldCount = Math.Min(XlsxMaxColumnCount, fields.Count);
            cancelTracker.CancelAction($"Writing 0 of {maxRows}" + "...");
            // The helper runs in a new AppDomain with the standard sandbox permissions for the
            // MyComputer zone, based in the current domain's directory so it can load this
            // assembly and ClosedXML.
            var assemblyName = Assembly.GetExecutingAssembly().FullName;
            var evidence = new Evidence();
            evidence.AddHostEvidence(new Zone(SecurityZone.MyComputer));
            PermissionSet permissionSet = SecurityManager.GetStandardSandbox(evidence);
            AppDomainSetup ads = new AppDomainSetup();
            ads.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain appDomain = AppDomain.CreateDomain("ClosedXML Domain", evidence, ads, permissionSet, null);
            // While registered, this handler answers any assembly the current domain fails to
            // resolve with this executing assembly.
            ResolveEventHandler handler = (o, a) => Assembly.Load(assemblyName);
            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += handler;
                // Creates OpenXmlHelper in the other domain with keepExistingWorkbook set to true
                // and unwraps a proxy to it, so each SetCellValue is a call across domains. The
                // using block disposes the workbook before the domain is unloaded.
                using (var xlSheet = (OpenXmlHelper)appDomain.CreateInstanceAndUnwrap(assemblyName,
                           typeof(OpenXmlHelper).FullName ?? string.Empty, true, BindingFlags.Default, null,
                           new object[] { this.FileName, _currentSheetName, true }, null, null))
                {
                    var useAliases = UseAliases;
                    // Header cells go in row 1, with columns counted from 1.
                    for (var i = 0; i < fieldCount; ++i)
                        xlSheet.SetCellValue(1, i + 1,
                            useAliases ? fields[i].Alias : fields[i].Field.Name,
                            true);

                    if (table is not null)
                    {
                        var propertyValueManager = GetValueManager(this.GridType,
                            UiCultureInfo.GetUiCultureInfo(Context.UiLanguage), fields);
                        var i2 = 0;
                        // One buffer, sized to the written columns, is refilled by GetValues for
                        // every row. Data rows start at row 2, below the header.
                        var values = new object[fieldCount];
                        var timer = DateTime.Now;
                        while (table.MoveNext())
                        {
                            var row = table.Current;
                            // A null row stops the export, as does reaching the row cap.
                            if (row is null || i2 >= XlsxMaxRowCount - 1) break;
                            cancelTracker.ThrowIfCancelling();
                            propertyValueManager.GetValues(values, row, false);
                            for (var k = 0; k < values.Length; ++k)
                                xlSheet.SetCellValue(i2 + 2, k + 1, values[k]);

                            ++i2;
                            // Progress is reported at most about every 100 ms. The percentage uses
                            // integer math, so 250 of 1000 rows gives 25.
                            if ((DateTime.Now - timer).TotalMilliseconds <= 100.0) continue;
                            timer = DateTime.Now;
                            cancelTracker.CancelAction($"Writing {i2} of {maxRows}" + "...");
                            cancelTracker.Progress = 100 * i2 / maxRows;
                        }

                        // Reports the final count, which the throttled loop may have skipped.
                        cancelTracker.CancelAction($"Writing {i2} of {maxRows}" + "...");
                    }

                    cancelTracker.Progress = 100;
                    xlSheet.Save();
                }
            }
            finally
            {
                // Removes the handler and unloads the sandbox domain, even when writing failed.
                AppDomain.CurrentDomain.AssemblyResolve -= handler;
                if (appDomain is not null)
                {
                    AppDomain.Unload(appDomain);
                }
            }
        }

        /// <summary>
        /// Writes into a new workbook in a hidden, non-interactive Excel instance through COM. The
        /// workbook is not saved; Excel is made visible at the end for the user.
        /// </summary>
        private void WriteDataToSheet(ICancelTracker cancelTracker, List<ExportFieldInfo> fields,
            RowCursor table, int records)
        {
            // Applied to the header row and to string columns.
            const string format = "0.##########";
            var cancelled = false;
            using var xlApp = new ComReference<Excel.Application>(new Excel.Application());
            var maxRows = records;
            var maxColumns = fields.Count;
            // Excel reports a dotted version string, and only its major part is parsed. Version 11
            // gets the .xls limits and any other version gets the .xlsx limits. If the string is
            // missing or cannot be parsed, the record and field counts are used as they are.
            var excelVersion = xlApp.Value.Version;
            if (excelVersion != null)
            {
                var versionParts = excelVersion.Split('.');
                if (versionParts.Length != 0 &&
                    int.TryParse(versionParts[0], NumberStyles.Integer, CultureInfo.InvariantCulture,
                        out var majorVersion))
                {
                    if (majorVersion == Excel2003ProductVersion)
                    {
                        maxRows = Math.Min(records, MaxRowCount - 1);
                        maxColumns = Math.Min(fields.Count, MaxFieldCount);
                    }
                    else
                    {
                        maxRows = Math.Min(records, XlsxMaxRowCount - 1);
                        maxColumns = Math.Min(fields.Count, XlsxMaxColumnCount);
                    }
                }
            }

            cancelTracker.CancelAction($"Writing 0 of {maxRows}" + "...");
            // The scope's Culture supplies the short date pattern when Excel reports no date
            // format.
            using var cultureScope = new ExcelCultureScope(xlApp.Value);
            // UI, alerts and user input stay off while writing; they are restored only when the
            // method completes normally.
            xlApp.Value.Visible = false;
            xlApp.Value.DisplayAlerts = false;
            xlApp.Value.Interactive = false;
            var dateFormat = ExcelUtils.GetDateFormat(xlApp.Value);
            // Each COM object is wrapped so its reference is cleared when its using block ends.
            using (var workbooks = new ComReference<Excel.Workbooks>(xlApp.Value.Workbooks))
            using (var workbook = new ComReference<Excel.Workbook>(workbooks.Value.Add(Type.Missing)))
            using (var worksheet =
                   new ComReference<Excel._Worksheet>((Excel._Worksheet)workbook.Value.ActiveSheet))
            {
                try
                {
                    using var cells = new ComReference<Excel.Range>(worksheet.Value.Cells);
                    //Headers
                    var values = new object[maxColumns];
                    // One number format per column, applied to every data row.
                    var formats = new object[maxColumns];
                    var useAliases = UseAliases;
                    for (var i = 0; i < maxColumns; ++i)
                    {
                        values[i] = useAliases ? fields[i].Alias : fields[i].Field.Name;
                        // String columns get the fixed format and Date columns get Excel's date
                        // format, or the culture's short date pattern if that is empty. All other
                        // types get an empty format.
                        switch (fields[i].Field.FieldType)
                        {
                            case FieldType.String:
                                formats[i] = format;
                                break;
                            case FieldType.Date:
                                formats[i] = string.IsNullOrEmpty(dateFormat)
                                    ? cultureScope.Culture.DateTimeFormat.ShortDatePattern
                                    : dateFormat;
                                break;
                            default:
                                formats[i] = string.Empty;
                                break;
                        }
                    }

                    // Writes the whole header in one assignment to the range from row 1, column 1
                    // to row 1, column maxColumns.
                    using (var firstCell = new ComReference<Excel.Range>((Excel.Range)cells.Value[1, 1]))
                    using (var lastCell = new ComReference<Excel.Range>((Excel.Range)cells.Value[1, maxColumns]))
                    using (var xColumn = new ComReference<Excel.Range>(
                               worksheet.Value.Range[firstCell.Value, lastCell.Value]))
                    {
                        xColumn.Value.NumberFormat = format;
                        xColumn.Value.Value = values;
                        xColumn.Value.Font.Bold = true;
                    }

                    // Write out our data
                    var i2 = 0;
                    if (table != null)
                    {
                        // Cursor reading and row writing run inside QueuedTask.Run, the ArcGIS Pro
                        // worker used for geodatabase access.
                        QueuedTask.Run(() =>
                        {
                            var propertyValueManager = GetValueManager(this.GridType,
                                UiCultureInfo.GetUiCultureInfo(Context.UiLanguage), fields);
                            var time = DateTime.Now;
                            while (table.MoveNext())
                            {
                                var row = table.Current;
                                // Null rows are skipped without being counted, unlike in
                                // WriteData, which stops at them.
                                if (row == null) continue;
                                if (i2 >= maxRows) break;
                                cancelTracker.ThrowIfCancelling();
                                propertyValueManager.GetValues(values, row, false);
                                // Each record is written as one range spanning its row, with row
                                // i2 + 2 placing it below the header.
                                using (var firstCell = new ComReference<Excel.Range>(
                                           (Excel.Range)cells.Value[i2 + 2, 1]))
                                using (var lastCell = new ComReference<Excel.Range>(
                                           (Excel.Range)cells.Value[i2 + 2, maxColumns]))
                                using (var xRow = new ComReference<Excel.Range>(
                                           worksheet.Value.Range[firstCell.Value, lastCell.Value]))
                                {
                                    // Assigns the per-column format array and the refilled values
                                    // array to the row range in two calls.
                                    xRow.Value.NumberFormat = formats;
                                    xRow.Value.Value = values;
                                }

                                ++i2;
                                if ((DateTime.Now - time).TotalMilliseconds > 100.0)
                                {
                                    time = DateTime.Now;
                                    cancelTracker.CancelAction($"Writing {i2} of {maxRows}" + "...");
                                    cancelTracker.Progress = 100 * i2 / maxRows;
                                }
                            }

                            cancelTracker.Progress = 100;
                        }, TaskCreationOptions.None);
                    }
                }
                catch (UserCancelException)
                {
                    // Marks the cancel so finally closes the workbook without saving and releases
                    // the Excel objects; the exception is rethrown.
                    cancelled = true;
                    throw;
                }
                finally
                {
                    if (cancelled)
                    {
                        workbook.Value.Close(false, Type.Missing, Type.Missing);
                        Marshal.ReleaseComObject(xlApp.Value.Workbooks);
                        Marshal.ReleaseComObject(xlApp.Value);
                    }
                }
            }

            // Reached only on normal completion; hands the filled workbook back to the user.
            xlApp.Value.Interactive = true;
            xlApp.Value.DisplayAlerts = true;
            xlApp.Value.Visible = true;
        }

        /// <summary>
        /// Returns the .xlsx row limit if any registered Excel is newer than version 11. Otherwise,
        /// including when Excel is not registered, it returns the .xls limit.
        /// </summary>
        public static int GetMaxRowCount()
        {
            if (!IsExcelProgIdRegistered())
                return MaxRowCount;
            return GetInstalledExcelVersions().Any(x => x > Excel2003ProductVersion)
                ? XlsxMaxRowCount
                : MaxRowCount;
        }

        /// <summary>
        /// Same rule as GetMaxRowCount, applied to columns.
        /// </summary>
        public static int GetMaxColumnCount()
        {
            if (!IsExcelProgIdRegistered())
                return MaxFieldCount;
            return GetInstalledExcelVersions().Any(x => x > Excel2003ProductVersion)
                ? XlsxMaxColumnCount
                : MaxFieldCount;
        }

        /// <summary>
        /// True when the ProgID is registered and some version found is 11 or later.
        /// </summary>
        public static bool IsSupportedExcelVersionInstalled()
        {
            return IsExcelProgIdRegistered() &&
                   GetInstalledExcelVersions().Any(x => x >= Excel2003ProductVersion);
        }

        private static bool IsExcelProgIdRegistered()
        {
            return Type.GetTypeFromProgID(ExcelProgId) != null;
        }

        /// <summary>
        ///     Gets the versions of Excel that are installed
        /// </summary>
        /// <returns></returns>
        private static IEnumerable<int> GetInstalledExcelVersions()
        {
            // Lazy iterator: subkey names under this current-user key are parsed as numbers, for
            // example "11.0" gives 11. A version is kept only if an Office subkey of that name
            // exists beneath it and the classes root has the matching versioned ProgID.
            using var officeKey = Registry.CurrentUser.OpenSubKey(ExcelProgId + ".", false);
            if (officeKey is null) yield break;

            var values = officeKey.GetSubKeyNames();
            foreach (var s in values)
            {
                if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture,
                        out var productVersion)) continue;
                using (var rSubKey = officeKey.OpenSubKey($@"SOFTWARE\Microsoft\Office\{s}", false))
                {
                    if (rSubKey == null) continue;
                }

                // Truncates the parsed value to its major version.
                var i1 = (int)productVersion;
                using (var key = Registry.ClassesRoot.OpenSubKey($@"Excel.Application.{i1}", false))
                {
                    if (key == null) continue;
                }

                yield return i1;
            }
        }

        /// <summary>
        /// Finds the current Excel version from the CurVer default value, locates its install
        /// folder and returns the file version of excel.exe there. It returns null whenever a step
        /// finds nothing.
        /// </summary>
        public static Version GetExcelProductVersion()
        {
            var version = 0;

            using (var thisAppKey = Registry.ClassesRoot.OpenSubKey(@"Excel.Application\CurVer", false))
            {
                if (thisAppKey != null)
                {
                    var productVersion = thisAppKey.GetValue("") as string;
                    if (!string.IsNullOrEmpty(productVersion))
                    {
                        if (productVersion.StartsWith(@"Excel.Application."))
                        {
                            // Substring(18) skips the 18-character "Excel.Application." prefix, so
                            // "Excel.Application.11" gives 11. A failed parse leaves 0.
                            int.TryParse(productVersion.Substring(18), out version);
                        }
                    }
                }
            }


            // Couldn't find in the subkeys under Excel.Application so just stop
            if (version == 0)
                return null;

            // Looks for the install root under the 32-bit WOW6432Node view first, then under the
            // native view, and keeps the first key found.
            var wows = new[] { version }
                .SelectMany(x => new[]
                {
                    Registry.LocalMachine.OpenSubKey(
                        $@"Software\WOW6432Node\Microsoft\Office\{x}.0\Common\InstallRoot"),
                    Registry.LocalMachine.OpenSubKey($@"Software\Microsoft\Office\{x}.0\Common\InstallRoot")
                })
                .FirstOrDefault(x => x != null);

            try
            {
                var filePath = string.Empty;
                // When neither key exists, the path stays empty and only the bare file name is
                // probed.
                if (wows is not null)
                {
                    filePath = wows.GetValue("Path") as string;
                    if (string.IsNullOrEmpty(filePath)) return null;
                }

                try
                {
                    var fileVersion = FileVersionInfo.GetVersionInfo(Path.Combine(filePath, "excel.exe"));
                    if (!string.IsNullOrEmpty(fileVersion.FileVersion))
                    {
                        // Parses the file's version string into a Version.
                        return new Version(fileVersion.FileVersion);
                    }
                }
                catch (FileNotFoundException)
                {
                    return null;
                }
            }
            finally
            {
                // Disposes the chosen install-root key.
                wows?.Dispose();
            }

            return null;
        }

        /// <summary>
        /// Holds a reference for the length of a using block. Dispose only clears the field and
        /// does not call Marshal.ReleaseComObject; releasing is done elsewhere.
        /// </summary>
        internal sealed class ComReference<T> : IDisposable where T : class
        {
            private T _value;

            public ComReference(T value)
            {
                Value = value;
            }

            public T Value
            {
                get => _value;
                private set => _value = value;
            }

            public void Dispose()
            {
                if (Value == null) return;
                Value = default(T);
            }
        }

        /// <summary>
        /// Derives from MarshalByRefObject so the caller in the main domain works with it through a
        /// proxy, while the workbook stays in the sandbox domain.
        /// </summary>
        [Serializable]
        internal sealed class OpenXmlHelper : MarshalByRefObject, IDisposable
        {
            private global::ClosedXML.Excel.XLWorkbook _xlWorkbook;
            private global::ClosedXML.Excel.IXLWorksheet _sheet;
            private readonly string _fileName;
            private bool _disposed;

            public OpenXmlHelper(string fileName, string worksheetName, bool keepExistingWorkbook = false)
            {
                if (worksheetName is null) throw new ArgumentNullException(nameof(worksheetName));
                _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
                // The non-short-circuit & always calls File.Exists. An existing file is loaded
                // only if keepExistingWorkbook is true; otherwise a new workbook is created. The
                // named sheet is then added to it.
                _xlWorkbook = File.Exists(fileName) & keepExistingWorkbook ? new XLWorkbook(fileName) : new XLWorkbook();
                _sheet = _xlWorkbook.AddWorksheet(worksheetName);

            }

            /// <summary>
            /// Row and column are counted from 1; bold is applied only when requested.
            /// </summary>
            public void SetCellValue(int row, int column, object value, bool bold = false)
            {
                if (_disposed) throw new ObjectDisposedException(this.GetType().FullName);
                var cell = _sheet.Cell(row, column);
                cell.SetValue(value);
                if (bold) cell.Style.Font.SetBold();
            }

            public void Save()
            {
                if (_disposed) throw new ObjectDisposedException(this.GetType().FullName);
                // Writes the workbook to the path given to the constructor.
                _xlWorkbook.SaveAs(_fileName);
            }
            /// <summary>
            /// Implemented explicitly, so it is reached through IDisposable, as the using block in
            /// WriteData does. Later calls do nothing, and the other methods throw after it.
            /// </summary>
            void IDisposable.Dispose()
            {
                if (!_disposed)
                {
                    _xlWorkbook.Dispose();
                    _xlWorkbook = null;
                    _sheet = null;
                    _disposed = true;
                }

            }
        }
    }
}
