namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryFactory
    {
        public static LayerEntry Create() => new LayerEntry();
    }
}
