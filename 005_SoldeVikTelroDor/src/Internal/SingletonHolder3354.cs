namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3354
{
    public static bool ffkm(ExportOptions4 settings) => settings.HasCurves;
}
