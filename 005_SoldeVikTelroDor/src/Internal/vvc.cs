namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the validation renamed the field.
/// </summary>
internal static class vvc
{
    public static bool drqg(FieldValidation validation) => validation.IsRenamed;
}
