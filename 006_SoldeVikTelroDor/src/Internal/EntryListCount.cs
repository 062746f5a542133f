using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryListCount
    {
        public static int Get(List<LayerEntry> entries) => entries.Count;
    }
}
