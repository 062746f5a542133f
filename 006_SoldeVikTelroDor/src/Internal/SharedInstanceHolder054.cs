using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder054
    {
        public static Guid tjc(DataRecord record) => LicenseChecker2.GetGuid(record);
    }
}
