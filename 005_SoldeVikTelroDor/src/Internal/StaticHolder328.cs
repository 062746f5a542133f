using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a parameter's field type is fixed.
/// </summary>
internal static class StaticHolder328
{
    public static bool cwww(ParameterDescription description) => description.IsFieldTypeHardSpecified;
}
