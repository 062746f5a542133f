using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder0743
    {
        public static InvalidDataException CreateException(string message, Exception innerException) => new InvalidDataException(message, innerException);
    }
}
