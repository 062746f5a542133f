using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder064
    {
        public static TimeSpan tjw(LicenseChecker2 checker) => checker.RemainingTime;
    }
}
