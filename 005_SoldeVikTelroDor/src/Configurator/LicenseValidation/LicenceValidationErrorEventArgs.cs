/*
 * Event data for a licence validation failure: a message and, optionally, the exception that
 * caused it, which defaults to null.
 */
using System;

namespace SoldeVik.TelroDor.Configurator.LicenseValidation
{
    public class LicenceValidationErrorEventArgs : EventArgs
    {
        public string Message { get; private set; }
        public Exception Exception { get; private set; }

        public LicenceValidationErrorEventArgs(string message, Exception exception = null)
        {
            Message = message;
            Exception = exception;
        }
    }
}
