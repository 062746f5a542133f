using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1092
    {
        public static void Invoke(DataSource source, string name, byte[] data, IntPtr scope) => source.Save(name, data, scope);
    }
}
