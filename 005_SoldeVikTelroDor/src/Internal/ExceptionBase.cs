using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Base of the part's own exceptions (user cancel, missing or bad parameters).
    /// </summary>
    public abstract class ExceptionBase : Exception
    {
        protected ExceptionBase()
        {
        }

        protected ExceptionBase(string message) : base(message)
        {
        }

        protected ExceptionBase(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
