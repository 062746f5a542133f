using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryListFactory
    {
        public static List<LayerEntry> Create(int capacity) => new List<LayerEntry>(capacity);
    }
}
