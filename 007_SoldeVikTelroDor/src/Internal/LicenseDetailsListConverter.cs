using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsListConverter
{
    public static LicenseDetails[] ToArray(List<LicenseDetails> items) => items.ToArray();
}
