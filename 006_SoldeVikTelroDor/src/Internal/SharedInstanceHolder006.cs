using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder006
    {
        public static DateTime? tfi(DataRecord record) => LicenseChecker2.GetActivationDate(record);
    }
}
