namespace SoldeVik.TelroDor.Internal
{
    internal static class PlacemarkGeometryAccessor
    {
        public static Geometry2 GetGeometry(Placemark placemark) => placemark.Shape;
    }
}
