namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryItemsReader
    {
        public static Point[] ygw(NativeGeometry geometry) => geometry.Points;

        public static Point[] GetPoints(NativeGeometry geometry) => geometry.Points;
    }
}
