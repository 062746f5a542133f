using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryListEnumerator
    {
        public static List<LayerEntry>.Enumerator GetEnumerator(List<LayerEntry> entries) => entries.GetEnumerator();
    }
}
