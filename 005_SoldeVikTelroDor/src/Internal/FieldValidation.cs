/*
 * Holds the outcome of validating one field: the error kind, the proposed and existing field, the
 * corrected name and change flags, and turns it into a user-facing message. IsValid depends only
 * on Error. GetErrorMessage picks the text from Error and, for duplicated names, from the flags in
 * a fixed order of precedence. It then appends a suffixed-name note when IsLengthChanged is set,
 * so callers must set the flags before asking for the message.
 */
using System;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Fields;

namespace SoldeVik.TelroDor.Internal;

public sealed class FieldValidation
{
    public bool IsValid => Error == FieldValidationErrorType.NoError;

    public FieldValidationErrorType Error { get; set; }

    public FieldDescriptor Field { get; set; }

    public FieldDescriptor ExistingField { get; set; }

    public string ValidFieldName { get; set; }

    public bool IsNew { get; set; }

    public bool IsRenamed { get; set; }

    public bool IsDomainChanged { get; set; }

    public bool IsTypeChanged { get; set; }

    public bool IsLengthChanged { get; set; }

    public string Message { get; set; }

    private bool IsNameChanged
    {
        get
        {
            var originalName = ExistingField?.Name ?? string.Empty;

            // Nulls count as empty and case is ignored, so "Road" against "ROAD" is no change, and
            // so is an absent existing field with no valid name.
            return !String.Equals(originalName, ValidFieldName ?? string.Empty, StringComparison.InvariantCultureIgnoreCase);
        }
    }

    /// <summary>
    /// fromSchema only matters for a duplicated name that reaches the last branch, where true
    /// leaves the message empty.
    /// </summary>
    public string GetErrorMessage(bool fromSchema = false)
    {
        if (IsValid)
            return string.Empty;

        string str = string.Empty;

        switch (Error)
        {
            case FieldValidationErrorType.SqlReservedWord:
                str = ErrorStringProvider.ReservedWord();
                break;
            case FieldValidationErrorType.InvalidNameLength:
                str = ErrorStringProvider.InvalidLength();
                break;
            case FieldValidationErrorType.DuplicatedName:
                // The first matching flag wins: IsNew, then IsRenamed, then the unchanged-name
                // checks. With IsNew and IsRenamed both true you get the new-field text, and if no
                // branch matches the text stays empty.
                if (IsNew)
                    str = ErrorStringProvider.DuplicatedNewField();
                else if (IsRenamed)
                    str = ErrorStringProvider.InvalidPrefix();
                else if (!IsNameChanged && (ExistingField == null || !ExistingField.IsEditable))
                    str = ErrorStringProvider.DuplicatedUneditableField();
                else if (!IsNameChanged && !IsDomainChanged)
                    str = ErrorStringProvider.DuplicatedHiddenField();
                else if (!fromSchema)
                    str = ErrorStringProvider.DuplicatedSuffixedField();
                break;
            case FieldValidationErrorType.InvalidCharacter:
                str = ErrorStringProvider.InvalidCharacter();
                break;
            case FieldValidationErrorType.Custom:
                str = ErrorStringProvider.CustomError(this);
                break;
        }

        // The suffix note is added only to non-empty text, so an Error without a case or an
        // unmatched duplicate returns empty text even when IsLengthChanged is set.
        if ( !string.IsNullOrEmpty(str) )
        {
            if (IsLengthChanged)
                str += $"{Environment.NewLine}{ErrorStringProvider.SuffixedName(Configuration.DisplayFieldSuffix, ValidFieldName)}";
        }

        return str;
    }
}
