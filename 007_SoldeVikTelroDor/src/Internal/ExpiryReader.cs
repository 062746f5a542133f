using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ExpiryReader
{
    public static DateTime? fwx(LicenseRecord record) => record.ExpirationDate;
}
