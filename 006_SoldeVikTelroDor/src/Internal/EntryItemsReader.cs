namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryItemsReader
    {

        public static Point[] GetPoints(NativeGeometry geometry) => geometry.Points;
    }
}
