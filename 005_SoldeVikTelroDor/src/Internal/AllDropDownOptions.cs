/*
 * Selection models for a drop-down with a text box. TextSearchSelector auto-completes the typed
 * text by writing the selected item's display value into the box and selecting the appended part.
 * The three sealed classes differ in how an out-of-range index wraps. CompleteText runs after each
 * refresh and reads SearchText, which Refresh sets from the query and AddToSelection clears.
 */
using System;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal;

internal class TextSearchSelector : SelectionViewModelBase
{
    /// <summary>
    /// Reads each item's DisplayMemberPath value to build the completion text; rebuilt whenever the
    /// items change.
    /// </summary>
    private UI.View.IValueRetriever _driver;
    private string SearchText = string.Empty;

    public override bool CanSelect => true;

    public override bool AddToSelection()
    {
        // An empty search term makes CompleteText return early, so nothing is auto-completed after
        // an item is added.
        SearchText = string.Empty;
        return base.AddToSelection();
    }

    protected internal override void Initialize()
    {
        // The retriever is built only for a selected item in a non-empty list. CompleteText reads
        // _driver only when SelectedItem is not null.
        if (SelectedItem != null && !IsEmpty)
            UpdateValueRetriever();
        SelectedIndex = IsEmpty ? -1 : SelectedItemIndex;
    }

    protected override void Refresh() =>
        SearchText = TextQuery.SearchTerm;

    protected override void SyncSelection()
    {
        ITextSource textSource = TextSource;
        if (textSource == null)
            return;
        // The saved start puts the caret back after the highlighted, auto-completed part is
        // deleted from Text; the selection then collapses to that caret.
        int selectionStart = TextSource.SelectionStart;
        TextSource.Text = TextSource.Text.Remove(TextSource.SelectionStart, TextSource.SelectionLength);
        TextSource.SelectionStart = selectionStart;
        TextSource.SelectionLength = 0;
        RefreshItems();
    }

    protected override void RaiseTextChanged(EventArgs args)
    {
        base.RaiseTextChanged(args);
        // Typing drops the selected item, so the next completion falls back to the raw search
        // text.
        SelectedItem = null;
    }

    protected override void RaiseRefreshed(EventArgs args)
    {
        base.RaiseRefreshed(args);
        CompleteText();
    }

    protected override void RaiseItemsChanged(EventArgs args)
    {
        base.RaiseItemsChanged(args);
        UpdateValueRetriever();
    }

    private void UpdateValueRetriever()
    {
        _driver = ValueRetriever.Create(DisplayMemberPath, null);
    }

    private void CompleteText()
    {
        string prefix = TextQuery.Prefix;
        string completion = SelectedItem == null
            ? SearchText
            : Convert.ToString(_driver.GetValue(SelectedItem));
        // Only the two case-sensitive modes compare case; every other mode ignores it.
        StringComparison comparison = SearchMode == TextSearchMode.ContainsCaseSensitive || SearchMode == TextSearchMode.StartsWithCaseSensitive
            ? StringComparison.Ordinal
            : StringComparison.OrdinalIgnoreCase;
        // Example: SearchText "ap" and completion "Apple" in a case-insensitive mode pass this
        // check. Text becomes prefix + "Apple", the caret lands after prefix + 2, and the
        // selection length 3 covers "ple".
        if (string.IsNullOrEmpty(SearchText) || !completion.StartsWith(SearchText, comparison) || TextSource == null)
            return;

        TextSource.Text = string.Format("{0}{1}", prefix, completion);
        // With no selected item, completion equals SearchText, so the selection length is 0 and
        // the caret moves to the end only if it was at 0.
        if (SelectedItem != null)
            TextSource.SelectionStart = prefix.Length + SearchText.Length;
        else if (TextSource.SelectionStart == 0)
            TextSource.SelectionStart = TextSource.Text.Length;

        int diff = completion.Length - SearchText.Length;
        TextSource.SelectionLength = (0 <= diff) ? diff : 0;
    }
}

internal sealed class NoSelectionFilter : TextSearchSelector
{
    public override bool CanSelect => false;

    protected override void SetSelectedIndex(int index)
    {
        if (SelectedIndex == index)
            return;
        if (index >= 0 && index < ItemCount)
        {
            SelectedIndex = index;
            return;
        }
        // Indexes wrap at both ends and -1 is never kept. With 5 items, 5 becomes 0 and -1 becomes
        // 4.
        if (index >= ItemCount)
            SelectedIndex = 0;
        else if (index <= -1)
            SelectedIndex = ItemCount - 1;
    }
}

internal sealed class SelectionFilter : TextSearchSelector
{
    public override bool CanSelect => true;

    protected override void SetSelectedIndex(int index)
    {
        if (SelectedIndex == index)
            return;
        if (index >= 0 && index < ItemCount)
        {
            SelectedIndex = index;
            return;
        }
        // ItemCount and -1 are kept as positions just outside the list, and only a further step
        // wraps. With 5 items, 5 stays 5, 6 becomes 0, -1 stays and -2 becomes 4.
        if (index == ItemCount)
            SelectedIndex = ItemCount;
        else if (index > ItemCount)
            SelectedIndex = 0;
        else if (index == -1)
            SelectedIndex = index;
        else if (index < -1)
            SelectedIndex = ItemCount - 1;
    }
}

internal sealed class ManualSelectionFilter : SelectionViewModelBase
{
    public override bool CanSelect => true;

    protected internal override void Initialize() =>
        SelectedIndex = IsEmpty ? -1 : SelectedItemIndex;

    protected override void Refresh()
    {
    }

    protected override void SetSelectedIndex(int index)
    {
        if (SelectedIndex == index)
            return;
        if (index >= 0 && index < ItemCount)
        {
            SelectedIndex = index;
            return;
        }
        // Every other out-of-range index, -1 included, wraps to the last item. With 5 items, 7
        // becomes 0 and -1 becomes 4.
        if (index >= ItemCount)
            SelectedIndex = 0;
        else
            SelectedIndex = ItemCount - 1;
    }
}
