using System;

namespace SoldeVik.Algorithms.Core
{

    /// <summary>Represents errors that occur due to the inner workings of the Algorithms library.</summary>
    public class XTAlgorithmException : Exception
    {
        private string _message = string.Empty;

        /// <summary>Initializes a new instance of the XTAlgorithmException class with a specified error code.</summary>
        /// <param name="errorCode">The non-zero int that represents the error. For possible values, see error codes.</param>
        public XTAlgorithmException(int errorCode) : base(string.Empty)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>Initializes a new instance of the XTAlgorithmException class with a specified error code and
        /// error message.</summary>
        /// <param name="errorCode">The non-zero int that represents the error. For possible values, see error codes.</param>
        /// <param name="message">The message that describes the error.</param>
        public XTAlgorithmException(int errorCode, string message) : base(message)
        {
            this.ErrorCode = errorCode;
            _message = message;
        }

        /// <summary>Initializes a new instance of the XTAlgorithmException class with a specified error code and
        /// a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="errorCode">The non-zero int that represents the error. For possible values, see error codes.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the
        /// <paramref name="innerException" /> parameter is not a null reference, the current exception is raised in
        /// catch block that handles the inner exception.</param>
        public XTAlgorithmException(int errorCode, Exception innerException) : base(string.Empty, innerException)
        {
            this.ErrorCode = errorCode;
        }

        /// <summary>Initializes a new instance of the XTAlgorithmException class with a specified error code, error
        /// message, and a reference to the inner exception that is the cause of this exception.</summary>
        /// <param name="errorCode">The non-zero int that represents the error. For possible values, see error codes.</param>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the
        /// <paramref name="innerException" /> parameter is not a null reference, the current exception is raised in
        /// catch block that handles the inner exception.</param>
        public XTAlgorithmException(int errorCode, string message,
            System.Exception innerException) : base(message, innerException)
        {
            this.ErrorCode = errorCode;
            _message = message;
        }

        /// <summary>The non-zero int that represents the error. For possible values, see error codes.</summary>
        public int ErrorCode { get; }

        /// <summary>The error message.</summary>
        public override string Message
        {
            get { return _message; }
        }

        /// <summary>Updates the message for this exception.</summary>
        /// <param name="message">New Error message.</param>
        public void UpdateMessage(string message)
        {
            _message = message;
        }
    }
}
