/*
 * A failure of the native engine, with its error code.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DataException : Exception
    {
        public DataException(int errorCode, Exception innerException)
            : base(innerException?.Message, innerException)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }
}
