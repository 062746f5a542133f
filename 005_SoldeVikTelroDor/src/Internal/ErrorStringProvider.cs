using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The messages FieldValidation gives for a field name that fails validation: the part's resources that the schema window reads
/// for the same errors (absent here: null); the messages no resource names are hidden (null).
/// </summary>
internal static class ErrorStringProvider
{
    public static string ReservedWord() => ModifyTableResources.FieldDefinition_NameIsSqlReserved;

    public static string InvalidLength() => ModifyTableResources.FieldDefinition_NameIsTooLong;

    public static string DuplicatedNewField() => ModifyTableResources.FieldDefinition_NameIsDuplicated;

    public static string InvalidPrefix() => null;

    public static string DuplicatedUneditableField() => null;

    public static string DuplicatedHiddenField() => null;

    public static string DuplicatedSuffixedField() => null;

    public static string InvalidCharacter() => ModifyTableResources.FieldDefinition_NameWithInvalidChars;

    public static string CustomError(FieldValidation validation) => validation.Message;

    public static string SuffixedName(string suffix, string name) => null;
}
