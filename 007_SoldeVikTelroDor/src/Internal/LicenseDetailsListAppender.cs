using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class LicenseDetailsListAppender
{
    public static void Add(List<LicenseDetails> items, LicenseDetails item) => items.Add(item);
}
