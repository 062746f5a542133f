namespace SoldeVik.TelroDor.Internal;

internal sealed partial class MapUtilities
{
    /// <summary>Gets the executable path of the globe program registered on this machine</summary>
    private static string GetArcGISEarth() => ReadRegisteredAppPath("ArcGISEarth");

    /// <summary>Gets the executable path of Google Earth Pro</summary>
    private static string GetGoogleEarth() => InstallPathLocator.ResolveInstallDirectory();
}
