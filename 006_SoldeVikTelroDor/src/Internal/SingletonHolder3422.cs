using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder3422
    {
        public static Type sps(object value) => value.GetType();
    }
}
