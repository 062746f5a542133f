using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryListItem
    {
        public static LayerEntry Get(List<LayerEntry> entries, int index) => entries[index];
    }
}
