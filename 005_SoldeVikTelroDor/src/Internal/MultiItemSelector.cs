/*
 * Keeps a multi-item selection in the base class's SelectedItems list and treats its first
 * non-null entry as SelectedItem. Adding or removing an item raises a SelectionChanged event that
 * carries just that item. Adding also blanks the attached text source so the next entry can be
 * typed.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class MultiItemSelector : SelectorBase
    {
        /// <summary>
        /// OfType skips null entries, so this is the first non-null item, or null when the list is
        /// empty.
        /// </summary>
        public override object SelectedItem => Enumerable.FirstOrDefault(Enumerable.OfType<object>(base.SelectedItems));

        public override void AddToSelection(object? item)
        {
            if (item != null)
            {
                SelectedItems.Add(item);
                RaiseSelectionChanged(new object[0], new object[1] { item });
            }
            // Runs even when item is null, so a null add still clears the typed text.
            if (base.TextSource != null)
            {
                base.TextSource.Text = string.Empty;
            }
        }

        public override bool RemoveFromSelection(object item)
        {
            bool flag = base.SelectedItems.Contains(item);
            if (flag)
            {
                base.SelectedItems.Remove(item);
                RaiseSelectionChanged(new object[1] { item }, new object[0]);
            }
            return flag;
        }

        public override string GetSelectedText()
        {
            ITextSource? textSource = base.TextSource;
            string? text;
            if (textSource == null)
            {
                text = null;
            }
            else
            {
                text = textSource.Text;
            }
            if (text == null)
            {
                return string.Empty;
            }
            return text;
        }
    }
}
