using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder005
    {
        public static DateTime? tfg(DataRecord record) => LicenseChecker2.GetExpiryDate(record);
    }
}
