using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1112
    {
        public static Guid Invoke(DataSource source) => source.GetId();
    }
}
