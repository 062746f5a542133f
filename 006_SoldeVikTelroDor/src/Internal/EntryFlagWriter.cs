namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryFlagWriter
    {
        public static void SetInside(LayerEntry entry, bool inside) => entry.IsVisible = inside;
    }
}
