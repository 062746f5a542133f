using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using Microsoft.Office.Interop.Excel;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Objects.Data;
using Application = Microsoft.Office.Interop.Excel.Application;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;
using Range = Microsoft.Office.Interop.Excel.Range;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Manages the link between tables and Excel worksheets
    /// </summary>
    internal sealed partial class ExcelExportHelper
    {
        // Delay between two cancellation checks while reading rows
        private const int FlushThresholdSeconds = 100;

        // Singleton Instance
        private static ExcelExportHelper sharedInstance;

        // Helper used to call Excel through COM
        private ComInvoker comHelper;

        private string pendingName;

        private Range selectedRange;

        // Fields excluded from the import
        private static List<string> excludedFieldNames;

        private static readonly string Separator;

        // Format used for coded domains
        private static CodedDomainExportFormat codedDomainFormat;

        // Use Excel data validation or not
        private static bool useExcelValidation;

        private static readonly Dictionary<FieldType, int> FieldTypeWidths;

        // Linked Excel tables by table name
        private readonly Dictionary<string, ExcelTableEntry> excelTableCache = new Dictionary<string, ExcelTableEntry>();

        /// <summary>
        /// Raise on state Changed
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Singleton constructor
        /// </summary>
        private ExcelExportHelper()
        {
        }

        /// <summary>
        /// Singleton Accessor
        /// </summary>
        public static ExcelExportHelper Instance => sharedInstance ?? (sharedInstance = new ExcelExportHelper());

        /// <summary>
        /// Changing code Format in export
        /// </summary>
        static public CodedDomainExportFormat CodedDomainFormat
        {
            get
            {
                return codedDomainFormat;
            }
            set
            {
                codedDomainFormat = value;
            }
        }

        /// <summary>
        /// Use Excel data validation in export
        /// </summary>
        static public bool UseExcelValidation
        {
            get
            {
                return useExcelValidation;
            }
            set
            {
                useExcelValidation = value;
            }
        }

        /// <summary>
        /// Get name of the linked table if available
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static string GetLayerName(IFieldSource source)
        {
            if (source is not IRowSource2 rowSource)
                return null;
            return EntryNameProvider.GetEntryName(FeatureSourceResolver.GetLayer(rowSource));
        }

        /// <summary>
        /// Get name of the map member if available
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static string GetMapMemberName(DataSource source)
        {
            MapMember mapMember = source.MapMember as MapMember;
            if (mapMember == null)
                return null;
            return mapMember.Name;
        }

        /// <summary>
        /// Raise state changed for a linked table
        /// </summary>
        /// <param name="t"></param>
        private void RaiseChangedIfTracked(string t)
        {
            if (!excelTableCache.ContainsKey(t))
                return;
            var eventHandler = StateChanged;
            if (eventHandler == null)
                return;
            eventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clear all links and raise state changed
        /// </summary>
        private void ClearAndNotify()
        {
            excelTableCache.Clear();
            var eventHandler = StateChanged;
            if (eventHandler == null)
                return;
            eventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Can this source be exported to Excel
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool CanExport(IFieldSource source)
        {
            if (source == null)
                return false;
            if (source.Fields == null)
                return false;
            if (source is not IRowSource2)
                return false;
            return true;
        }

        /// <summary>
        /// Restore workbook, worksheet and Excel window
        /// </summary>
        /// <param name="excelApp"></param>
        /// <param name="workbook"></param>
        /// <param name="worksheet"></param>
        private void RestoreExcelState(Application excelApp, Workbook workbook, Worksheet worksheet)
        {
            comHelper.InvokeNamedMethod(workbook, StringResourceDecoder.Decode("", 62307), null);
            comHelper.InvokeNamedMethod(worksheet, StringResourceDecoder.Decode("", 62307), null);
            if (!excelApp.Visible)
                excelApp.Visible = true;
            ActivateWindow(excelApp);
        }

        /// <summary>
        /// Is this source linked to an Excel table
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool IsTracked(IFieldSource source)
        {
            if (source == null)
                return false;
            if (source.Fields == null)
                return false;
            if (source is not IRowSource2)
                return false;
            string name = GetLayerName(source);
            if (name == null)
                return false;
            return excelTableCache.ContainsKey(name);
        }

        /// <summary>
        /// Is table modified by Export to Excel
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool IsChanged(IFieldSource source)
        {
            ExcelTableEntry entry;
            string key = GetLayerName(source);
            if (key != null && excelTableCache.TryGetValue(key, out entry))
                return entry.Changed;
            return false;
        }

        /// <summary>
        /// Writes the linked worksheet back into the table
        /// </summary>
        /// <param name="source"></param>
        /// <param name="cancelTracker"></param>
        public void WriteTable(IFieldSource source, ICancelTracker cancelTracker)
        {
            if (!IsTracked(source))
                throw new Exception(TelroDor.Properties.Resources.DomainCodedListExportNotValidLayer);
            if (source is IRowSource2 rowSource)
                WriteTableToSheet(rowSource, cancelTracker);
        }

        /// <summary>
        /// Reads the rows of the linked worksheet and applies them to the table
        /// </summary>
        /// <param name="source"></param>
        /// <param name="cancelTracker"></param>
        private void WriteTableToSheet(IRowSource2 source, ICancelTracker cancelTracker)
        {
            Application excelApp;
            Workbook workbook;
            Worksheet worksheet;
            ExportContext context = new ExportContext();
            context.cancelTracker = cancelTracker;
            context.owner = this;
            string key = GetLayerName(source);

            if (!TryFindExcelTable(key, out excelApp, out workbook, out worksheet))
                throw new OperationCanceledException();
            if (IsInEditMode(excelApp))
                throw new InvalidOperationException(null);

            comHelper.InvokeNamedMethod(workbook, StringResourceDecoder.Decode("", 59248), null);
            comHelper.InvokeNamedMethod(worksheet, StringResourceDecoder.Decode("", 59248), null);

            DisplayTableAdapter displayTable = new DisplayTableAdapter(EnvelopeExtractor.Unwrap<IDisplayTable>(FeatureSourceResolver.GetLayer(source)));
            context.fields = displayTable.GetFields();
            context.columnMap = new Dictionary<int, int>(context.fields.Count);
            context.columnIndex = -1;
            int oidFieldIndex = -1;
            excelTableCache.TryGetValue(key, out context.objectIds);
            string tableName = context.objectIds.SheetName;
            context.listObject = worksheet.ListObjects[tableName];

            foreach (ListColumn column in context.listObject.ListColumns)
            {
                int n = displayTable.FindField(column.Name);
                if (n >= 0)
                {
                    if (FieldTypeConverter.drsi(FieldDefinitionResolver.drsg(context.fields[n])) == FieldType.OID)
                    {
                        if (oidFieldIndex < 0 && context.columnIndex < 1)
                        {
                            oidFieldIndex = n;
                            context.columnIndex = column.Index;
                        }
                    }
                    else if (!context.columnMap.ContainsKey(column.Index))
                        context.columnMap.Add(column.Index, n);
                }
            }

            if (oidFieldIndex >= 0 && context.columnIndex >= 1 && context.columnMap.Count > 0)
            {
                context.cancelTracker.ThrowIfCancellationRequested();
                context.lastProgressTime = DateTime.Now;
                context.cancelTracker.SetMessage(TelroDor.Properties.Resources.ExportReadingExcelRows);

                Selection allRows;
                if (context.objectIds.ObjectIds != null)
                {
                    allRows = displayTable.GetSelectionSet(SelectionType.ObjectID, SelectionOption.Empty, null);
                    allRows.Add(context.objectIds.ObjectIds);
                }
                else
                    allRows = displayTable.GetSelectionSet(SelectionType.ObjectID, SelectionOption.Normal, null);
                Selection sheetRows = displayTable.GetSelectionSet(SelectionType.ObjectID, SelectionOption.Empty, null);

                context.processedRows = new HashSet<int>();
                context.cancelTracker.ThrowIfCancellationRequested();
                int lastRow = context.listObject.ListRows.Count;
                int objectId = 0;

                for (int rowIdx = 1; rowIdx <= lastRow; rowIdx++)
                {
                    ListRow listRow = context.listObject.ListRows[rowIdx];
                    Range rowRange = listRow.Range;
                    Range cell = (Range)rowRange[Type.Missing, context.columnIndex];
                    if (TryGetObjectId(comHelper.GetExpressionProperty<Range, object>(cell, it => it.Value2), comHelper, ref objectId))
                    {
                        long selectionCount = sheetRows.GetCount();
                        sheetRows.Add(new long[] { objectId });
                        if (sheetRows.GetCount() == selectionCount)
                            context.processedRows.Add(listRow.Index);
                    }

                    TimeSpan timeSpan = DateTime.Now - context.lastProgressTime;
                    if (timeSpan.TotalSeconds > FlushThresholdSeconds)
                    {
                        context.cancelTracker.ThrowIfCancellationRequested();
                        context.lastProgressTime = DateTime.Now;
                    }
                }

                EditOperation edit = new EditOperation();
                edit.Name = GroupNameProvider.GetOperationName();

                Row[] rows = allRows.Combine(sheetRows, SetOperation.Difference).Search(null, false).AsEnumerable().ToArray();
                if (rows.Length != 0)
                {
                    foreach (Row row in rows)
                        edit.Delete(row);
                }

                context.table = displayTable.Table;
                IFieldDefinition[] definitions = source.Fields;
                excludedFieldNames = definitions
                    .Where(field => !field.IsEditable && !field.IsSystemField)
                    .Select(it => it.Name)
                    .ToList();

                edit.Callback(context.ImportRows, context.table);
                edit.Execute();
            }

            if (TryQuitExcel(excelApp, workbook, worksheet, comHelper))
            {
                Marshal.ReleaseComObject(context.listObject);
                Marshal.ReleaseComObject(worksheet);
                Marshal.ReleaseComObject(workbook);
                Marshal.ReleaseComObject(excelApp);
            }

            RaiseChangedIfTracked(key);
        }

        /// <summary>
        /// Gets the fields of a data source to write in Excel.
        /// </summary>
        /// <param name="source">The data source to get fields from.</param>
        /// <param name="names">Names of the fields to include.</param>
        /// <returns>List of supported fields.</returns>
        private static List<IFieldDefinition> GetFields(DataSource source, IReadOnlyList<string> names)
        {
            if (names == null)
            {
                List<IFieldDefinition> allFields = source.GetFields();
                return allFields.Where(it => IsSupportedFieldType(it.FieldType)).ToList();
            }

            List<IFieldDefinition> compatibleList = new List<IFieldDefinition>();
            IFieldDefinition oidField = source.FindOidField();
            compatibleList.Add(oidField);

            foreach (string name in names)
            {
                IFieldDefinition field = source.GetField(name);
                if (field != null)
                {
                    if (field.IsVisible)
                    {
                        FieldType fieldType = field.FieldType;
                        if (IsSupportedFieldType(fieldType) && fieldType != FieldType.OID)
                            compatibleList.Add(field);
                    }
                }
            }

            return compatibleList;
        }

        /// <summary>
        /// Get running Excel application or start a new one
        /// </summary>
        /// <param name="created"></param>
        /// <returns></returns>
        private Application GetOrStartExcel(out bool created)
        {
            created = false;
            Application appInstance = GetRunningApplication();

            if (appInstance == null)
            {
                appInstance = new Application();
                created = true;
            }

            if (comHelper == null)
            {
                comHelper = new ComInvoker(appInstance);
            }

            return appInstance;
        }

        /// <summary>
        /// Exports the table to a workbook, or shows the workbook it was exported to when that is still open.
        /// </summary>
        public Task ExportAsync(ExportRequest request, ICancelTracker cancelTracker)
        {
            AsyncOpenWorkbookStateMachine stateMachine = default;
            stateMachine.builder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder.Create();
            stateMachine.owner = this;
            stateMachine.context = request;
            stateMachine.cancelTracker = cancelTracker;
            stateMachine.state = -1;
            stateMachine.builder.Start(ref stateMachine);
            return stateMachine.builder.Task;
        }

        /// <summary>
        /// Exports the rows of the request into a new workbook of Excel (started when none runs): a worksheet and a table (list object) named
        /// after the source, a column with its validation per field, a row per feature; the worksheet stays linked to the source until its edits are read back.
        /// </summary>
        private async Task ExportToExcelAsync(ExportRequest request, ICancelTracker cancelTracker)
        {
            DataSource source = request.Definition;
            string sheetName = source.Name;
            List<IFieldDefinition> fields = GetFields(source, request.FieldNames);
            (object recordset, List<long> objectIds) = await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() => ExportRows(request, fields, cancelTracker));

            Application excelApp = GetOrStartExcel(out bool _);
            CaptureWorkbookInfo(excelApp, comHelper);
            Workbook workbook = excelApp.Workbooks.Add(Type.Missing);
            pendingName = workbook.FullName;
            Worksheet worksheet = (Worksheet)ActiveSheetReader.GetActiveSheet(workbook) ?? workbook.Worksheets.Add();
            worksheet.Name = sheetName;

            ListObject table = worksheet.ListObjects.Add(sheetName);
            var validators = new FieldValidatorRegistry(comHelper);
            validators.RegisterFields(fields);
            foreach (IFieldDefinition field in fields)
            {
                ListColumn column = table.ListColumns.Add(field.Name);
                validators[field.Name]?.SetupValidation(column.Range);
            }
            RangeReader.GetRange(worksheet, "A2", Type.Missing).CopyFromRecordset(recordset);

            excelTableCache[sheetName] = new ExcelTableEntry(this, excelApp, workbook, sheetName, objectIds);
            RestoreExcelState(excelApp, workbook, worksheet);
            RaiseChangedIfTracked(sheetName);
        }

        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        private static extern int CLSIDFromProgID(string progId, out Guid clsid);

        [DllImport("oleaut32.dll")]
        private static extern int GetActiveObject(ref Guid clsid, IntPtr reserved, [MarshalAs(UnmanagedType.IUnknown)] out object instance);

        /// <summary>
        /// The Excel instance running on the machine (from the running object table), or null.
        /// </summary>
        private static Application GetRunningApplication()
        {
            try
            {
                if (CLSIDFromProgID("Excel.Application", out Guid clsid) != 0)
                    return null;
                return GetActiveObject(ref clsid, IntPtr.Zero, out object instance) == 0 ? instance as Application : null;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is COMException)
            {
                return null;
            }
        }

        /// <summary>
        /// Whether a cell of Excel is being edited: Excel then refuses any change of its Interactive setting.
        /// </summary>
        private static bool IsInEditMode(Application excelApp)
        {
            try
            {
                excelApp.Interactive = excelApp.Interactive;
                return false;
            }
            catch (COMException)
            {
                return true;
            }
        }

        /// <summary>
        /// Shows Excel's window.
        /// </summary>
        private static void ActivateWindow(Application excelApp)
        {
            excelApp.Interactive = true;
        }

        /// <summary>
        /// The object id a worksheet's key cell holds.
        /// </summary>
        private static bool TryGetObjectId(object value, ComInvoker invoker, ref int objectId)
        {
            if (!value.TryToInt32(invoker, out int id))
                return false;
            objectId = id;
            return true;
        }

        /// <summary>
        /// The open workbook of that name in the running Excel and its active worksheet.
        /// </summary>
        private bool TryFindWorkbook(string workbookName, out Application excelApp, out Workbook workbook, out Worksheet worksheet)
        {
            workbook = null;
            worksheet = null;
            excelApp = GetRunningApplication();
            if (excelApp == null || string.IsNullOrEmpty(workbookName))
                return false;
            foreach (Workbook book in excelApp.Workbooks)
            {
                if (string.Equals(book.Name, workbookName, StringComparison.OrdinalIgnoreCase))
                {
                    workbook = book;
                    worksheet = ActiveSheetReader.GetActiveSheet(book) as Worksheet;
                    return worksheet != null;
                }
            }
            return false;
        }
    }
}
