using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder22012
{
    public static void dxze(IntValueParameter parameter, double? value) => parameter.Value = value;
}
