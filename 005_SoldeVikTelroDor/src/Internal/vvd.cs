namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the validation changed the field's domain.
/// </summary>
internal static class vvd
{
    public static bool drqi(FieldValidation validation) => validation.IsDomainChanged;
}
