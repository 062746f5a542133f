using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3492
    {
        public static List<LicenseInfo2> sqg() => new List<LicenseInfo2>();
    }
}
