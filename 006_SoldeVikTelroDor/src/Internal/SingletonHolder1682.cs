using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1682
    {
        public static bool Invoke(Guid left, Guid right) => left == right;
        public static bool sch(Guid left, Guid right) => left == right;
    }
}
