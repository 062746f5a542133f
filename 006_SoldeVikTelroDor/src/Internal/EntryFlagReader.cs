namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryFlagReader
    {
        public static bool IsInside(LayerEntry entry) => entry.IsVisible;
    }
}
