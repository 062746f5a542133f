namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the validation changed the field's length.
/// </summary>
internal static class vvg
{
    public static bool drqo(FieldValidation validation) => validation.IsLengthChanged;
}
