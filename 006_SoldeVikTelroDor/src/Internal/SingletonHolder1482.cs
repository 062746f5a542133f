using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1482
    {
        public static DataRecord Invoke(IEnumerator<DataRecord> enumerator) => enumerator.Current;
    }
}
