using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4792
    {
        public static void tag(List<DelegateBridge.LocalEntry> entries, DelegateBridge.LocalEntry entry) => entries.Add(entry);
    }
}
