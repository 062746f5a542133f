/*
 * Drives an Excel export over COM: choosing the field types a worksheet takes, closing the export
 * workbook and quitting Excel, and applying per-column number formats and data validation.
 * ComInvoker makes late-bound calls on Excel objects and picks a culture for each call from
 * Excel's UI language and the thread's culture. FieldValidatorRegistry builds one
 * DataValidationWriter per field, keyed by field name, and each writer formats and validates the
 * worksheet range of its field. TryQuitExcel either deletes the worksheet or closes the workbook,
 * and ends the Excel process only when no workbook is left open.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using SoldeVik.TelroDor.Objects.Data;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace SoldeVik.TelroDor.Internal;

internal sealed partial class ExcelExportHelper
{
    static ExcelExportHelper()
    {
        // The separator is a single non-breaking space character (U+00A0).
        Separator = "" + '\u00A0';

        // Types absent from this table, such as Blob, Raster, Geometry, XML, GUID and GlobalID,
        // make IsSupportedFieldType return false.
        FieldTypeWidths = new Dictionary<FieldType, int>
        {
            { FieldType.SmallInteger, 2 },
            { FieldType.Integer, 3 },
            { FieldType.Single, 4 },
            { FieldType.Double, 5 },
            { FieldType.String, 8 },
            { FieldType.Date, 7 },
            { FieldType.OID, 3 },
            { FieldType.BigInteger, 20 },
            { FieldType.DateOnly, 7 },
            { FieldType.TimeOnly, 134 },
            { FieldType.TimestampOffset, 135 }
        };
    }

    // The field types a worksheet column takes (those the export gives a width).
    internal static bool IsSupportedFieldType(FieldType fieldType) => FieldTypeWidths.ContainsKey(fieldType);

    /// <summary>
    ///     Finishes the export in Excel and quits Excel when no other workbook is open.
    /// </summary>
    /// <param name="oXLApp">Reference to the current instance of Excel.</param>
    /// <param name="oXLWorkbook">Reference to the workbook being exported.</param>
    /// <param name="oXLWorksheet">Worksheet the data was exported to.</param>
    /// <param name="excelInterop">Invoker used for the COM calls.</param>
    /// <returns>Whether Excel was quit.</returns>
    private static bool TryQuitExcel(
        Application oXLApp,
        Workbook oXLWorkbook,
        Worksheet oXLWorksheet,
        ComInvoker excelInterop)
    {
        // The window count decides the path: exactly one window closes the workbook, while any
        // other count (zero included) deletes only the exported worksheet.
        var numOpenWindows = oXLWorkbook.Windows.Count;

        if (numOpenWindows != 1)
        {
            // DisplayAlerts is read first so it can be put back after the delete. With alerts off,
            // Excel asks no confirmation question when the sheet is deleted.
            var displayAlerts = Convert.ToBoolean(excelInterop.GetExpressionProperty(oXLApp, x => x.DisplayAlerts));
            excelInterop.SetExpressionProperty(oXLApp, x => x.DisplayAlerts, false);

            excelInterop.InvokeNamedMethod(oXLWorksheet, "Delete", null);

            excelInterop.SetExpressionProperty(oXLApp, x => x.DisplayAlerts, displayAlerts);
            return false;
        }

        // The argument false is the SaveChanges flag, so the workbook is closed without saving and
        // without a prompt.
        excelInterop.InvokeNamedMethod(oXLWorkbook, "Close", new object[] { false });

        // If no other books are open, quit Excel altogether
        // (otherwise you end up with a headless Excel instance running)
        if (oXLApp.Workbooks.Count != 0)
            return false;

        // After Quit, the process is looked up through the application's window handle and killed
        // if it is still running. So the Hwnd must be read before the COM object is released.
        oXLApp.Quit();

        // Each listed exception is swallowed: ArgumentException when no process has that id,
        // InvalidOperationException when the process exits between the check and the kill, and
        // Win32Exception when the kill itself fails. In each case the method still reports that
        // Excel was quit.
        try
        {
            var process = Process.GetProcessById(GetExcelProcessId(oXLApp));
            if (! process.HasExited)
                process.Kill();
        }
        catch (ArgumentException)
        {
        }
        catch (Win32Exception)
        {
        }
        catch (InvalidOperationException)
        {
        }

        return true;
    }

    /// <summary>
    /// Merges two flag values in which -1 or lower marks an error. An invalid value falls back to
    /// the default, an invalid default yields -1, and otherwise the bits are ORed. Example: (4, 1)
    /// gives 5, (-1, 3) gives 3, and (4, -2) gives -1.
    /// </summary>
    private static int CombineFlags(int value, int default_)
    {
        const int ERR = -1;
        if (value <= ERR)
            return default_;

        if (default_ <= ERR)
            return ERR;

        return value | default_;
    }

    // The exported workbook is being closed: the links of its worksheets end and Excel's objects are let go.
    private void ReleaseExcel()
    {
        // The helper reference is dropped before ClearAndNotify runs.
        comHelper = null;
        ClearAndNotify();
    }

    [DllImport("user32.dll")]
    private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int processId);

    // The process of the Excel instance, found from its main window.
    private static int GetExcelProcessId(Application application)
    {
        // The return value, which is the thread id, is ignored. Only the out process id is used.
        GetWindowThreadProcessId(new IntPtr(application.Hwnd), out int processId);
        return processId;
    }

    /// <summary>
    /// The workbook argument is not examined and cancel is left untouched, so Excel goes on with
    /// its action and the export state is released for any workbook that raises this event.
    /// </summary>
    private void HandleWorkbookEvent(Workbook workbook, ref bool cancel)
    {
        ReleaseExcel();
    }

    private bool IsTargetWorkbook(Workbook workbook)
    {
        // Compares the full path case-insensitively, so "C:\Out\A.xlsx" and "c:\out\a.xlsx" match.
        return string.Equals(workbook.FullName, pendingName, StringComparison.OrdinalIgnoreCase);
    }

    public sealed class ExportRequest
    {
        public DataSource Definition { get; set; }

        /// <summary>
        /// New requests export the selection unless the caller sets this to false.
        /// </summary>
        public bool UseSelection { get; set; } = true;

        public IReadOnlyList<string> FieldNames { get; set; }

        // The path of the table exported: the workbook is named after it.
        public string FilePath => Definition?.GetFullPath();
    }

    /// <summary>
    /// The UI language, list separator and version are read once in the constructor, so a
    /// ComInvoker reflects the Excel settings at the time it was created.
    /// </summary>
    internal class ComInvoker
    {
        private CultureInfo cachedCulture;
        private readonly int localeId;
        private readonly string listSeparator;
        private readonly int excelVersionCode;
        private readonly CultureInfo invariantCulture = CultureInfo.InvariantCulture;

        public ComInvoker(Application app)
        {
            localeId = app.LanguageSettings.LanguageID[MsoAppLanguageID.msoLanguageIDUI];

            // The International property is indexed, so the xlListSeparator setting is passed as
            // its argument.
            listSeparator = Convert.ToString(GetInternationalSetting(app, XlApplicationInternational.xlListSeparator));
            excelVersionCode = ReadExcelVersion(app);
        }

        /// <summary>
        /// Created lazily from Excel's UI language id and then cached for later calls.
        /// </summary>
        public CultureInfo Culture =>
            cachedCulture ??= new CultureInfo(localeId);

        public CultureInfo CurrentCulture => Thread.CurrentThread.CurrentCulture;

        public CultureInfo InvariantCulture => invariantCulture;

        public string ListSeparator => listSeparator;

        public int ExcelVersionCode => excelVersionCode;

        /// <summary>
        /// True when the thread's culture differs from Excel's UI language. It is evaluated on
        /// every call, so a thread culture change takes effect at once.
        /// </summary>
        private bool IsLocaleChanged =>
            CurrentCulture.LCID != localeId;

        public object GetExpressionProperty<T0, T1>(
            T0 instance,
            Expression<Func<T0, T1>> property)
        {
            // Only the member's name is used. A lambda whose body is not a plain member access,
            // such as x => x.A.B or a method call, makes this cast throw InvalidCastException.
            var expression = (MemberExpression) property.Body;
            return InvokeComInternal(instance, expression.Member.Name, BindingFlags.GetProperty, null);
        }

        public void SetExpressionProperty<T0, T1>(
            T0 instance,
            Expression<Func<T0, T1>> property,
            object value)
        {
            var expression = (MemberExpression) property.Body;
            InvokeComInternal(instance, expression.Member.Name, BindingFlags.SetProperty, new[] { value });
        }

        public void SetNamedProperty<T0>(
            T0 instance,
            string property,
            object value)
        {
            InvokeComInternal(instance, property, BindingFlags.SetProperty, new[] { value });
        }

        /// <summary>
        ///     Invokes a method on a given instance.
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="method"></param>
        /// <param name="args"></param>
        /// <returns>The result of invocation</returns>
        public object InvokeNamedMethod<T0>(
            T0 instance,
            string method,
            object[] args = null)
        {
            return InvokeComInternal(
                instance,
                method,
                BindingFlags.InvokeMethod,
                args);
        }

        /// <summary>
        ///     Invokes an Excel COM object member with the given name using reflections.
        /// </summary>
        /// <param name="instance">The COM instance to invoke the member on.</param>
        /// <param name="name">The name of the member to invoke.</param>
        /// <param name="flags">How to invoke the member.</param>
        /// <param name="args">The arguments to pass to the member.</param>
        /// <returns>The result of invoking the member.</returns>
        private object InvokeComInternal(
            object instance,
            string name,
            BindingFlags flags,
            object[] args = null)
        {
            // Each late-bound call passes Excel's UI culture when the thread culture differs from
            // it, and the thread culture otherwise. Either way the arguments are handed to
            // InvokeMember with that culture.
            return InvokeWithCulture(
                instance,
                name, flags,
                args, IsLocaleChanged
                    ? Culture
                    : CurrentCulture);
        }

        private static object InvokeWithCulture(
            object instance,
            string name,
            BindingFlags flags,
            object[] args,
            CultureInfo culture)
        {
            // Resolves the member by name on the runtime type of the instance, so a misspelled
            // name fails only when called.
            return instance.GetType().InvokeMember(
                name, flags,
                null, instance, args, culture);
        }

        private object GetInternationalSetting(
            Application app,
            XlApplicationInternational index)
        {
            return InvokeComInternal(app, "International", BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty, new object[] { index });
        }

        private int ReadExcelVersion(Application app)
        {
            // NumberStyles.Number allows a decimal point, and int parsing accepts it only when the
            // fractional digits are zeros. So "16.0" gives 16. Text that does not parse leaves the
            // result at 0.
            int.TryParse(
                Convert.ToString(GetExpressionProperty(app, x => x.Version)),
                NumberStyles.Number, CultureInfo.InvariantCulture,
                out var result);
            return result;
        }
    }

    /// <summary>
    /// Holds one writer per field, keyed by the field's Name with the default case-sensitive string
    /// comparer.
    /// </summary>
    internal class FieldValidatorRegistry
        : IEnumerable<DataValidationWriter>
    {
        private readonly ComInvoker excelContext;
        private readonly Dictionary<string, DataValidationWriter> validatorsByName = new();

        public FieldValidatorRegistry(ComInvoker instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            excelContext = instance;
        }

        public void RegisterFields(List<IFieldDefinition> fields)
        {
            foreach (var field in fields)
            {
                var value = new DataValidationWriter(field, excelContext);
                // Add throws on a repeated field name. Fields registered before the duplicate stay
                // in the registry.
                validatorsByName.Add(field.Name, value);
            }
        }

        public DataValidationWriter this[string name]
        {
            get
            {
                ArgumentGuard.NotNull(name, nameof(name));
                // An unknown name yields null rather than throwing, so callers must check the
                // result.
                validatorsByName.TryGetValue(name, out var result);
                return result;
            }
        }

        public IEnumerator<DataValidationWriter> GetEnumerator()
        {
            return validatorsByName.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal partial class DataValidationWriter
    {
        internal static string CustomFormulaText;
        internal static string DateFormulaText;
        internal static string DateFormat;
        internal static string TimeFormat;

        private readonly ComInvoker context;
        private readonly IFieldDefinition fieldDefinition;
        private static readonly int DefaultColorIndex;
        private static readonly int AlternateColorIndex;
        private static readonly Dictionary<FieldType, string> fieldTypeFormulas;
        private const string ShortDateFormat = "Short Date";
        private const int MaxLength = 8190;

        public DataValidationWriter(IFieldDefinition field, ComInvoker instance)
        {
            if (field == null)
                throw new ArgumentNullException(nameof(field));

            fieldDefinition = field;

            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            context = instance;
        }

        /// <summary>
        /// A null range does nothing. Any exception raised while formatting or validating is logged
        /// and swallowed, so a failing column does not stop the export.
        /// </summary>
        public void SetupValidation(Range range)
        {
            if (range == null)
                return;

            try
            {
                var fieldType = fieldDefinition.FieldType;
                // The number format is applied before any early return, so read-only and
                // binary-like columns are formatted too.
                ApplyNumberFormat(range, fieldType);

                // Binary, raster, geometry and XML columns, and any column that is not editable,
                // take the ApplyValidation path and skip every later step.
                if (fieldType is FieldType.Blob or FieldType.Raster or FieldType.Geometry or FieldType.XML || ! fieldDefinition.IsEditable)
                {
                    ApplyValidation(range, fieldType);
                    return;
                }

                if (! OSUtils.IsExcelInstalled())
                    return;

                var dataCheck = fieldDefinition.IsNullable;
                var domain = fieldDefinition.DomainDefinition;
                var coded = domain as CodedValueDomain3;
                // A coded-value domain takes precedence over the field type, so such a column
                // never reaches the switch below.
                if (coded != null)
                {
                    ApplyCodedDomainValidation(range, coded, dataCheck);
                    return;
                }

                // Null when the domain is absent or of another kind. The numeric helpers then fall
                // back to the type's full range.
                var range_ = domain as FeatureLayer2;
                // Types without a case, for example OID, get no type rule here but still receive
                // the common flags set after the switch.
                switch (fieldType)
                {
                    case FieldType.SmallInteger:
                        AddNumericValidation(range, range_);
                        break;

                    case FieldType.Integer:
                        ApplyIntegerValidation(range, range_);
                        break;

                    case FieldType.Single:
                        ApplySingleValidation(range, range_);
                        break;

                    case FieldType.Double:
                        ApplyDoubleValidation(range, range_);
                        break;

                    case FieldType.String:
                        ApplyStringValidation(range);
                        break;

                    case FieldType.Date:
                        SetupDateValidation(range, range_);
                        break;

                    case FieldType.GUID:
                    case FieldType.GlobalID:
                        ApplyStringValidation(range);
                        break;

                    case FieldType.BigInteger:
                        ApplyBigIntegerValidation(range, range_);
                        break;

                    case FieldType.DateOnly:
                        SetupDateValidation(range, range_);
                        break;

                    case FieldType.TimeOnly:
                        SetupDateValidation(range, range_);
                        break;

                    case FieldType.TimestampOffset:
                        SetupDateValidation(range, range_);
                        break;
                }

                // These flags are set on the range's existing Validation object, whichever branch
                // of the switch ran.
                range.Validation.IgnoreBlank = true;
                range.Validation.ShowError = true;
                // The dropdown follows the field's IsNullable value, read once above.
                range.Validation.InCellDropdown = dataCheck;
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, "ExcelFieldInfo.SetupValidation");
            }
        }

        private void ApplyNumberFormat(Range range, FieldType fieldType)
        {
            // Types with no case, such as the integer and floating types, keep the empty format
            // and leave the range's number format unchanged.
            var format = string.Empty;
            switch (fieldType)
            {
                case FieldType.Geometry or FieldType.Blob or FieldType.Raster or FieldType.XML or FieldType.OID or FieldType.BigInteger:
                    break;

                case FieldType.String or FieldType.GUID or FieldType.GlobalID:
                    format = "XTools_Text_Format";
                    break;

                case FieldType.Date or FieldType.DateOnly or FieldType.TimestampOffset:
                    format = DateFormat;
                    break;

                case FieldType.TimeOnly:
                    format = TimeFormat;
                    break;
            }

            // A null or empty DateFormat or TimeFormat likewise leaves the existing format in
            // place.
            if (! string.IsNullOrEmpty(format))
            {
                // Set through ComInvoker, so the format text is passed with the culture chosen for
                // Excel's UI language.
                context.SetExpressionProperty(range, x => x.NumberFormat, format);
            }
        }

        private static void ApplyIndexedColors(Range range)
        {
            // Locks the cells and colors their interior and font with the two static color
            // indices.
            range.Locked = true;
            range.Interior.ColorIndex = DefaultColorIndex;
            range.Font.ColorIndex = AlternateColorIndex;
        }

        private static void AddNumericValidation(
            Range range,
            FeatureLayer2 domain)
        {
            // Without a domain the bounds are the full Int16 range, -32768 to 32767. A domain
            // replaces both bounds with its own MinValue and MaxValue.
            object minimum = short.MinValue;
            object maximum = short.MaxValue;
            if (domain != null)
            {
                minimum = domain.MinValue;
                maximum = domain.MaxValue;
            }

            range.Validation.Add(
                XlDVType.xlValidateWholeNumber, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween,
                minimum, maximum);
            // A SmallInteger entry missing from fieldTypeFormulas throws KeyNotFoundException
            // here, which SetupValidation catches and logs after the rule itself has been added.
            range.Validation.ErrorMessage = fieldTypeFormulas[FieldType.SmallInteger];
        }
    }
}
