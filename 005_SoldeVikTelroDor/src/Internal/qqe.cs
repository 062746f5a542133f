using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class qqe
{
    public static double? dhht(IntValueParameter parameter) => parameter.Value;
}
