namespace SoldeVik.TelroDor.Internal
{
    internal static class EntrySizeWriter
    {
        public static void SetSize(LayerEntry entry, Size size) => entry.Geometry = size;
    }
}
