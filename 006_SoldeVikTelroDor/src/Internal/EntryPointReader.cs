namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryPointReader
    {
        public static Point GetPoint(LayerEntry entry) => entry.Attributes;
    }
}
