#nullable enable
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Table = ArcGIS.Core.Data.Table;
using Range = Microsoft.Office.Interop.Excel.Range;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class ExcelExportHelper
    {
        #region Nested type: DataValidationWriter
        /// <summary>
        /// Writes Excel data validation rules that match the type, range and domain of a field.
        /// </summary>
        internal partial class DataValidationWriter
        {
            /// <summary>
            /// Restricts the range to whole numbers within the given bounds or the full integer range.
            /// </summary>
            private static void ApplyIntegerValidation(Range range, FeatureLayer2 rangeDomain)
            {
                object minimum = int.MinValue;
                object maximum = int.MaxValue;
                if (rangeDomain != null)
                {
                    minimum = rangeDomain.MinValue;
                    maximum = rangeDomain.MaxValue;
                }

                range.Validation.Add(XlDVType.xlValidateWholeNumber, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, minimum, maximum);
                range.Validation.ErrorMessage = fieldTypeFormulas[FieldType.Integer];
            }

            /// <summary>
            /// Restricts the range to whole numbers within the given bounds or the full big integer range.
            /// </summary>
            private static void ApplyBigIntegerValidation(Range range, FeatureLayer2 rangeDomain)
            {
                object minimum = long.MinValue;
                object maximum = long.MaxValue;
                if (rangeDomain != null)
                {
                    minimum = rangeDomain.MinValue;
                    maximum = rangeDomain.MaxValue;
                }

                range.Validation.Add(XlDVType.xlValidateWholeNumber, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, minimum, maximum);
                range.Validation.ErrorMessage = fieldTypeFormulas[FieldType.BigInteger];
            }

            /// <summary>
            /// Restricts the range to decimal numbers within the given bounds or the full single range.
            /// </summary>
            private static void ApplySingleValidation(Range range, FeatureLayer2 rangeDomain)
            {
                object minimum = float.MinValue;
                object maximum = float.MaxValue;
                if (rangeDomain != null)
                {
                    minimum = rangeDomain.MinValue;
                    maximum = rangeDomain.MaxValue;
                }

                range.Validation.Add(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, minimum, maximum);
                range.Validation.ErrorMessage = fieldTypeFormulas[FieldType.Single];
            }

            /// <summary>
            /// Restricts the range to double values by a custom formula, narrowed to the bounds when given.
            /// </summary>
            private static void ApplyDoubleValidation(Range range, FeatureLayer2 rangeDomain)
            {
                range.Validation.Add(XlDVType.xlValidateCustom, XlDVAlertStyle.xlValidAlertStop, Type.Missing, CustomFormulaText, Type.Missing);
                range.Validation.ErrorMessage = fieldTypeFormulas[FieldType.Double];
                if (rangeDomain != null)
                    ApplyCustomValidation(range, rangeDomain);
            }

            /// <summary>
            /// Restricts the text length of the range to the length of the field.
            /// </summary>
            private void ApplyStringValidation(Range range)
            {
                range.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlLessEqual, fieldDefinition.Length, Type.Missing);
                range.Validation.ErrorMessage = fieldTypeFormulas[FieldType.String];
            }

            /// <summary>
            /// Restricts the range to dates by a custom formula that uses the local number format of the range.
            /// </summary>
            private void SetupDateValidation(Range range, FeatureLayer2 rangeDomain)
            {
                object numberFormat = context.GetExpressionProperty<Range, object>(range, r => r.NumberFormatLocal);
                string formula = DateFormulaText;
                int index = formula.IndexOf(StringResourceDecoder.Decrypt("", 62313), StringComparison.InvariantCultureIgnoreCase);
                if (index >= 0)
                    formula = string.Concat(formula.Substring(0, index), numberFormat, formula.Substring(index + StringResourceDecoder.Decrypt("", 62313).Length));

                range.Validation.Add(XlDVType.xlValidateCustom, XlDVAlertStyle.xlValidAlertStop, Type.Missing, formula, Type.Missing);
                range.Validation.ErrorMessage = fieldTypeFormulas[FieldType.Date];
                if (rangeDomain != null)
                    ApplyCustomValidation(range, rangeDomain);
            }

            /// <summary>
            /// Restricts the range to the values of a coded value domain shown as a drop-down list.
            /// </summary>
            private void ApplyCodedDomainValidation(Range range, CodedValueDomain3 domain, bool includeBlank)
            {
                string list = BuildCodedDomainText(domain, includeBlank);
                range.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, Type.Missing, list, Type.Missing);
                range.Validation.ErrorMessage = fieldTypeFormulas[domain.FieldType];
                range.Validation.InCellDropdown = true;
            }

            /// <summary>
            /// Builds the list text of a coded value domain in the configured export format,
            /// limited to the maximum length Excel accepts for a list.
            /// </summary>
            private string BuildCodedDomainText(CodedValueDomain3 domain, bool includeBlank)
            {
                StringBuilder builder = new StringBuilder(8190);
                if (includeBlank)
                    builder.Append(StringResourceDecoder.Decrypt("", 58079));

                string separator = context.ListSeparator;
                foreach (KeyValuePair<object, string> codedValue in domain.CodedValues)
                {
                    string item;
                    switch (ExcelExportHelper.CodedDomainFormat)
                    {
                        case CodedDomainExportFormat.CODES:
                            item = codedValue.Key.ToString();
                            break;
                        case CodedDomainExportFormat.DESCRIPTIONS:
                            item = codedValue.Value.ToString();
                            break;
                        case CodedDomainExportFormat.CODES_AND_DESCRIPTIONS:
                            item = $"{codedValue.Key}{Separator}{codedValue.Value}";
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    int length = builder.Length;
                    if (length + item.Length + (length > 0 ? separator.Length : 0) > 8190)
                        break;
                    if (length > 0)
                        builder.Append(separator);
                    builder.Append(item);
                }

                return builder.ToString();
            }

            /// <summary>
            /// Narrows the custom validation of the range to a number within the bounds of the range domain (Excel holds dates as numbers).
            /// </summary>
            private static void ApplyCustomValidation(Range range, FeatureLayer2 rangeDomain)
            {
                range.Validation.Modify(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, rangeDomain.MinValue, rangeDomain.MaxValue);
            }

            /// <summary>
            /// Removes the validation of the range and applies the field type validation when enabled.
            /// </summary>
            public static void ApplyValidation(Range range, FieldType? fieldType = null)
            {
                range.Validation.Delete();
                if (!ExcelExportHelper.UseExcelValidation)
                    return;
                ApplyFieldTypeValidation(range, fieldType);
            }

            /// <summary>
            /// Applies the general custom validation and the message of the given field type.
            /// </summary>
            private static void ApplyFieldTypeValidation(Range range, FieldType? fieldType = null)
            {
                range.Validation.Add(XlDVType.xlValidateCustom, XlDVAlertStyle.xlValidAlertStop, Type.Missing, StringResourceDecoder.Decrypt("", 61295), Type.Missing);
                if (fieldType.HasValue)
                    range.Validation.ErrorMessage = fieldTypeFormulas[fieldType.Value];
                range.Validation.ShowInput = false;
                range.Validation.InCellDropdown = false;
            }

            static DataValidationWriter()
            {
                DefaultColorIndex = CodeResolver.Resolve(CodeResolverSource.Primary);
                AlternateColorIndex = CodeResolver.Resolve(CodeResolverSource.Alternate);

                Dictionary<FieldType, string> formulas = new Dictionary<FieldType, string>();
                formulas.Add(FieldType.SmallInteger, Properties.Resources.ValidationMessageSmallInteger);
                formulas.Add(FieldType.Integer, Properties.Resources.ValidationMessageInteger);
                formulas.Add(FieldType.Single, Properties.Resources.ValidationMessageSingle);
                formulas.Add(FieldType.Double, Properties.Resources.ValidationMessageDouble);
                formulas.Add(FieldType.String, Properties.Resources.ValidationMessageString);
                formulas.Add(FieldType.Date, Properties.Resources.ValidationMessageDate);
                formulas.Add(FieldType.OID, Properties.Resources.ValidationMessageOID);
                formulas.Add(FieldType.BigInteger, Properties.Resources.ValidationMessageBigInteger);
                formulas.Add(FieldType.DateOnly, Properties.Resources.ValidationMessageDate);
                formulas.Add(FieldType.TimeOnly, Properties.Resources.ValidationMessageDate);
                formulas.Add(FieldType.TimestampOffset, Properties.Resources.ValidationMessageDate);
                fieldTypeFormulas = formulas;
            }
        }
        #endregion

        #region Nested type: ExcelTableEntry
        /// <summary>
        /// Tracks a worksheet exported from an attribute table and the rows changed on it in Excel.
        /// </summary>
        internal class ExcelTableEntry
        {
            // The export helper that owns this entry.
            private ExcelExportHelper owner;
            // Excel application instance used for cell editing operations.
            private Microsoft.Office.Interop.Excel.Application? excelApplication;
            // The active Excel workbook containing the attribute table.
            private Workbook? workbook;
            // Row count of the worksheet's used range.
            private int firstRowIndex;
            // Column count of the worksheet's used range.
            private int lastRowIndex;
            // The name of the Excel worksheet holding the table.
            private readonly string sheetName;
            // List storing object IDs of the features exported from the attribute table.
            private readonly List<long> objectIds;
            // Indicates whether any rows have been changed.
            private bool changed;
            // The indices of the worksheet rows changed since the export.
            private HashSet<int>? pendingRowIndexes;

            /// <summary>
            /// Gets the name of the Excel worksheet holding the table.
            /// </summary>
            public ExcelTableEntry(ExcelExportHelper owner, Microsoft.Office.Interop.Excel.Application? excelApplication, Workbook? workbook, string sheetName, List<long> objectIds)
            {
                this.owner = owner;
                this.excelApplication = excelApplication;
                this.workbook = workbook;
                this.sheetName = sheetName;
                this.objectIds = objectIds;
            }

            public string SheetName => sheetName;

            /// <summary>
            /// Gets the list of feature object IDs (OIDs) exported from the attribute table.
            /// </summary>
            public List<long> ObjectIds => objectIds;

            /// <summary>
            /// Gets a value indicating whether any rows have been changed.
            /// </summary>
            public bool Changed
            {
                get => changed;
                private set => changed = value;
            }

            /// <summary>
            /// Gets the indices of the worksheet rows changed since the export.
            /// </summary>
            public HashSet<int>? PendingRowIndexes
            {
                get => pendingRowIndexes;
                private set => pendingRowIndexes = value;
            }

            /// <summary>
            /// Stores the row and column counts of the used range when a new range is selected in Excel.
            /// </summary>
            /// <param name="sheet">The worksheet containing the active selection.</param>
            /// <param name="target">The current selected Excel range.</param>
            private void CaptureRowBounds(object sheet, Range target)
            {
                firstRowIndex = target.Worksheet.UsedRange.Rows.Count;
                lastRowIndex = target.Worksheet.UsedRange.Columns.Count;
            }

            /// <summary>
            /// Handles worksheet change events to detect changes in the edited range.
            /// </summary>
            /// <param name="sheet">The worksheet containing the change.</param>
            /// <param name="target">The Excel range that has been modified.</param>
            private void RefreshValidationOnChange(object sheet, Range target)
            {
                UpdateRangeAndNotify(target);
            }

            /// <summary>
            /// Collects the rows touched by a change, follows inserted and deleted rows,
            /// and notifies the owner on the first change.
            /// </summary>
            /// <param name="target">The Excel range that has been modified.</param>
            private void UpdateRangeAndNotify(Range target)
            {
                if (owner.selectedRange == null || target?.Rows == null)
                    return;

                Worksheet worksheet = target.Worksheet;

                // Ignore changes made after columns were inserted or deleted.
                if (worksheet.UsedRange.Columns.Count != lastRowIndex)
                    return;

                // Ignore cell edits outside the table columns.
                if (target.Column > lastRowIndex)
                    return;

                HashSet<int> changedRows = new HashSet<int>();
                HashSet<int> removedRows = new HashSet<int>();
                worksheet.Calculate();

                foreach (Range row in target.Rows)
                    changedRows.Add(row.Row);

                // Rows have been inserted or deleted.
                if (firstRowIndex != worksheet.UsedRange.Rows.Count)
                {
                    HashSet<int>? pending = PendingRowIndexes;
                    if (pending != null)
                    {
                        if (firstRowIndex < worksheet.UsedRange.Rows.Count)
                        {
                            int insertedRow = target.Rows.Row + target.Rows.Count;
                            pending.Add(insertedRow);
                        }
                        else
                        {
                            List<int> pendingList = pending.ToList();
                            for (int i = 0; i < pendingList.Count; i++)
                            {
                                foreach (Range row in target.Rows)
                                {
                                    if (row.Row == pendingList[i])
                                        pending.Remove(pendingList[i]);

                                    if (row.Row < pendingList[i])
                                    {
                                        pending.Remove(pendingList[i]);
                                        pendingList[i]--;
                                        pending.Add(pendingList[i]);
                                    }

                                    if (row.Row > pendingList[i] && firstRowIndex > worksheet.UsedRange.Rows.Count)
                                        removedRows.Add(row.Row);
                                }
                            }
                        }
                    }

                    if (firstRowIndex > worksheet.UsedRange.Rows.Count)
                    {
                        foreach (Range row in target.Rows)
                            removedRows.Add(row.Row);
                    }
                }

                foreach (int removedRow in removedRows)
                    changedRows.Remove(removedRow);

                if (PendingRowIndexes == null)
                {
                    PendingRowIndexes = changedRows;
                    Changed = true;

                    // Notify the owner that the sheet has changed.
                    EventHandler? handler = owner.StateChanged;

                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
                else
                {
                    foreach (int changedRow in changedRows)
                        PendingRowIndexes.Add(changedRow);
                }

                // Update the tracked row count after the modification.
                firstRowIndex = worksheet.UsedRange.Rows.Count;
            }
        }
        #endregion

        #region Nested type: DisplayTableAdapter
        /// <summary>
        /// Holds the table of a map member that is exported to Excel.
        /// </summary>
        internal partial class DisplayTableAdapter
        {
            private readonly ArcGIS.Desktop.Mapping.IDisplayTable displayTable;
            private readonly Table table;
            private readonly bool isSpatial;
            private readonly ArcGIS.Core.Data.TableDefinition tableDefinition;
            private readonly string tableName;
        }
        #endregion
    }
}
