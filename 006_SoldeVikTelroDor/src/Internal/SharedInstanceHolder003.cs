using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder003
    {
        public static TimeSpan tfc(DataRecord record) => LicenseChecker2.GetTimeSpan(record);
    }
}
