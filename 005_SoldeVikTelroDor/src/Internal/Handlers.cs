/*
 * Callback contracts for disposal, URI opening, object visiting and validation, plus delegates for
 * value changes and progress.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IDisposableHandler
	{
		void Dispose(IDisposable disposable);
	}

	internal interface IUriHandler
	{
		void Open(Uri uri);
	}

	internal interface IObjectVisitor
	{
		void Visit(object element);
	}

	internal interface IEntryCollection
	{
		ICollection<WeakExtensionCache.ExtensionRecord> Entries { get; }
	}

	public interface IValidatable2
	{
		void Validate();
	}

	internal delegate void ValueChangedHandler<in THost, in TValue>(THost host, TValue oldValue, TValue newValue);

	internal delegate void ProgressHandler<in TSender, in TArgs>(TSender sender, TArgs args);

	/// <summary>
	/// ProgressCallback and ProgressCallbackOptional have the same signature but are different
	/// delegate types, so they cannot be used in place of each other.
	/// </summary>
	internal delegate bool ProgressCallback(int percents);

	internal delegate bool ProgressCallbackOptional(int percents);
}
