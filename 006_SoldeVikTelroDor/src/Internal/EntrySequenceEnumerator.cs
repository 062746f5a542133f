using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntrySequenceEnumerator
    {
        public static IEnumerator<LayerEntry> GetEnumerator(IEnumerable<LayerEntry> entries) => entries.GetEnumerator();
    }
}
