namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The title of the Near tool's distance page (method and units).
/// </summary>
internal static class SingletonHolder1678
{
    public static string GetTitle() => UI.Properties.Resources.NearOptionsPage_DistanceUnits;
}
