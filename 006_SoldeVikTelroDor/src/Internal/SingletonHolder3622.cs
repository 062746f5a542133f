using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3622
    {
        public static void srg(List<LicenseInfo2> list, LicenseInfo2 item) => list.Add(item);
    }
}
