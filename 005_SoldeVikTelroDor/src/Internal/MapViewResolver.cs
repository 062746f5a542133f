using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class MapViewResolver
{
    public static T Resolve<T>(object layer) where T : MapMember => (layer as IValueWrapper<MapMember>)?.Value as T;
}
