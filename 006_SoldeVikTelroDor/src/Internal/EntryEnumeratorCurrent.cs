using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EntryEnumeratorCurrent
    {
        public static LayerEntry Get(IEnumerator<LayerEntry> enumerator) => enumerator.Current;
    }
}
