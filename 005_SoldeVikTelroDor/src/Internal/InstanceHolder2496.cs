namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2496
{
    public static bool fgqu(ExportOptions5 options) => options.IsFilled;
}
