namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryExtentReader
    {
        public static Envelope2 GetExtent(LayerEntry entry) => entry.Identifier;
    }
}
