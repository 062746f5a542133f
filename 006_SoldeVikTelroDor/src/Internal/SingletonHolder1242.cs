using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1242
    {
        public static bool Invoke(DateTime left, DateTime right) => left > right;
    }
}
