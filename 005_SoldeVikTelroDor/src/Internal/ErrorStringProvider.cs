namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The messages FieldValidation gives for a field name that fails validation.
/// </summary>
internal static class ErrorStringProvider
{
    public static string ReservedWord() => "The field name is a reserved word.";

    public static string InvalidLength() => "The field name is empty or too long.";

    public static string DuplicatedNewField() => "A new field has the name of another field.";

    public static string InvalidPrefix() => "The field is renamed to the name of another field.";

    public static string DuplicatedUneditableField() => "The field name is taken by a field that can't be edited.";

    public static string DuplicatedHiddenField() => "The field name is taken by a hidden field.";

    public static string DuplicatedSuffixedField() => "The field name is taken by another field; a suffix is added.";

    public static string InvalidCharacter() => "The field name holds characters that aren't allowed.";

    public static string CustomError(FieldValidation validation) => validation.Message;

    public static string SuffixedName(string suffix, string name) => string.Format("The field is named '{1}' (suffix '{0}').", suffix, name);
}
