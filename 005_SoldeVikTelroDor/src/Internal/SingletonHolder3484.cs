namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3484
{
    public static bool fflm(ExportOptions4 settings) => settings.HasM;
}
