namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryRecordGetter
    {
        public static NativeGeometry GetGeometry(GeometryRecord record) => record.Geometry;
    }
}
