namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryRecordConverter
    {
        public static NativeGeometry ToGeometry(GeometryRecord record) => record.Geometry;
    }
}
