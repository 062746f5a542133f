using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SchemaEnumeratorCurrent
    {
        public static Schema GetCurrent(ref List<Schema>.Enumerator enumerator) => enumerator.Current;
    }
}
