namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// New field validation options.
/// </summary>
internal static class vuy
{
    public static FieldNameValidator.Options drpy() => new FieldNameValidator.Options();
}
