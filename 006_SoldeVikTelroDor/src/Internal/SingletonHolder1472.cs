using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1472
    {
        public static IEnumerator<DataRecord> Invoke(IEnumerable<DataRecord> records) => records.GetEnumerator();
    }
}
