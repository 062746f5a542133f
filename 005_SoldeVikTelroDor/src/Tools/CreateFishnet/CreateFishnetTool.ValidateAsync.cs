/*
 * Validates one fishnet tool parameter per call, chosen by the parameter's name, and appends
 * errors and warnings to the log it was given, which it then returns. Output checks ask the
 * workspace parameter whether the output can be written. Row and column index field names are
 * required when enabled, and each is checked against the output dataset together with the other
 * index field. Cell heights and widths are checked only when their side mode is SIZE, and row and
 * column counts must be positive.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.CreateFishnet
{
    public sealed partial class CreateFishnetTool : ToolBase
    {
        /// <summary>
        /// Names with no case in the switch add nothing, so the log comes back as it was passed in.
        /// </summary>
        protected override async Task<IMessageLog> ValidateAsync(IParameter param, IMessageLog result)
        {
            switch (param.Name)
            {
                case nameof(OutputParameter):
                    // The workspace parameter judges whether the chosen output can be written; a
                    // false answer is an error.
                    if (await Parameters[nameof(OutputWorkspaceParameter)].IsOutputAvailableAsync(param) == false)
                        result.AddAndLogError(Resources.CreateFishnetValidateOutputErrorExists);
                    break;
                case nameof(ExtentParameter):
                    // Whatever message the envelope parameter reports for itself is passed
                    // straight to the log.
                    result.AddAndLogError(await ((EnvelopeParameter)param).GetValidationErrorAsync());
                    break;
                case nameof(RowIndexFieldParameter):
                    if (param.IsEnabled)
                    {
                        if (param.IsEmpty)
                        {
                            result.AddAndLogError(Resources.ToolValidateFieldNameRequired);
                            // Leaving the switch here skips the dataset check, so an empty name
                            // gives exactly one error.
                            break;
                        }
                        var rowOutput = (IDatasetSource)Parameters[nameof(OutputParameter)];
                        var rowField = (FieldParameter)Parameters[nameof(RowIndexFieldParameter)];
                        var rowOtherField = (FieldParameter)Parameters[nameof(ColumnIndexFieldParameter)];
                        var rowNewFields = new List<FieldDescriptor>();
                        // The column index field's name and type go into the list of new fields,
                        // so the row field is validated against them as well as against the output
                        // dataset.
                        if (rowField.IsEnabled && !rowField.IsEmpty)
                            rowNewFields.Add(new FieldDescriptor { Name = rowOtherField.Value, FieldType = rowOtherField.FieldType });
                        // The final true is passed on to the shared field validator; its effect
                        // lies in that validator.
                        FieldValidationUtils.ValidateNewField(result, rowField, rowOutput, rowNewFields, true);
                    }
                    break;
                case nameof(ColumnIndexFieldParameter):
                    if (param.IsEnabled)
                    {
                        if (param.IsEmpty)
                        {
                            result.AddAndLogError(Resources.ToolValidateFieldNameRequired);
                            break;
                        }
                        var colOutput = (IDatasetSource)Parameters[nameof(OutputParameter)];
                        var colField = (FieldParameter)Parameters[nameof(ColumnIndexFieldParameter)];
                        var colOtherField = (FieldParameter)Parameters[nameof(RowIndexFieldParameter)];
                        var colNewFields = new List<FieldDescriptor>();
                        if (colField.IsEnabled && !colField.IsEmpty)
                            colNewFields.Add(new FieldDescriptor { Name = colOtherField.Value, FieldType = colOtherField.FieldType });
                        FieldValidationUtils.ValidateNewField(result, colField, colOutput, colNewFields, true);
                        // The row index field depends on this one, so it is checked again
                        await colOtherField.RevalidateAsync();
                    }
                    break;
                case nameof(RectangleHeightParameter):
                    // A height is validated only when the side mode parameter is SIZE; in any
                    // other mode this case adds nothing.
                    if (((EnumValueParameter<RectangleSideParameter>)Parameters[nameof(RectangleSideParameter)]).Value == RectangleSideParameter.SIZE)
                    {
                        var heightParam = param as LinearUnitParameter;
                        // Empty, zero or negative heights, such as 0 or -5, are errors, but only
                        // while the parameter is enabled.
                        if (heightParam.IsEnabled && (heightParam.IsEmpty || heightParam.Value <= 0))
                            result.AddAndLogError(Resources.CreateFishnetValidateCellSizePositive);
                        // The unit check below runs even when the parameter is disabled; units
                        // ordered below Degree, other than Unknown, raise only a warning.
                        Units heightUnits = heightParam.Unit;
                        // Check if the current CRS is geographic while the size is given in linear units
                        if (IsGeographicCrs() && heightUnits < Units.Degree && heightUnits != Units.Unknown)
                            result.AddAndLogWarning(Resources.CreateFishnetValidateCrsGeographic);
                    }
                    break;
                case nameof(RectangleWidthParameter):
                    // Width uses its own side mode parameter, separate from the one for height.
                    if (((EnumValueParameter<RectangleSideParameter>)Parameters[nameof(RectangleWidthSideParameter)]).Value == RectangleSideParameter.SIZE)
                    {
                        var widthParam = param as LinearUnitParameter;
                        if (widthParam.IsEnabled && (widthParam.IsEmpty || widthParam.Value <= 0))
                            result.AddAndLogError(Resources.CreateFishnetValidateCellSizePositive);
                        Units widthUnits = widthParam.Unit;
                        // Check if the current CRS is geographic while the size is given in linear units
                        if (IsGeographicCrs() && widthUnits < Units.Degree && widthUnits != Units.Unknown)
                            result.AddAndLogWarning(Resources.CreateFishnetValidateCrsGeographic);
                    }
                    break;
                case nameof(RowsParameter):
                    {
                        var rowsParam = param as IntValueParameter;
                        // Row counts of zero or less, or an empty value, are errors while enabled;
                        // a count of 1 passes.
                        if (rowsParam.IsEnabled && (rowsParam.IsEmpty || rowsParam.Value <= 0))
                            result.AddAndLogError(Resources.CreateFishnetValidateCountPositive);
                    }
                    break;
                case nameof(ColsParameter):
                    {
                        var colsParam = param as IntValueParameter;
                        // Column counts follow the same rule as row counts.
                        if (colsParam.IsEnabled && (colsParam.IsEmpty || colsParam.Value <= 0))
                            result.AddAndLogError(Resources.CreateFishnetValidateCountPositive);
                    }
                    break;
            }
            // The same log object is returned, carrying any entries added above.
            return result;
        }
    }
}
