/*
 * Holds at most one selected item and keeps it in step with an attached text source. Selecting
 * writes the item's text into the source with the caret at the end, mirrors the item into
 * SelectedItems, and reports the swap as a single SelectionChanged. It listens to the source's
 * TextChanging event, and any edit clears the selection. The handler is moved to the new source
 * whenever the base reports a new TextSource through OnStateChanged.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SingleItemSelector : SelectorBase, IDisposable
    {
        private object? selectedItem;

        private ITextSource? hookedTextSource;

        public override object SelectedItem => selectedItem;

        public override void AddToSelection(object? item)
        {
            object? added = null;
            // This is a reference comparison: selecting the current item again changes nothing and
            // raises no event.
            if (item == selectedItem)
            {
                return;
            }
            ITextSource? textSource = base.TextSource;
            if (textSource != null)
            {
                ITextSource textSource2 = base.TextSource;
                string text = GetItemText(item);
                textSource2.Text = text;
                ITextSource textSource3 = base.TextSource;
                // The caret goes to the end of the new text with nothing highlighted.
                int length = base.TextSource.Text.Length;
                textSource3.SelectionStart = length;
                base.TextSource.SelectionLength = 0;
            }
            object? obj = selectedItem;
            added = item;
            selectedItem = item;
            // SelectedItems is rebuilt so it holds only the new item, or stays empty when item is
            // null.
            SelectedItems.Clear();
            if (SelectedItem != null)
            {
                SelectedItems.Add(SelectedItem);
            }
            // Reports the new item as added and the previous one as removed. For example, going
            // from A to B gives removed [A], added [B], and going from null to A gives removed [],
            // added [A].
            OnSelectionChanged(added, obj);
        }

        public override bool RemoveFromSelection(object item)
        {
            // Only the current item can be removed; any other item, or null, returns false with no
            // event.
            if (SelectedItem != item)
            {
                return false;
            }
            if (item == null)
            {
                return false;
            }
            object? removed = SelectedItem;
            object? added = null;
            selectedItem = null;
            if (SelectedItems != null)
            {
                SelectedItems.Clear();
            }
            OnSelectionChanged(added, removed);
            return true;
        }

        public override string GetSelectedText()
        {
            // With an item selected, this reports no typed text. Only when nothing is selected is
            // the source's text passed through, and it is empty if there is no source.
            if (SelectedItem != null)
            {
                return string.Empty;
            }
            ITextSource? textSource = base.TextSource;
            string? text = textSource?.Text;
            return text ?? string.Empty;
        }

        public override string GetEmptyText()
        {
            string obj;
            if (SelectedItem == null)
            {
                obj = string.Empty;
            }
            else
            {
                object obj2 = SelectedItem;
                string text = GetItemText(obj2);
                obj = text;
            }
            return obj;
        }

        protected override void OnStateChanged(EventArgs args)
        {
            base.OnStateChanged(args);
            ITextSource? textSource = hookedTextSource;
            // Detaches from the previous source first, so a replaced source can no longer clear
            // this selection.
            if (textSource != null)
            {
                hookedTextSource.TextChanging -= OnTextSourceChanging;
            }
            hookedTextSource = TextSource;
            if (hookedTextSource != null)
            {
                if (SelectedItem != null)
                {
                    hookedTextSource.Text = GetItemText(SelectedItem);
                    hookedTextSource.SelectionStart = hookedTextSource.Text.Length;
                    hookedTextSource.SelectionLength = 0;
                }
                hookedTextSource.TextChanging += OnTextSourceChanging;
            }
            AddToSelection(SelectedItem);
        }

        private void OnTextSourceChanging(object? sender, CancelEventArgs cancelEventArgs)
        {
            ClearSelectedItem();
        }

        private void OnSelectionChanged(object? added, object? removed)
        {
            object[] addedItems = ((added == null) ? new object[0] : new object[1] { added });
            object[] removedItems = ((removed != null) ? new object[1] { removed } : new object[0]);
            RaiseSelectionChanged(removedItems, addedItems);
        }

        private void ClearSelectedItem()
        {
            RemoveFromSelection(SelectedItem);
        }
    }
}
