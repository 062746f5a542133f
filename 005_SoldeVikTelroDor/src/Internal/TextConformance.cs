using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets an area parameter's value.
/// </summary>
internal static class TextConformance
{
    public static void SetIorDValue(AreaParameter parameter, double? value) => parameter.Area = value;
}
