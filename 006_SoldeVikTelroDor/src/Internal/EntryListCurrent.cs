using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryListCurrent
    {
        public static LayerEntry Get(ref List<LayerEntry>.Enumerator enumerator) => enumerator.Current;
    }
}
