namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The name a component's statistics are kept under.
/// </summary>
internal static class InstanceHolder01011
{
    public static string GetStatisticsName(IDisplayable component) => component?.Name;
}
