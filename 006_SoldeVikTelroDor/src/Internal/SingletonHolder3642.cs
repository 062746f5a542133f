using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3642
    {
        public static LicenseInfo2[] srk(List<LicenseInfo2> list) => list.ToArray();
    }
}
