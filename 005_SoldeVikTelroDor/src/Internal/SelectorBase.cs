/*
 * Holds shared state for item selectors: a text source, the selected-items list, a search text
 * that decides how item text is read, and two events. Subclasses decide how items are added and
 * removed, then call RaiseSelectionChanged to report the change. Replacing TextSource raises
 * StateChanged so subclasses can react to the new source.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class SelectorBase : IDisposable
    {
        private ITextSource? textSource;

        private string searchText;

        private IValueRetriever valueRetriever;

        private IList? selectedItems;

        private Action? refreshAction;

        public abstract object SelectedItem { get; }

        public event System.Windows.Controls.SelectionChangedEventHandler? SelectionChanged;

        public event EventHandler? StateChanged;

        public Action? RefreshAction
        {
            get
            {
                return refreshAction;
            }

            set
            {
                refreshAction = value;
            }
        }

        public IList SelectedItems
        {
            get
            {
                return selectedItems;
            }

            set
            {
                selectedItems = value;
            }
        }

        public string SearchText
        {
            get
            {
                return searchText;
            }

            set
            {
                // The comparison is ordinal, so the retriever is rebuilt only when the text really
                // changes; assigning the same string again keeps the existing retriever.
                if (!string.Equals(searchText, value, StringComparison.Ordinal))
                {
                    searchText = value;
                    valueRetriever = ValueRetrieverFactory.Create(SearchText, null);
                }
            }
        }

        public ITextSource? TextSource
        {
            get
            {
                return textSource;
            }

            set
            {
                ITextSource? previous = textSource;
                // StateChanged fires only when the instance actually changes; assigning the same
                // source twice raises nothing.
                if (previous != value)
                {
                    textSource = value;
                    this.OnStateChanged(EventArgs.Empty);
                }
            }
        }

        public abstract void AddToSelection(object? item);

        public abstract bool RemoveFromSelection(object item);

        public abstract string GetSelectedText();

        public string GetItemText(object? item)
        {
            // Relies on valueRetriever, which only the SearchText setter assigns, so SearchText
            // must be set before item text is requested. A null value becomes an empty string.
            object obj = valueRetriever.GetValue(item);
            string text = ((obj == null) ? string.Empty : obj.ToString());
            return text;
        }

        public virtual string GetEmptyText()
        {
            return string.Empty;
        }

        public void RaiseSelectionChanged(object[] removedItems, object[] addedItems)
        {
            // Wraps the arrays in routed-event args tagged with
            // AutoCompleteBox.SelectionChangedEvent, with removed items passed first as the
            // SelectionChangedEventArgs constructor expects.
            this.OnSelectionChanged(new System.Windows.Controls.SelectionChangedEventArgs(AutoCompleteBox.SelectionChangedEvent, removedItems, addedItems));
        }

        public void Dispose()
        {
            // Going through the setter means a non-null source raises StateChanged one last time,
            // so subclasses can detach from it.
            this.TextSource = null;
            this.RefreshAction = null;
        }

        protected virtual void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs args)
        {
            System.Windows.Controls.SelectionChangedEventHandler? val = SelectionChanged;
            if (val == null)
            {
                return;
            }
            val(this, args);
        }

        protected virtual void OnStateChanged(EventArgs args)
        {
            EventHandler? eventHandler = StateChanged;
            if (eventHandler != null)
            {
                eventHandler(this, args);
            }
        }
    }
}
