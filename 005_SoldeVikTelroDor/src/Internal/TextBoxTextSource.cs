/*
 * Wraps a WPF TextBox as an ITextSource: it passes its text and selection through and re-raises
 * the box's changes as its own events. Text assigned through the interface is queued in
 * pendingTexts, so when the box reports a change OnTextBoxTextChanged can tell a programmatic
 * change from one the user made. Each text change raises PreviewTextChanged and then TextChanged.
 * Only changes not matched in the queue also raise the cancelable
 * PreviewTextChangedByUserInteraction and then TextChangedByUserInteraction, which carry the text
 * and selection recorded after the last completed change. The constructor subscribes to the box
 * and Dispose unsubscribes, so Dispose must be called to detach.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TextBoxTextSource :
      ITextSource,
      IDisposable
    {
        /// <summary>
        /// Snapshot of the box text after the last change that ran to completion in
        /// OnTextBoxTextChanged; it is reported as OldText to user-interaction handlers.
        /// </summary>
        private string previousText;
        /// <summary>
        /// This and previousSelectionLength are refreshed at the end of a completed text change and
        /// also whenever the selection is set through the interface, but not on ordinary selection
        /// changes in the box.
        /// </summary>
        private int previousSelectionStart;
        private int previousSelectionLength;
        /// <summary>
        /// Texts assigned through ITextSource.Text whose TextChanged notification has not yet been
        /// matched, oldest first.
        /// </summary>
        private List<string> pendingTexts = new List<string>();
        private TextBox textBox;
        private EventHandler<CancelEventArgs> previewTextChanged;

        public event EventHandler<CancelEventArgs> PreviewTextChanged
        {
            // Every event accessor here uses the same lock-free loop: read the current delegate,
            // build the combined one, and store it with CompareExchange only if the field still
            // holds what was read, retrying otherwise, so concurrent subscribers are not lost.
            add
            {
                EventHandler<CancelEventArgs> eventHandler1 = previewTextChanged;
                EventHandler<CancelEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<CancelEventArgs> eventHandler3 = (EventHandler<CancelEventArgs>)Delegate.Combine((Delegate)eventHandler2, (Delegate)value);
                    // CompareExchange returns the value it found; if that differs from
                    // eventHandler2, another thread changed the field and the loop retries from
                    // that newer value.
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler<CancelEventArgs>>(ref previewTextChanged, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            // Same retry loop using Delegate.Remove; removing a handler that is not subscribed
            // leaves the list unchanged.
            remove
            {
                EventHandler<CancelEventArgs> eventHandler1 = previewTextChanged;
                EventHandler<CancelEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<CancelEventArgs> eventHandler3 = (EventHandler<CancelEventArgs>)Delegate.Remove((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler<CancelEventArgs>>(ref previewTextChanged, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        private EventHandler textChanged;

        public TextBoxTextSource(TextBox textBox)
        {
            if (textBox == null)
                throw new ArgumentNullException("");
            this.textBox = textBox;
            // The selection snapshots start at 0, so the first user change reports an old
            // selection of 0 and 0 unless the selection was set through the interface first.
            this.previousText = textBox.Text;
            // These subscriptions let the box hold a reference to this object until Dispose
            // removes them.
            textBox.TextChanged += new TextChangedEventHandler(this.OnTextBoxTextChanged);
            textBox.SelectionChanged += new RoutedEventHandler(this.OnTextBoxSelectionChanged);
        }

        string SoldeVik.TelroDor.UI.View.ITextSource.Text
        {
            get
            {
                return this.textBox.Text;
            }
            set
            {
                // Only a real change is queued; an entry that no TextChanged consumes would stay
                // in the list and could later make a user edit back to that same text count as
                // programmatic.
                if (this.textBox.Text != value)
                {
                    // Queued before the assignment so the entry is already in the list when the
                    // box reports the change and OnTextBoxTextChanged looks it up.
                    this.pendingTexts.Add(value);
                    this.textBox.Text = value;
                }
            }
        }

        int SoldeVik.TelroDor.UI.View.ITextSource.SelectionStart
        {
            get
            {
                return this.textBox.SelectionStart;
            }
            set
            {
                this.textBox.SelectionStart = value;
                // Recording the value as the snapshot means the next user-interaction event
                // reports this selection as its old one.
                this.previousSelectionStart = value;
            }
        }

        int SoldeVik.TelroDor.UI.View.ITextSource.SelectionLength
        {
            get
            {
                return this.textBox.SelectionLength;
            }
            set
            {
                this.textBox.SelectionLength = value;
                // Same as SelectionStart: the assigned length becomes the old length reported by
                // the next user-interaction event.
                this.previousSelectionLength = value;
            }
        }

        public event EventHandler TextChanged
        {
            add
            {
                EventHandler eventHandler1 = textChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler eventHandler3 = (EventHandler)Delegate.Combine((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref textChanged, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler1 = textChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler eventHandler3 = (EventHandler)Delegate.Remove((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref textChanged, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        private EventHandler selectionChanged;

        public event EventHandler SelectionChanged
        {
            add
            {
                EventHandler eventHandler1 = selectionChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler eventHandler3 = (EventHandler)Delegate.Combine((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref selectionChanged, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler1 = selectionChanged;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler eventHandler3 = (EventHandler)Delegate.Remove((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref selectionChanged, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        public event EventHandler<TextChangedByUserInteractionEventArgs> TextChangedByUserInteraction
        {
            add
            {
                EventHandler<TextChangedByUserInteractionEventArgs> eventHandler1 = textChangedByUserInteraction;
                EventHandler<TextChangedByUserInteractionEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<TextChangedByUserInteractionEventArgs> eventHandler3 = (EventHandler<TextChangedByUserInteractionEventArgs>)Delegate.Combine((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler<TextChangedByUserInteractionEventArgs>>(ref textChangedByUserInteraction, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            remove
            {
                EventHandler<TextChangedByUserInteractionEventArgs> eventHandler1 = textChangedByUserInteraction;
                EventHandler<TextChangedByUserInteractionEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<TextChangedByUserInteractionEventArgs> eventHandler3 = (EventHandler<TextChangedByUserInteractionEventArgs>)Delegate.Remove((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler<TextChangedByUserInteractionEventArgs>>(ref textChangedByUserInteraction, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        private EventHandler<TextChangedByUserInteractionEventArgs> textChangedByUserInteraction;

        public event EventHandler<CancelEventArgs> PreviewTextChangedByUserInteraction
        {
            add
            {
                EventHandler<CancelEventArgs> eventHandler1 = previewTextChangedByUserInteraction;
                EventHandler<CancelEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<CancelEventArgs> eventHandler3 = (EventHandler<CancelEventArgs>)Delegate.Combine((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler<CancelEventArgs>>(ref previewTextChangedByUserInteraction, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
            remove
            {
                EventHandler<CancelEventArgs> eventHandler1 = previewTextChangedByUserInteraction;
                EventHandler<CancelEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler1;
                    EventHandler<CancelEventArgs> eventHandler3 = (EventHandler<CancelEventArgs>)Delegate.Remove((Delegate)eventHandler2, (Delegate)value);
                    eventHandler1 = System.Threading.Interlocked.CompareExchange<EventHandler<CancelEventArgs>>(ref previewTextChangedByUserInteraction, eventHandler3, eventHandler2);
                }
                while (eventHandler1 != eventHandler2);
            }
        }

        private EventHandler<CancelEventArgs> previewTextChangedByUserInteraction;

        private void OnTextBoxTextChanged(object a, TextChangedEventArgs b)
        {
            // Stays true, marking the change as made by the user, unless the current text is found
            // in the queue.
            bool flag = true;
            // A hit means the change came from the Text setter. Example: with queue ["a","b"] and
            // box text "b", the index is 1, both entries are removed and the change is
            // programmatic; with box text "a", only "a" is removed and "b" stays queued for its
            // own notification.
            int index1 = this.pendingTexts.IndexOf(this.textBox.Text);
            if (this.pendingTexts.Count > 0 && index1 >= 0)
            {
                flag = false;
                this.pendingTexts.RemoveRange(0, index1 + 1);
            }
            CancelEventArgs e = new CancelEventArgs();
            this.RaisePreviewTextChanged(e);
            // Cancelling here skips TextChanged, the user-interaction events and the snapshot
            // update, so the next reported OldText is still the text from before this change; any
            // matching queue entry has already been consumed.
            if (e.Cancel)
                return;
            this.OnTextChanged(b);
            if (flag)
            {
                CancelEventArgs cancelEventArgs = new CancelEventArgs();
                this.RaisePreviewTextChangedByUserInteraction(cancelEventArgs);
                // Cancelling skips the user-interaction event and the snapshot update, just as for
                // the first preview.
                if (cancelEventArgs.Cancel)
                    return;
                // The old values come from the snapshots, not from the args of the box event.
                this.RaiseTextChangedByUserInteraction(new TextChangedByUserInteractionEventArgs()
                {
                    OldText = this.previousText,
                    OldSelectionStart = this.previousSelectionStart,
                    OldSelectionLength = this.previousSelectionLength
                });
            }
            // The snapshots are refreshed only after the handlers have run, so a change's handlers
            // see the state from before it and the next change treats this state as old.
            this.previousText = this.textBox.Text;
            this.previousSelectionStart = this.textBox.SelectionStart;
            this.previousSelectionLength = this.textBox.SelectionLength;
        }

        private void OnTextBoxSelectionChanged(object a, RoutedEventArgs b)
        {
            // Forwards every selection change, whether made by the user or set through the
            // interface; the selection snapshots are not refreshed here.
            this.RaiseSelectionChanged(b);
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            // A new delegate for the same method on the same instance compares equal to the one
            // added in the constructor, so this removes that subscription.
            this.textBox.TextChanged -= new TextChangedEventHandler(this.OnTextBoxTextChanged);
            this.textBox.SelectionChanged -= new RoutedEventHandler(this.OnTextBoxSelectionChanged);
        }

        protected void RaisePreviewTextChanged(CancelEventArgs a)
        {
            // Copied to a local so that a handler removed on another thread between the null check
            // and the call cannot leave a null to invoke; each raise method below uses the same
            // pattern.
            EventHandler<CancelEventArgs> b = previewTextChanged;
            if (b == null)
                return;
            b((object)this, a);
        }

        protected void OnTextChanged(EventArgs a)
        {
            // Passes the box's TextChangedEventArgs on unchanged, with this object as sender.
            EventHandler b = textChanged;
            if (b == null)
                return;
            b((object)this, a);
        }

        protected void RaiseSelectionChanged(EventArgs a)
        {
            // Passes the box's RoutedEventArgs on unchanged, with this object as sender.
            EventHandler b = selectionChanged;
            if (b == null)
                return;
            b((object)this, a);
        }

        protected void RaisePreviewTextChangedByUserInteraction(CancelEventArgs a)
        {
            EventHandler<CancelEventArgs> b = previewTextChangedByUserInteraction;
            if (b == null)
                return;
            b((object)this, a);
        }

        protected void RaiseTextChangedByUserInteraction(TextChangedByUserInteractionEventArgs a)
        {
            EventHandler<TextChangedByUserInteractionEventArgs> b = textChangedByUserInteraction;
            if (b == null)
                return;
            b((object)this, a);
        }
    }
}
