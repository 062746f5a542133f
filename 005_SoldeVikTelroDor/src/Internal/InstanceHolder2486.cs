namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2486
{
    public static bool fgqs(ExportOptions5 options) => options.IsClosed;
}
