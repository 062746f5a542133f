using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder102
    {
        public static DateTime? tmu(LicenseChecker2 checker) => checker.ExpiryDate;
    }
}
