using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsListFactory
{
    public static List<LicenseDetails> Create() => new List<LicenseDetails>();
}
