using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3682
    {
        public static DateTime srs(double value) => DateTime.FromOADate(value);
    }
}
