namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3474
{
    public static bool fflk(ExportOptions4 settings) => settings.HasZ;
}
