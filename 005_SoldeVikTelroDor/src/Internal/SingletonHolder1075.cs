using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The active map view.
/// </summary>
internal static class SingletonHolder1075
{
    public static MapView cnob() => MapView.Active;
}
