namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the field is a new one.
/// </summary>
internal static class vvf
{
    public static bool drqm(FieldValidation validation) => validation.IsNew;
}
