/*
 * An exception that carries an integer error code next to its text. Message is served from a
 * private field rather than from the base class, so UpdateMessage can replace the text after
 * construction.
 */
using System;

namespace SoldeVik.TelroDor.Internal;

internal sealed class EngineException : Exception
{
    private readonly int errorCode;

    private string message = string.Empty;

    // Named by the first commit and held by no file: its text is unknown (null).
    public const string UnknownErrorMessage = null;

    public int ErrorCode => errorCode;

    /// <summary>
    /// Constructors that take no message leave this as an empty string, and after UpdateMessage it
    /// may differ from the text given to the base class.
    /// </summary>
    public override string Message => message;

    public EngineException(int errorCode)
        : base(string.Empty)
    {
        this.errorCode = errorCode;
    }

    public EngineException(int errorCode, string message)
        : base(message)
    {
        this.errorCode = errorCode;
        this.message = message;
    }

    public EngineException(int errorCode, Exception innerException)
        : base(string.Empty, innerException)
    {
        this.errorCode = errorCode;
    }

    public EngineException(int errorCode, string message, Exception innerException)
        : base(message, innerException)
    {
        this.errorCode = errorCode;
        this.message = message;
    }

    public void UpdateMessage(string message)
    {
        this.message = message;
    }
}
