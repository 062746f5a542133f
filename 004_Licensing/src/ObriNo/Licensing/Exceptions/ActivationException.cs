/*
 * Thrown when the licence server refuses an activation; the message is the error's text.
 */
namespace ObriNo.Licensing.Exceptions
{
    using System;
    using global::Licensing;
    using ObriNo.Licensing.Core;

    public sealed class ActivationException : Exception
    {
        public ActivationException(ActivationError error) : base(ErrorMessages.Get(error))
        {
            this.Error = error;
        }

        public ActivationError Error { get; }
    }
}
