namespace SoldeVik.TelroDor.Internal
{
    internal static class EntrySizeReader
    {
        public static Size GetSize(LayerEntry entry) => entry.Geometry;
    }
}
