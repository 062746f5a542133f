namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryExtentWriter
    {
        public static void SetExtent(LayerEntry entry, Envelope2 extent) => entry.Identifier = extent;
    }
}
