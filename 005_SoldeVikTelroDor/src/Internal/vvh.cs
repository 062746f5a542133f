namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The error of a field's validation (null when valid).
/// </summary>
internal static class vvh
{
    public static string drqq(FieldValidation validation, bool existing) => validation.IsValid ? null : validation.Message;
}
