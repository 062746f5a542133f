/*
 * Error event data holding a title and a message, plus an exception only when the three-argument
 * constructor is used. None of these values can change after construction.
 */
using System;

namespace SoldeVik.TelroDor.Internal;
internal sealed class ErrorEventArgs : EventArgs
{
	public string Title
	{
		get;
		private set;
	}

	public string Message
	{
		get;
		private set;
	}

	public Exception InnerException
	{
		get;
		private set;
	}

	public ErrorEventArgs(string title, string message)
	{
		Title = title;
		Message = message;
	}

	public ErrorEventArgs(string title, string message, Exception exception)
		: this(title, message)
	{
		InnerException = exception;
	}
}
