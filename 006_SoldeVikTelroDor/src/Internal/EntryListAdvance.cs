using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryListAdvance
    {
        public static bool MoveNext(ref List<LayerEntry>.Enumerator enumerator) => enumerator.MoveNext();
    }
}
