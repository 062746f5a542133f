/*
 * Abstracts editable text with a selection range. It raises cancelable preview events before a
 * change and plain notification events after a change, each for any change and for user changes.
 */
using System;
using System.ComponentModel;

namespace SoldeVik.TelroDor.UI.View
{
	public interface ITextSource
	{
		string Text { get; set; }

		int SelectionStart { get; set; }

		int SelectionLength { get; set; }

		/// <summary>
		/// CancelEventArgs gives handlers a Cancel flag for the pending text change.
		/// </summary>
		event EventHandler<CancelEventArgs> PreviewTextChanged;

		event EventHandler<CancelEventArgs> PreviewTextChangedByUserInteraction;

		event EventHandler TextChanged;

		event EventHandler<TextChangedByUserInteractionEventArgs> TextChangedByUserInteraction;

		event EventHandler SelectionChanged;

		void Clear();
	}
}
