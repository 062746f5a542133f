using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder5224
    {
        public static DataException xxc(int errorCode, Exception innerException) => new DataException(errorCode, innerException);
    }
}
