namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryKeyReader
    {
        public static int ygs(NativeGeometry geometry) => geometry.PointCount;
    }
}
