using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field type a parameter's description asks for.
/// </summary>
internal static class StaticHolder327
{
    public static FieldType cwwu(ParameterDescription description) => description.FieldType;
}
