using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryListAdd
    {
        public static void Add(List<LayerEntry> entries, LayerEntry entry) => entries.Add(entry);
    }
}
