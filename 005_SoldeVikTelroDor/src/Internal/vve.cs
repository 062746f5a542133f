namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the field exists with another type.
/// </summary>
internal static class vve
{
    public static bool drqk(FieldValidation validation) => validation.IsTypeChanged;
}
