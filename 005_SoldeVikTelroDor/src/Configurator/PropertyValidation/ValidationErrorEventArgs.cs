/*
 * Event data for a failed property validation: the name of the property, a message and, when one
 * caused it, the exception.
 */
using System;

namespace SoldeVik.TelroDor.Configurator.PropertyValidation
{
    public class ValidationErrorEventArgs : EventArgs
    {
		public string PropertyName { get; private set; }

		public string Message { get; private set; }

        public Exception Exception { get; private set; }

        public ValidationErrorEventArgs(string propertyName, string message)
        {
            PropertyName = propertyName;
            Message = message;
        }

        /// <summary>
        /// Sets the name and message through the two-argument constructor, then adds the exception.
        /// </summary>
        public ValidationErrorEventArgs(string propertyName, string message, Exception exception)
            : this(propertyName, message)
        {
			Exception = exception;
        }
    }
}
