using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field type a field parameter asks for.
/// </summary>
internal static class vvu
{
    public static FieldType drrq(FieldParameter parameter) => parameter.FieldType;
}
