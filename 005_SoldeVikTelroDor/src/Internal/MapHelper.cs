using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The path of the data a map member (layer or standalone table) shows, as a dropped item's path (run on the host's thread).
/// </summary>
internal static class MapHelper
{
    public static string FindLayerURI(MapMember mapMember)
    {
        var path = (mapMember as IDisplayTable)?.GetTable()?.GetPath();
        return path == null ? null : path.IsAbsoluteUri ? path.LocalPath : path.OriginalString;
    }
}
