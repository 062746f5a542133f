namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using SoldeVik.TelroDor.UI.View;

    /// <summary>
    /// Coordinates a searchable combo box with its suggestion host and
    /// selection adapter, filtering the items based on user input.
    /// </summary>
    internal sealed class AutoCompleteController
    {
        /// <summary>The searchable combo box being driven.</summary>
        private ISearchableComboBox comboBox;

        /// <summary>The last text used for filtering.</summary>
        private string lastText = string.Empty;

        /// <summary>The collection that contains matching components.</summary>
        private IEnumerable<object> items = Enumerable.Empty<object>();

        /// <summary>The attached selector.</summary>
        private Selector selector;

        /// <summary>Instance of the source.</summary>
        private Func<IList> itemsSourceProvider;

        /// <summary>The KML/Spatial reference file path.</summary>
        private string filePath;
        
        /// <summary>The text source.</summary>
        private ITextSource textSource;

        /// <summary>The text search mode.</summary>
        private TextSearchMode textSearchMode;

        /// <summary>The search text mode.</summary>
        private SoldeVik.TelroDor.UI.View.EmptySearchTextMode emptySearchTextMode;

        /// <summary>The selection mode.</summary>
        private AutoCompleteSelectionMode selectionMode;

        /// <summary>The auto-complete mode.</summary>
        private AutoCompleteMode autoCompleteMode;

        /// <summary>Changed event handler.</summary>
        private SelectionChangedEventHandler selectionChanged;
        
        /// <summary>The filtering behavior.</summary>
        private IFilteringBehavior filteringBehavior;

        /// <summary>The highlighting behavior.</summary>
        private IHighlightBehavior highlightBehavior;

        /// <summary>The object that shows the suggestions.</summary>
        private SelectionViewModelBase suggestionHost;
        
        /// <summary>The actual selection adapter.</summary>
        private SelectorBase selectionAdapter;

        /// <summary>Raised when the selection changes.</summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add
            {
                SelectionChangedEventHandler comparand;
                SelectionChangedEventHandler right = this.selectionChanged;
                do
                {
                    comparand = right;
                    SelectionChangedEventHandler left = (SelectionChangedEventHandler)Delegate.Combine(comparand, value);
                    right = System.Threading.Interlocked.CompareExchange<SelectionChangedEventHandler>(ref this.selectionChanged, left, comparand);
                }
                while (comparand != right);
            }
            remove
            {
                SelectionChangedEventHandler comparand;
                SelectionChangedEventHandler right = this.selectionChanged;
                do
                {
                    comparand = right;
                    SelectionChangedEventHandler left = (SelectionChangedEventHandler)Delegate.Remove(comparand, value);
                    right = System.Threading.Interlocked.CompareExchange<SelectionChangedEventHandler>(ref this.selectionChanged, left, comparand);
                }
                while (comparand != right);
            }
        }

        /// <summary>Initializes a new instance of the AutoCompleteController class.</summary>
        /// <param name="selector">The searchable combo box.</param>
        /// <param name="source">The object that specifies the source.</param>
        /// <param name="spatialReferencePath">The KML/Spatial reference file path.</param>
        /// <param name="textSearchMode">The <see cref="TextSearchMode"/> mode.</param>
        /// <param name="emptySearchTextMode">The <see cref="EmptySearchTextMode"/> mode.</param>
        /// <param name="selectionMode">The <see cref="AutoCompleteSelectionMode"/> mode.</param>
        /// <param name="autoCompleteMode">The <see cref="AutoCompleteMode"/> mode.</param>
        /// <param name="behavior">The behavior for this class.</param>
        /// <param name="highlightBehavior">The highlight behavior for this class.</param>
        public AutoCompleteController(
            ISearchableComboBox selector,
            Func<IList> source,
            string spatialReferencePath,
            TextSearchMode textSearchMode,
            SoldeVik.TelroDor.UI.View.EmptySearchTextMode emptySearchTextMode,
            AutoCompleteSelectionMode selectionMode,
            AutoCompleteMode autoCompleteMode,
            IFilteringBehavior behavior,
            IHighlightBehavior highlightBehavior)
        {
            this.comboBox = selector;
            this.itemsSourceProvider = source;
            
            this.filePath = spatialReferencePath;
            this.textSearchMode = textSearchMode;
            this.emptySearchTextMode = emptySearchTextMode;
            this.selectionMode = selectionMode;
            this.autoCompleteMode = autoCompleteMode;

            this.FilteringBehavior = behavior;
            this.HighlightBehavior = highlightBehavior;

            this.RebuildSelectionAdapter();
            this.ApplyAutoCompleteMode();
        }

        /// <summary>Gets or sets the filtering behavior.</summary>
        public IFilteringBehavior FilteringBehavior
        {
            get
            {
                return this.filteringBehavior;
            }

            set
            {
                this.filteringBehavior = value;
            }
        }

        /// <summary>Gets or sets the highlighting behavior.</summary>
        public IHighlightBehavior HighlightBehavior
        {
            get
            {
                return this.highlightBehavior;
            }

            set
            {
                this.highlightBehavior = value;
            }
        }

        /// <summary>Gets or sets the object that shows the suggestions.</summary>
        public SelectionViewModelBase SuggestionHost
        {
            get
            {
                return this.suggestionHost;
            }

            set
            {
                this.suggestionHost = value;
            }
        }

        /// <summary>Gets or sets the selection adapter.</summary>
        public SelectorBase SelectionMode
        {
            get
            {
                return this.selectionAdapter;
            }

            set
            {
                this.selectionAdapter = value;
            }
        }
        
        /// <summary>Gets or sets the selected item.</summary>
        public object SelectedItem
        {
            get
            {
                return this.SelectionMode.SelectedItem;
            }

            set
            {
                if (this.SelectionMode.SelectedItem != value)
                {
                    this.SelectionMode.SelectedItem = value;
                }
            }
        }

        /// <summary>Gets or sets the selected items.</summary>
        public System.Collections.IEnumerable SelectedItems
        {
            get
            {
                return this.SelectionMode.SelectedItems;
            }

            set
            {
                this.SelectionMode.SelectedItems = value as IList;
            }
        }

        /// <summary>Sets the selection index of the suggestion host.</summary>
        public int SelectedIndex
        {
            set { this.SuggestionHost.SelectedIndex = value; }
        }

        /// <summary>Reacts to the key pressed event.</summary>
        /// <param name="myKey">Instance of <see cref="Key"/>.</param>
        /// <param name="shift">Whether the shift key is pressed.</param>
        /// <returns>Whether the key was handled.</returns>
        public bool ProcessKeyInput(Key myKey, bool shift)
        {
            return this.SuggestionHost.OnKeyDown(myKey, shift);
        }

        /// <summary>Triggered when the body of the text has been modified.</summary>
        /// <param name="currentText">The current text.</param>
        public void RefreshSuggestions(string currentText)
        {
            // Guard condition.
            if (!this.comboBox.RaiseBeforeTextChanged(currentText))
            {
                return;
            }

            this.items = !(this.comboBox.Source == null) ? this.comboBox.Source.OfType<object>() : Enumerable.Empty<object>().ToList();

            this.lastText = currentText;
            this.ApplyFilteredItems(
                this.FilteringBehavior.Filter(
                    currentText,
                    this.itemsSourceProvider(),
                    this.items,
                    this.filePath,
                    this.textSearchMode,
                    this.emptySearchTextMode));
        }

        /// <summary>Closes the suggestion host.</summary>
        public void CloseDropDown()
        {
            this.SuggestionHost.Close();
        }

        /// <summary>Sets the kml/spatial reference file path across classes.</summary>
        /// <param name="path">The file path.</param>
        public void ApplyFilePath(string path)
        {
            this.filePath = path;
            this.SelectionMode.FilePath = this.filePath;
            this.SuggestionHost.FilePath = this.filePath;
        }

        /// <summary>Sets the text search mode.</summary>
        /// <param name="textSearchMode">TextSearchMode.</param>
        public void SetTextSearchMode(TextSearchMode textSearchMode)
        {
            this.textSearchMode = textSearchMode;
            this.SuggestionHost.TextSearchMode = textSearchMode;
        }

        /// <summary>Sets the empty search text mode.</summary>
        /// <param name="emptySearchTextMode">EmptySearchTextMode.</param>
        public void SetEmptySearchTextMode(SoldeVik.TelroDor.UI.View.EmptySearchTextMode emptySearchTextMode)
        {
            this.emptySearchTextMode = emptySearchTextMode;
            this.SuggestionHost.EmptySearchTextMode = emptySearchTextMode;
        }

        /// <summary>Sets the SelectionMode.</summary>
        /// <param name="selectionMode">AutoCompleteSelectionMode.</param>
        public void SetAutoCompleteSelectionMode(AutoCompleteSelectionMode selectionMode)
        {
            this.selectionMode = selectionMode;
            this.RebuildSelectionAdapter();
            this.SuggestionHost.SelectionAdapter = this.SelectionMode;
        }

        /// <summary>Sets the text source.</summary>
        /// <param name="source">ITextSource.</param>
        public void SetTextSource(ITextSource source)
        {
            if (this.textSource != null)
            {
                this.textSource.TextChangedByUserInteraction -= new EventHandler<TextChangedByUserInteractionEventArgs>(this.OnTextChangedByUserInteraction);
            }

            this.textSource = source;
            this.textSource.TextChangedByUserInteraction += new EventHandler<TextChangedByUserInteractionEventArgs>(this.OnTextChangedByUserInteraction);
            this.SelectionMode.TextSource = this.textSource;
            this.SuggestionHost.TextSource = this.textSource;
        }

        /// <summary>Sets the selector</summary>
        /// <param name="control">Selector.</param>
        public void AttachSelector(Selector control)
        {
            this.selector = control;
        }

        /// <summary>Sets the auto-complete mode.</summary>
        /// <param name="autoCompleteMode">AutoCompleteMode.</param>
        public void SetAutoCompleteMode(AutoCompleteMode autoCompleteMode)
        {
            this.autoCompleteMode = autoCompleteMode;
            SelectionViewModelBase previousHost = this.SuggestionHost;
            if (previousHost != null)
            {
                this.SuggestionHost.Committed -= new EventHandler(this.OnSuggestionCommitted);
                this.SuggestionHost.Dismissed -= new EventHandler(this.OnSuggestionDismissed);
                previousHost = this.SuggestionHost;
                previousHost.Detach();
            }

            this.SuggestionHost = this.CreateSuggestionHost();
            this.SuggestionHost.Committed += new EventHandler(this.OnSuggestionCommitted);
            this.SuggestionHost.Dismissed += new EventHandler(this.OnSuggestionDismissed);
            this.SuggestionHost.SelectionAdapter = this.SelectionMode;
            this.SuggestionHost.TextSource = this.textSource;
        }

        /// <summary>Opens the suggestion host and resets the combo box drop-down state.</summary>
        /// <param name="isOpen">Bool.</param>
        public void SetIsDropDownOpen(bool isOpen)
        {
            if (isOpen)
            {
                this.SuggestionHost.Open();
            }

            this.comboBox.IsDropDownOpen = false;
        }

        /// <summary>Selects the item at the given index.</summary>
        /// <param name="index">Int.</param>
        public void SelectItemAt(int index)
        {
            Selector selector = this.selector;
            if (selector != null)
            {
                if (index >= 0 && index < this.selector.Items.Count)
                {
                    this.selector.SelectedItem = this.selector.Items.GetItemAt(index);
                }
                else
                {
                    this.selector.SelectedItem = null;
                }

                this.SuggestionHost.SelectedItem = this.selector.SelectedItem;
            }

            this.SuggestionHost.SelectedIndex = index;
        }

        /// <summary>Gets the SearchText.</summary>
        /// <returns>SearchText.</returns>
        public string GetText()
        {
            return this.SelectionMode.Text;
        }

        /// <summary>Applies the selected item.</summary>
        /// <param name="item">The item.</param>
        public void ApplySelectedItem(object item)
        {
            this.SelectionMode.Select(item);
        }

        /// <summary>Sets the filtering behavior.</summary>
        /// <param name="behavior">IFilteringBehavior.</param>
        internal void AttachFilteringBehavior(IFilteringBehavior behavior)
        {
            this.FilteringBehavior = behavior;
        }

        /// <summary>On Text Changed.</summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">TextChangedByUserInteractionEventArgs.</param>
        private void OnTextChangedByUserInteraction(object sender, SoldeVik.TelroDor.UI.View.TextChangedByUserInteractionEventArgs e)
        {
            this.SuggestionHost.SelectedIndex = -1;
            this.RefreshSuggestions(this.SelectionMode.Text);
        }

        /// <summary>Selects the suggestion chosen in the host.</summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        private void OnSuggestionCommitted(object sender, EventArgs e)
        {
            this.SelectItemAt(this.SuggestionHost.SelectedIndex);
        }

        /// <summary>Clears the suggestions when the host is dismissed.</summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">EventArgs.</param>
        private void OnSuggestionDismissed(object sender, EventArgs e)
        {
            this.comboBox.SetSuggestions(Enumerable.Empty<object>());
            this.UpdateDropDownState();
        }

        /// <summary>Show.</summary>
        private void UpdateDropDownState()
        {
            if (this.comboBox.Items.OfType<object>().Any())
            {
                this.comboBox.IsDropDownOpen = this.SuggestionHost.CanOpen;
                return;
            }

            this.comboBox.IsDropDownOpen = false;
        }

        /// <summary>Updates the highlighted index for the given items.</summary>
        /// <param name="collection">IEnumerable.</param>
        private void UpdateHighlightedIndex(IEnumerable<object> collection)
        {
            int count = collection.Count();

            int index = count == 1 ? 0 : (count <= this.SuggestionHost.ItemCount ? -1 : this.SuggestionHost.ItemCount);
            this.SuggestionHost.HighlightedIndex = (this.SuggestionHost.SelectedItem != null)
                                      && !collection.Contains(this.SuggestionHost.SelectedItem)
                                      ? -1
                                      : index;
            if (index == -1)
            {
                this.SelectItemAt(-1);
            }
        }

        /// <summary>Creates and wires a new selection adapter.</summary>
        private void RebuildSelectionAdapter()
        {
            SelectorBase selectionAdapter = this.SelectionMode;
            if (selectionAdapter != null)
            {
                this.SelectionMode.SelectionChanged -= new SelectionChangedEventHandler(this.OnSelectionAdapterSelectionChanged);
                SelectorBase internalSelectionAdapter = this.SelectionMode;
                internalSelectionAdapter.Detach();
            }

            this.SelectionMode = this.GetSelectionMode();
            this.SelectionMode.SelectionChanged += new SelectionChangedEventHandler(this.OnSelectionAdapterSelectionChanged);
            this.SelectionMode.FilePath = this.filePath;
            this.SelectionMode.TextSource = this.textSource;
            this.SelectionMode.SelectedItems = this.comboBox.SelectedItems;
            this.SelectionMode.SetInitializeSelectedItemsCallback(new Action(this.comboBox.InitializeSelectedItemsCollectionIfRequired));
            this.SynchronizeText();
        }

        /// <summary>Synchronizes the text with the selection.</summary>
        private void SynchronizeText()
        {
            AutoCompleteSelectionMode selectionMode = this.selectionMode;

            if (selectionMode == AutoCompleteSelectionMode.Multiple && this.SelectionMode.TextSource != null)
            {
                this.SelectionMode.TextSource.Text = string.Empty;
            }

            // Guard condition.
            if (this.selectionMode != AutoCompleteSelectionMode.Single || this.comboBox.TextBox == null)
            {
                return;
            }

            if (this.SelectionMode.SelectedItems != null)
            {
                this.ApplySelectedItem(this.SelectionMode.SelectedItems.OfType<object>().FirstOrDefault());
            }

            // Guard condition.
            if (this.SelectionMode.TextSource == null)
            {
                // Nothing to do.
                return;
            }

            this.SelectionMode.TextSource.Text = this.SelectionMode.GetItemText(this.SelectedItem);
        }

        /// <summary>Applies the current auto-complete mode.</summary>
        private void ApplyAutoCompleteMode()
        {
            this.SetAutoCompleteMode(this.autoCompleteMode);
        }

        /// <summary>Creates the selection adapter for the selection mode.</summary>
        private SelectorBase GetSelectionMode()
        {
            switch (this.selectionMode)
            {
                case AutoCompleteSelectionMode.Single:
                    {
                        return new SingleItemSelector();
                    }

                case AutoCompleteSelectionMode.Multiple:
                    {
                        return new MultipleItemSelector();
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>Creates the suggestion host for the auto-complete mode.</summary>
        /// <returns>Instance of SelectionViewModelBase.</returns>
        private SelectionViewModelBase CreateSuggestionHost()
        {
            SelectionViewModelBase suggestionHost = null;
            switch (this.autoCompleteMode)
            {
                case AutoCompleteMode.Suggest:
                    suggestionHost = new TextSearchSelector();
                    break;
                case AutoCompleteMode.Append:
                    NoSelectionFilter appendHost = new NoSelectionFilter();
                    appendHost.FilePath = this.filePath;
                    suggestionHost = appendHost;
                    break;
                case AutoCompleteMode.SuggestAppend:
                    SelectionFilter suggestAppendHost = new SelectionFilter();
                    suggestAppendHost.FilePath = this.filePath;
                    suggestionHost = suggestAppendHost;
                    break;
            }

            suggestionHost.SelectionAdapter = this.SelectionMode;
            return suggestionHost;
        }

        /// <summary>Reacts to a selection change of the selection adapter.</summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">SelectionChangedEventArgs.</param>
        private void OnSelectionAdapterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.comboBox.SetSuggestions(Enumerable.Empty<object>());
            this.comboBox.SelectedItem = this.SelectionMode.SelectedItem;
            this.UpdateDropDownState();
            this.selectionChanged?.Invoke(sender, e);
        }

        /// <summary>Shows the filtered items.</summary>
        /// <param name="selectedItems">IEnumerable&lt;object&gt;.</param>
        private void ApplyFilteredItems(IEnumerable<object> selectedItems)
        {
            this.comboBox.SetSuggestions(selectedItems);
            this.SuggestionHost.ItemCount = selectedItems.Count();
            this.SuggestionHost.HighlightedIndex = this.HighlightBehavior.GetHighlightIndex(
                this.lastText,
                selectedItems.ToList(),
                this.items,
                this.filePath,
                this.textSearchMode);
            this.UpdateHighlightedIndex(selectedItems);
            this.SuggestionHost.Refresh();
            this.UpdateDropDownState();
            this.comboBox.SearchText = this.lastText;
        }
    }
}
