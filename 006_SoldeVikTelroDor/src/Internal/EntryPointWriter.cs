namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryPointWriter
    {
        public static void SetPoint(LayerEntry entry, Point point) => entry.Attributes = point;
    }
}
