/*
 * Implements a WPF templated control that combines a text box with a filtered drop-down list and,
 * depending on the selection mode, a row of boxes for the selected items. Most property changes
 * are forwarded to one AutoCompleteController built in the constructor. That controller is given
 * the items provider, the list box and the text source, and it reports back through its
 * SelectionChanged event and the ISearchableComboBox members. OnApplyTemplate wires the parts in a
 * fixed order: list box, boxes control, the text box created in code, then the popup, whose
 * placement target can be that text box. Loaded and Unloaded attach and release handlers and
 * rebuild the boxes collection, while focus, mouse and key handlers drive the visual states and
 * the popup closing rules.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Collections;
    using System.Linq;
    using System.Collections.Specialized;

    /// <summary>
    /// GoToState(bool) enters DropDownOpen instead of a common state while the drop-down is open,
    /// so Normal or MouseOver is not entered during that time.
    /// </summary>
    [TemplateVisualState(Name = CommonState_Disabled, GroupName = StateGroup_Common)]
    [TemplateVisualState(Name = CommonState_MouseOver, GroupName = StateGroup_Common)]
    [TemplateVisualState(Name = CommonState_Normal, GroupName = StateGroup_Common)]
    [TemplateVisualState(Name = FocusState_Focused, GroupName = StateGroup_Focus)]
    [TemplateVisualState(Name = FocusState_Unfocused, GroupName = StateGroup_Focus)]
    [TemplateVisualState(Name = PopupState_DropDownOpen, GroupName = StateGroup_Popup)]
    [TemplatePart(Name = PART_ListBox, Type = typeof(ItemsControl))]
    [TemplatePart(Name = PART_Popup, Type = typeof(Popup))]
    public class AutoCompleteBox : Control, IPopupCloseRules, ISearchableComboBox
    {
        #region Static fields and constants
        /// <summary>
        /// PART_ListBox is cast to ListBox, PART_Boxes to AutoCompleteBoxesItemsControl and
        /// PART_Popup is read as a Popup; a missing part leaves the matching field null.
        /// </summary>
        protected const string PART_ListBox = "PART_ListBox";
        protected const string PART_Boxes = "PART_Boxes";
        protected const string PART_Popup = "PART_Popup";
        protected const string PART_TextBox = "PART_TextBox";
        protected const string StateGroup_Common = "CommonStates";
        protected const string StateGroup_Focus = "FocusStates";
        protected const string StateGroup_Popup = "PopupStates";
        protected const string CommonState_Disabled = "Disabled";
        protected const string CommonState_MouseOver = "MouseOver";
        protected const string CommonState_Normal = "Normal";
        protected const string FocusState_Focused = "Focused";
        protected const string FocusState_Unfocused = "Unfocused";
        protected const string PopupState_DropDownOpen = "DropDownOpen";

        /// <summary>
        /// Bound once for the class in the static constructor; the command parameter is handed to
        /// the controller's Remove, and CanExecute always reports true.
        /// </summary>
        public static readonly ICommand RemoveItem = new RoutedUICommand(string.Empty, "RemoveItem", typeof(AutoCompleteBox));

        public static readonly DependencyProperty SetItemHeightByTextBoxProperty =
            DependencyProperty.Register(
                nameof(SetItemHeightByTextBox),
                typeof(bool),
                typeof(AutoCompleteBox),
                new PropertyMetadata(false));

        /// <summary>
        /// When true, the text box losing focus clears SearchText.
        /// </summary>
        public static readonly DependencyProperty ClearOnLostFocusProperty =
            DependencyProperty.Register(
                nameof(ClearOnLostFocus),
                typeof(bool),
                typeof(AutoCompleteBox),
                new PropertyMetadata(false));

        /// <summary>
        /// When true, a binding set in InitializeTextBoxPart collapses the text box, and resizing
        /// the control no longer recomputes the drop-down width.
        /// </summary>
        public static readonly DependencyProperty ShowItemsOnlyProperty =
            DependencyProperty.Register(
                nameof(ShowItemsOnly),
                typeof(bool),
                typeof(AutoCompleteBox),
                new PropertyMetadata(false));

        /// <summary>
        /// Defaults to an empty sequence; the change callback moves the CollectionChanged
        /// subscription from the old collection to the new one.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                nameof(ItemsSource),
                typeof(IEnumerable),
                typeof(AutoCompleteBox),
                new PropertyMetadata(Enumerable.Empty<object>(), OnItemsSourceChanged));

        /// <summary>
        /// Defaults to Multiple; None makes the text box show the selected item's display text and
        /// gives the boxes adapter an empty source.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register(
                nameof(SelectionMode),
                typeof(AutoCompleteSelectionMode),
                typeof(AutoCompleteBox),
                new PropertyMetadata(AutoCompleteSelectionMode.Multiple, OnSelectionModeChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(
                nameof(SelectedItem),
                typeof(object),
                typeof(AutoCompleteBox),
                new PropertyMetadata(OnSelectedItemChanged));

        /// <summary>
        /// No default collection is registered; the SelectedItems getter creates an
        /// AutoCompleteItemsCollection on first read, so reading the property never yields null.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(
                nameof(SelectedItems),
                typeof(IList),
                typeof(AutoCompleteBox),
                new PropertyMetadata(null, OnSelectedItemsChanged));

        /// <summary>
        /// Read-only to outside code; the only writer here is the explicit
        /// ISearchableComboBox.FilteredItems setter.
        /// </summary>
        private static readonly DependencyPropertyKey FilteredItemsPropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(FilteredItems),
                typeof(IEnumerable),
                typeof(AutoCompleteBox),
                new PropertyMetadata(Enumerable.Empty<object>()));

        public static readonly DependencyProperty FilteredItemsProperty =
            FilteredItemsPropertyKey.DependencyProperty;

        public static readonly DependencyProperty TextSearchModeProperty =
            DependencyProperty.Register(
                nameof(TextSearchMode),
                typeof(TextSearchMode),
                typeof(AutoCompleteBox),
                new PropertyMetadata(TextSearchMode.StartsWith, OnTextSearchModeChanged));

        /// <summary>
        /// Defaults to ShowNothing and is forwarded to the controller, which decides what an empty
        /// search text lists.
        /// </summary>
        public static readonly DependencyProperty EmptySearchTextModeProperty =
            DependencyProperty.Register(
                nameof(EmptySearchTextMode),
                typeof(EmptySearchTextMode),
                typeof(AutoCompleteBox),
                new PropertyMetadata(EmptySearchTextMode.ShowNothing, OnEmptySearchTextModeChanged));

        /// <summary>
        /// TextSearchPath and DisplayMemberPath copy each other when one is set while the other is
        /// empty and unbound.
        /// </summary>
        public static readonly DependencyProperty TextSearchPathProperty =
            DependencyProperty.Register(
                nameof(TextSearchPath),
                typeof(string),
                typeof(AutoCompleteBox),
                new PropertyMetadata(string.Empty, OnTextSearchPathChanged));

        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register(
                nameof(DisplayMemberPath),
                typeof(string),
                typeof(AutoCompleteBox),
                new PropertyMetadata(string.Empty, OnDisplayMemberPathChanged));

        /// <summary>
        /// Bubbling event re-raised from the controller's SelectionChanged; the CLR add and remove
        /// accessors go through AddHandler and RemoveHandler.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent(
                name: nameof(SelectionChanged),
                routingStrategy: RoutingStrategy.Bubble,
                handlerType: typeof(SelectionChangedEventHandler),
                ownerType: typeof(AutoCompleteBox));

        public static readonly DependencyProperty BoxesItemTemplateProperty =
            DependencyProperty.Register(
                nameof(BoxesItemTemplate),
                typeof(DataTemplate),
                typeof(AutoCompleteBox),
                new PropertyMetadata(null));

        public static readonly DependencyProperty BoxItemTemplateProperty =
            DependencyProperty.Register(
                nameof(BoxItemTemplate),
                typeof(DataTemplate),
                typeof(AutoCompleteBox));

        /// <summary>
        /// Kept in step with the popup in both directions: changing the property opens or closes
        /// the popup, and the popup's Opened and Closed events set the property back.
        /// </summary>
        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register(
                nameof(IsDropDownOpen),
                typeof(bool),
                typeof(AutoCompleteBox),
                new PropertyMetadata(false, OnIsDropDownOpenChanged));

        /// <summary>
        /// Defaults to Control; any other value makes the popup target and the star width follow
        /// the text box instead of the whole control.
        /// </summary>
        public static readonly DependencyProperty DropDownPlacementProperty =
            DependencyProperty.Register(
                nameof(DropDownPlacement),
                typeof(AutoCompleteDropDownPlacement),
                typeof(AutoCompleteBox),
                new PropertyMetadata(AutoCompleteDropDownPlacement.Control, OnDropDownPlacementChanged));

        public static readonly DependencyProperty DropDownItemTemplateProperty =
            DependencyProperty.Register(
                nameof(DropDownItemTemplate),
                typeof(DataTemplate),
                typeof(AutoCompleteBox),
                null);

        /// <summary>
        /// Defaults to one star, which makes the list box match the width of the control or the
        /// text box, as computed in UpdateDropDownWidth.
        /// </summary>
        public static readonly DependencyProperty DropDownWidthProperty =
            DependencyProperty.Register(
                nameof(DropDownWidth),
                typeof(GridLength),
                typeof(AutoCompleteBox),
                new PropertyMetadata(new GridLength(1, GridUnitType.Star), OnDropDownWidthChanged));

        public static readonly DependencyProperty MinDropDownWidthProperty =
            DependencyProperty.Register(
                nameof(MinDropDownWidth),
                typeof(double),
                typeof(AutoCompleteBox),
                new PropertyMetadata(0.0));

        public static readonly DependencyProperty MaxDropDownWidthProperty =
            DependencyProperty.Register(
                nameof(MaxDropDownWidth),
                typeof(double),
                typeof(AutoCompleteBox),
                new PropertyMetadata(double.PositiveInfinity));

        public static readonly DependencyProperty MaxDropDownHeightProperty =
            DependencyProperty.Register(
                nameof(MaxDropDownHeight),
                typeof(double),
                typeof(AutoCompleteBox),
                new PropertyMetadata(200.0));

        /// <summary>
        /// Defaults to SuggestAppend; IsDropDownOpen opens or closes the popup directly only in
        /// None and Suggest.
        /// </summary>
        public static readonly DependencyProperty AutoCompleteModeProperty =
            DependencyProperty.Register(
                nameof(AutoCompleteMode),
                typeof(AutoCompleteMode),
                typeof(AutoCompleteBox),
                new PropertyMetadata(AutoCompleteMode.SuggestAppend, OnAutoCompleteModeChanged));

        /// <summary>
        /// Applied to the text box when it is created and again on every later change.
        /// </summary>
        public static readonly DependencyProperty TextBoxStyleProperty =
            DependencyProperty.Register(
                nameof(TextBoxStyle),
                typeof(Style),
                typeof(AutoCompleteBox),
                new PropertyMetadata(OnTextBoxStyleChanged));


        /// <summary>
        /// Plain CLR events: SearchTextChanged follows each SearchText change, Populating can
        /// cancel a population, and Populated is raised after one.
        /// </summary>
        public event EventHandler SearchTextChanged;
        public event EventHandler<CancelRoutedEventArgs> Populating;
        public event EventHandler Populated;

        /// <summary>
        /// Defaults to empty; each change is pushed to the text source before SearchTextChanged
        /// fires.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty =
            DependencyProperty.Register(
                nameof(SearchText),
                typeof(string),
                typeof(AutoCompleteBox),
                new PropertyMetadata(string.Empty, OnSearchTextChanged));

        /// <summary>
        /// Set by mouse enter and leave; each change re-evaluates the visual states.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty =
            DependencyProperty.Register(
                nameof(IsHighlighted),
                typeof(bool),
                typeof(AutoCompleteBox),
                new PropertyMetadata(false, OnIsHighlightedChanged));


        /// <summary>
        /// True between Loaded and Unloaded; ItemsSource changes repopulate only while it is set.
        /// </summary>
        private bool _isLoaded;
        private AutoCompleteBoxesItemsControl _autoCompleteBoxesItemsControl;
        /// <summary>
        /// Wraps the text box; a new one is created and handed to the controller on every
        /// InitializeTextBoxPart call.
        /// </summary>
        private ITextSource _textSource;
        /// <summary>
        /// Wrapper around the template popup, disposed and rebuilt by InitializeDropDownPopup.
        /// </summary>
        private IOpenableWindow _popupWrapper;
        private readonly AutoCompleteController _autoCompleteHelper;
        private ListBox _itemsControlPart;
        private TextBox _textBoxPart;
        /// <summary>
        /// Set on unload so that the next Loaded rebuilds the boxes collection and places the text
        /// box into it again.
        /// </summary>
        private bool _shouldInitializeBoxesItemsControl;
        /// <summary>
        /// Set when focus arrives before the text box can take it, so OnTextBoxPartLoaded moves
        /// focus there later.
        /// </summary>
        private bool _shouldFocusTextBoxPartOnLoaded;

        static AutoCompleteBox()
        {
            // Lets the theme's implicit style for this type supply the template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AutoCompleteBox), new FrameworkPropertyMetadata(typeof(AutoCompleteBox)));
            // A class binding applies to every instance without per-instance CommandBindings.
            CommandManager.RegisterClassCommandBinding(typeof(AutoCompleteBox), new CommandBinding(RemoveItem, OnRemoveItemExecuted, OnQueryRemoveItemCanExecuted));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteBox" /> class.
        /// </summary>
        public AutoCompleteBox()
        {
            // Passing true makes this handler receive KeyDown even after a child such as the text
            // box marked the event handled.
            this.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(this.OnAutoCompleteBoxKeyDown), true);
            this.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(this.OnAutoCompletePreviewKeyDown), true);
            this.AddHandler(UIElement.LostFocusEvent, new RoutedEventHandler(this.OnLostFocusInternal));
            // The controller receives the property values current at construction, normally the
            // defaults; later changes reach it through the Update calls in the property callbacks.
            this._autoCompleteHelper = new AutoCompleteController(
                this,
                this.GetItems,
                this.TextSearchPath,
                this.TextSearchMode,
                this.EmptySearchTextMode,
                this.SelectionMode,
                this.AutoCompleteMode,
                AutoCompleteController.MinimumPrefixLength,
                AutoCompleteController.MinimumPopulateDelay);
            // Selection changes made by the controller come back here to update the text and raise
            // the routed SelectionChanged.
            this._autoCompleteHelper.SelectionChanged += this.OnAutoCompleteHelperSelectionChanged;
            this.AddHandler(Mouse.MouseEnterEvent, new MouseEventHandler(this.OnAutoCompleteBoxMouseEnter));
            this.AddHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(this.OnAutoCompleteBoxMouseLeave));
            this.AddHandler(Mouse.MouseWheelEvent, new MouseWheelEventHandler(this.OnAutoCompleteBoxMouseWheel));
            this.AddHandler(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(this.OnAutoCompleteBoxSizeChanged));
            this.Populated += this.OnAutoCompleteBoxPopulated;
            // A second PreviewKeyDown handler, not registered for handled events; this is the one
            // OnUnloaded removes.
            this.AddHandler(PreviewKeyDownEvent, new KeyEventHandler(this.OnAutoCompleteBoxPreviewKeyDown));
            this.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(this.OnLoaded));
            // Registered for handled events, so clicks already handled by inner elements still
            // reach the list hit test.
            this.AddHandler(UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(this.HandleMouseRightButtonDown), true);
            this.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.HandleMouseLeftButtonDown), true);
        }

        public bool SetItemHeightByTextBox
        {
            get => (bool)this.GetValue(SetItemHeightByTextBoxProperty);
            set => this.SetValue(SetItemHeightByTextBoxProperty, value);
        }

        public bool ClearOnLostFocus
        {
            get => (bool)this.GetValue(ClearOnLostFocusProperty);
            set => this.SetValue(ClearOnLostFocusProperty, value);
        }

        public bool ShowItemsOnly
        {
            get => (bool)this.GetValue(ShowItemsOnlyProperty);
            set => this.SetValue(ShowItemsOnlyProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AutoCompleteBox)d).OnItemsSourceChanged(e.NewValue, e.OldValue);
        }

        /// <summary>
        /// Before the control has loaded, only the subscription moves. After loading, any selection
        /// held by the controller is dropped, because it may not exist in the new source. The list
        /// is then rebuilt for the current search text, which Populate skips while keyboard focus
        /// is outside the control.
        /// </summary>
        protected virtual void OnItemsSourceChanged(object newValue, object oldValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= this.OnItemsSourceCollectionChanged;
            }

            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += this.OnItemsSourceCollectionChanged;
            }

            if (!this._isLoaded)
            {
                return;
            }

            if (this._autoCompleteHelper.Selector.SelectedItem != null)
            {
                this._autoCompleteHelper.SelectIndex(-1);
            }

            this.Populate(this.SearchText);
        }
        /// <summary>
        /// Any change to the bound collection, whether add, remove, move or reset, triggers a
        /// repopulation with the current text.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Populate(this.SearchText);
        }

        public AutoCompleteSelectionMode SelectionMode
        {
            get => (AutoCompleteSelectionMode)this.GetValue(SelectionModeProperty);
            set => this.SetValue(SelectionModeProperty, value);
        }

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
                autoCompleteBox.OnSelectionModeChanged((AutoCompleteSelectionMode)e.NewValue);
        }

        /// <summary>
        /// The controller gets the new mode first. The boxes adapter is then rebound or emptied for
        /// that mode, and the visual state is refreshed.
        /// </summary>
        protected virtual void OnSelectionModeChanged(AutoCompleteSelectionMode newValue)
        {
            this._autoCompleteHelper.MakeSelection(this.SelectionMode);
            this.UpdateAddItemAdapter();
            this.GoToState(true);
        }

        public object SelectedItem
        {
            get => this.GetValue(SelectedItemProperty);
            set => this.SetValue(SelectedItemProperty, value);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
                autoCompleteBox.OnSelectedItemChanged(e.NewValue);
        }

        protected virtual void OnSelectedItemChanged(object newValue)
        {
            this._autoCompleteHelper.UpdateSelectedItem(newValue);
        }

        public IList SelectedItems
        {
            // Reading creates the collection first, so callers such as OnSearchTextChanged can
            // clear it on first use.
            get
            {
                ((ISearchableComboBox)this).InitializeSelectedItemsCollectionIfRequired();
                return (IList)this.GetValue(SelectedItemsProperty);
            }
            set => this.SetValue(SelectedItemsProperty, value);
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
                autoCompleteBox.OnSelectedItemsChanged((IList)e.NewValue);
        }

        protected virtual void OnSelectedItemsChanged(IList newValue)
        {
            // The controller is assigned in the constructor, so this check covers a change raised
            // before that assignment.
            if (this._autoCompleteHelper is null)
            {
                return;
            }

            this._autoCompleteHelper.SyncSelectedItems(newValue);

            // In Multiple mode SelectedItem follows the first entry of the list, or null when the
            // list is empty; for example, a list holding A and B makes SelectedItem A.
            if (this.SelectionMode == AutoCompleteSelectionMode.Multiple)
            {
                this.SelectedItem = this.SelectedItems != null ?
                    this.SelectedItems.OfType<object>().FirstOrDefault() :
                    null;
            }
        }

        public IEnumerable FilteredItems
        {
            get => (IEnumerable)this.GetValue(FilteredItemsProperty);
            private set => this.SetValue(FilteredItemsPropertyKey, value);
        }

        public TextSearchMode TextSearchMode
        {
            get => (TextSearchMode)this.GetValue(TextSearchModeProperty);
            set => this.SetValue(TextSearchModeProperty, value);
        }

        private static void OnTextSearchModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AutoCompleteBox)d).OnTextSearchModeChanged((TextSearchMode)e.NewValue);
        }

        protected virtual void OnTextSearchModeChanged(TextSearchMode textSearchMode)
        {
            this._autoCompleteHelper.UpdateTextSearchMode(textSearchMode);
        }

        public EmptySearchTextMode EmptySearchTextMode
        {
            get => (EmptySearchTextMode)this.GetValue(EmptySearchTextModeProperty);
            set => this.SetValue(EmptySearchTextModeProperty, value);
        }

        private static void OnEmptySearchTextModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AutoCompleteBox)d).OnEmptySearchTextModeChanged((EmptySearchTextMode)e.NewValue);
        }

        protected virtual void OnEmptySearchTextModeChanged(EmptySearchTextMode emptySearchTextMode)
        {
            this._autoCompleteHelper.UpdateEmptySearchTextMode(emptySearchTextMode);
        }

        public string TextSearchPath
        {
            get => (string)this.GetValue(TextSearchPathProperty);
            set => this.SetValue(TextSearchPathProperty, value);
        }

        private static void OnTextSearchPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AutoCompleteBox)d).OnTextSearchPathChanged();
        }

        /// <summary>
        /// The text box is refreshed after the controller gets the path, because in None mode its
        /// text is the selected item's display member.
        /// </summary>
        protected virtual void OnTextSearchPathChanged()
        {
            this._autoCompleteHelper.UpdateTextSearchPath(this.TextSearchPath);
            this.UpdateTextSourceText();
            // The path is mirrored into DisplayMemberPath only when that property is empty and has
            // no binding, so a bound value is never overwritten.
            if (string.IsNullOrEmpty(this.TextSearchPath) ||
                !string.IsNullOrEmpty(this.DisplayMemberPath))
            {
                return;
            }

            var bindingExpression = this.GetBindingExpression(DisplayMemberPathProperty);
            if (bindingExpression != null && bindingExpression.ParentBinding != null)
            {
                return;
            }

            // Example: setting TextSearchPath to Name while DisplayMemberPath is empty sets
            // DisplayMemberPath to Name. The callback for that change then finds TextSearchPath
            // non-empty and stops, so the two properties never loop.
            this.SetValue(DisplayMemberPathProperty, this.TextSearchPath);
        }

        public string DisplayMemberPath
        {
            get => (string)this.GetValue(DisplayMemberPathProperty);
            set => this.SetValue(DisplayMemberPathProperty, value);
        }

        private static void OnDisplayMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AutoCompleteBox)d).OnDisplayMemberPathChanged();
        }

        /// <summary>
        /// Mirror of OnTextSearchPathChanged in the other direction; the list box display path is
        /// updated before the copy.
        /// </summary>
        protected virtual void OnDisplayMemberPathChanged()
        {
            this.UpdateItemsControlDisplayMemberPath();
            if (string.IsNullOrEmpty(this.DisplayMemberPath) ||
                !string.IsNullOrEmpty(this.TextSearchPath))
            {
                return;
            }

            var bindingExpression = this.GetBindingExpression(TextSearchPathProperty);
            if (bindingExpression != null && bindingExpression.ParentBinding != null)
            {
                return;
            }

            this.SetValue(TextSearchPathProperty, this.DisplayMemberPath);
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        public DataTemplate BoxesItemTemplate
        {
            get => (DataTemplate)this.GetValue(BoxesItemTemplateProperty);
            set => this.SetValue(BoxesItemTemplateProperty, value);
        }

        public DataTemplate BoxItemTemplate
        {
            get => (DataTemplate)this.GetValue(BoxItemTemplateProperty);
            set => this.SetValue(BoxItemTemplateProperty, value);
        }

        public bool IsDropDownOpen
        {
            get => (bool)this.GetValue(IsDropDownOpenProperty);
            set => this.SetValue(IsDropDownOpenProperty, value);
        }

        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
                autoCompleteBox.OnIsDropDownOpenChanged((bool)e.NewValue);
        }

        /// <summary>
        /// In the other modes the property value changes without this method touching the popup.
        /// </summary>
        protected virtual void OnIsDropDownOpenChanged(bool isOpen)
        {
            if (this.AutoCompleteMode is not (AutoCompleteMode.None or AutoCompleteMode.Suggest))
            {
                return;
            }

            if (isOpen)
            {
                this.OpenDropDown();
            }
            else
            {
                this.CloseDropDown();
            }
        }

        public AutoCompleteDropDownPlacement DropDownPlacement
        {
            get => (AutoCompleteDropDownPlacement)this.GetValue(DropDownPlacementProperty);
            set => this.SetValue(DropDownPlacementProperty, value);
        }

        private static void OnDropDownPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Placement decides both the star width source and the popup's placement target, so
            // both are recomputed.
            if (d is AutoCompleteBox autoCompleteBox)
            {
                autoCompleteBox.UpdateDropDownWidth();
                autoCompleteBox.InitializeDropDownPopup();
            }
        }

        public DataTemplate DropDownItemTemplate
        {
            get => (DataTemplate)this.GetValue(DropDownItemTemplateProperty);
            set => this.SetValue(DropDownItemTemplateProperty, value);
        }

        public GridLength DropDownWidth
        {
            get => (GridLength)this.GetValue(DropDownWidthProperty);
            set => this.SetValue(DropDownWidthProperty, value);
        }

        private static void OnDropDownWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
            {
                autoCompleteBox.UpdateDropDownWidth();
            }
        }

        public double MinDropDownWidth
        {
            get => (double)this.GetValue(MinDropDownWidthProperty);
            set => this.SetValue(MinDropDownWidthProperty, value);
        }

        public double MaxDropDownWidth
        {
            get => (double)this.GetValue(MaxDropDownWidthProperty);
            set => this.SetValue(MaxDropDownWidthProperty, value);
        }

        public double MaxDropDownHeight
        {
            get => (double)this.GetValue(MaxDropDownHeightProperty);
            set => this.SetValue(MaxDropDownHeightProperty, value);
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get => (AutoCompleteMode)this.GetValue(AutoCompleteModeProperty);
            set => this.SetValue(AutoCompleteModeProperty, value);
        }

        private static void OnAutoCompleteModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
                autoCompleteBox.OnAutoCompleteModeChanged((AutoCompleteMode)e.NewValue);
        }

        protected virtual void OnAutoCompleteModeChanged(AutoCompleteMode newValue)
        {
            this._autoCompleteHelper.UpdateAutoCompleteMode(AutoCompleteMode);
        }

        public Style TextBoxStyle
        {
            get => (Style)this.GetValue(TextBoxStyleProperty);
            set => this.SetValue(TextBoxStyleProperty, value);
        }

        private static void OnTextBoxStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
                autoCompleteBox.OnTextBoxStyleChanged();
        }

        /// <summary>
        /// Before the text box exists, InitializeTextBoxPart applies the style when it creates the
        /// box.
        /// </summary>
        protected virtual void OnTextBoxStyleChanged()
        {
            if (this._textBoxPart is not null)
            {
                this._textBoxPart.Style = this.TextBoxStyle;
            }
        }

        /// <summary>
        /// Needs the text box created during OnApplyTemplate; before that the field is null.
        /// </summary>
        public void SelectAllText()
        {
            this._textBoxPart.SelectAll();
        }

        public string SearchText
        {
            get => (string)this.GetValue(SearchTextProperty);
            set => this.SetValue(SearchTextProperty, value);
        }

        private static void OnSearchTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The text box mirrors SearchText, with null treated as empty. In None mode an empty
            // text also clears SelectedItems, so erasing the text drops the selection; in other
            // modes the boxes keep their items.
            AutoCompleteBox autoCompleteBox = d as AutoCompleteBox;
            if (autoCompleteBox == null)
                return;
            if (autoCompleteBox._textSource is not null)
            {
                autoCompleteBox._textSource.Text = autoCompleteBox.SearchText ?? string.Empty;
                if (string.IsNullOrEmpty(autoCompleteBox._textSource.Text) &&
                    autoCompleteBox.SelectionMode == AutoCompleteSelectionMode.None)
                {
                    autoCompleteBox.SelectedItems?.Clear();
                }
            }
            autoCompleteBox.OnSearchTextChanged();
        }

        private void OnSearchTextChanged()
        {
            if (this.SearchTextChanged is null)
            {
                return;
            }
            this.SearchTextChanged(this, EventArgs.Empty);
        }

        public bool IsHighlighted
        {
            get => (bool)this.GetValue(IsHighlightedProperty);
            set => this.SetValue(IsHighlightedProperty, value);
        }

        private static void OnIsHighlightedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AutoCompleteBox autoCompleteBox)
                autoCompleteBox.OnIsHighlightedChanged();
        }

        protected virtual void OnIsHighlightedChanged()
        {
            this.GoToState(true);
        }

        /// <summary>
        /// Checks the logical focus of the focus scope. Popup content lives in its own visual tree,
        /// so IsAncestorOf misses it; the Parent test catches a focused element whose parent is the
        /// list box.
        /// </summary>
        internal bool IsKeyboardFocusWithinInternal
        {
            get
            {
                var keyboardFocus = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as FrameworkElement;
                if (keyboardFocus == null)
                {
                    return false;
                }

                if (keyboardFocus == this || this.IsAncestorOf(keyboardFocus))
                {
                    return true;
                }

                return keyboardFocus.Parent == this._itemsControlPart;
            }
        }

        /// <summary>
        /// Order matters. The list box must exist before UpdateDropDownWidth runs, and the boxes
        /// adapter must exist before the text box is placed into it. The text box must exist before
        /// the popup is set up, since it may be the placement target.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.InitializeItemsControlPart();
            this.InitializeBoxesItemsControl();
            this.InitializeTextBoxPart();
            this._autoCompleteHelper.SetItemsControl(this._itemsControlPart);
            this.InitializeDropDownPopup();
            this.GoToState(false);
        }

        /// <summary>
        /// Does nothing while keyboard focus is outside the control, so source changes made while
        /// the control is unfocused start no search.
        /// </summary>
        public void Populate(string searchText)
        {
            if (!this.IsKeyboardFocusWithin)
            {
                return;
            }

            this._autoCompleteHelper.Populate(searchText);
        }

        /// <summary>
        /// In the common group, Disabled wins over DropDownOpen, which wins over MouseOver or
        /// Normal. In the focus group, IsKeyboardFocusWithinInternal decides, so focus inside the
        /// popup list still counts as focused.
        /// </summary>
        protected void GoToState(bool useTransition)
        {
            if (!this.IsEnabled)
            {
                this.GoToState(CommonState_Disabled, useTransition);
            }
            else if (this.IsDropDownOpen)
            {
                this.GoToState(PopupState_DropDownOpen, useTransition);
            }
            else
            {
                this.GoToState(this.IsHighlighted ? CommonState_MouseOver : CommonState_Normal, useTransition);
            }

            if (this.IsKeyboardFocusWithinInternal)
            {
                this.GoToState(FocusState_Focused, useTransition);
            }
            else
            {
                this.GoToState(FocusState_Unfocused, useTransition);
            }
        }
        /// <summary>
        /// LostFocus and GotFocus both refresh the states, since the focus group depends on where
        /// focus went.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            this.GoToState(true);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.GoToState(true);
        }

        /// <summary>
        /// Forwards focus to the text box. When no FrameworkElement holds logical focus, or the
        /// text box does not exist yet, a flag defers the move to the text box's Loaded event. Once
        /// focus lands on the text box with the drop-down closed, a population with empty text
        /// runs, and the controller's EmptySearchTextMode decides what it shows.
        /// </summary>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (!(FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) is FrameworkElement) || this._textBoxPart is null)
            {
                this._shouldFocusTextBoxPartOnLoaded = true;
            }
            else if (!this._textBoxPart.IsFocused && !this._textBoxPart.IsKeyboardFocusWithin)
            {
                this._textBoxPart.Focus();
                this._shouldFocusTextBoxPartOnLoaded = false;
            }
            this.GoToState(true);

            if (!this.IsDropDownOpen && this._textBoxPart == e.NewFocus)
            {
                this.Populate(string.Empty);
            }
        }

        /// <summary>
        /// A new args object is needed because the controller's args carry a different routed
        /// event; only the removed and added lists are copied.
        /// </summary>
        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, e.RemovedItems, e.AddedItems));
        }

        /// <summary>
        /// Handlers may set Cancel; ISearchableComboBox.OnPopulating reports the negated value to
        /// the controller.
        /// </summary>
        protected virtual void OnPopulating(CancelRoutedEventArgs e)
        {
            if (this.Populating is null)
            {
                return;
            }
            this.Populating(this, e);
        }

        protected virtual void OnPopulated(EventArgs e)
        {
            if (this.Populated is null)
            {
                return;
            }
            this.Populated(this, e);
        }

        /// <summary>
        /// Nothing happens when the sender is not an AutoCompleteBox; otherwise the parameter is
        /// passed unchecked to the controller.
        /// </summary>
        private static void OnRemoveItemExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(sender is AutoCompleteBox autoCompleteBox))
                return;
            autoCompleteBox._autoCompleteHelper.Remove(e.Parameter);
        }

        private static void OnQueryRemoveItemCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Takes a fresh list snapshot on each call. OfType&lt;object&gt; skips null entries, so a
        /// source of A, null, B yields two items, and a null source yields an empty list.
        /// </summary>
        private IList GetItems()
        {
            return (this.ItemsSource is not null ? this.ItemsSource.OfType<object>() : Enumerable.Empty<object>()).ToList();
        }

        /// <summary>
        /// Runs on every load. IsEnabledChanged and Unloaded are attached here and detached in
        /// OnUnloaded, so repeated load cycles do not stack handlers.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.GoToState(true);
            this.IsEnabledChanged += this.OnIsEnabledChanged;
            this.Unloaded += this.OnUnloaded;
            this._isLoaded = true;
            // In None mode the text box shows the selected item's display text from the start.
            if (this.SelectionMode == AutoCompleteSelectionMode.None)
            {
                this.UpdateSearchText();
            }
            // After an unload has emptied the boxes collection, the adapter is rebuilt and the
            // text box is placed into it again.
            if (this._shouldInitializeBoxesItemsControl)
            {
                this.InitializeBoxesItemsControl();
                this.InitializeTextBoxPart();
                _shouldInitializeBoxesItemsControl = false;
            }
        }

        /// <summary>
        /// Releases the handlers on the text box and the text source, then empties the boxes
        /// collection and sets the flag that triggers its rebuild on the next load.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.IsEnabledChanged -= this.OnIsEnabledChanged;
            this.Unloaded -= this.OnUnloaded;
            if (this._textBoxPart is not null)
            {
                this._textBoxPart.Loaded -= this.OnTextBoxPartLoaded;
                this._textBoxPart.KeyUp -= this.OnTextBoxPartKeyUp;
                this._textBoxPart.SizeChanged -= this.OnTextBoxPartSizeChanged;
                this._textBoxPart.LostFocus -= this.OnTextBoxPartLostFocus;
            }
            if (this._textSource is not null)
            {
                this._textSource.TextChangedByUserInteraction -= this.OnTextSourceTextChangedByUserInteraction;
            }
            if (this._autoCompleteBoxesItemsControl is not null)
            {
                ((AddItemAdapterCollection)this._autoCompleteBoxesItemsControl.ItemsSource).Clear();
                this._shouldInitializeBoxesItemsControl = true;
            }
            // RemoveHandler matches delegates by target and method, so a fresh delegate removes
            // the one added in the constructor.
            this.RemoveHandler(PreviewKeyDownEvent, new KeyEventHandler(this.OnAutoCompleteBoxPreviewKeyDown));
            this._isLoaded = false;
        }

        private void OnAutoCompleteBoxKeyDown(object sender, KeyEventArgs e)
        {
            Key systemKey = e.Key;
            // Keys already handled by a list item are skipped, so the list's own navigation is not
            // processed twice.
            if (e.Handled && e.OriginalSource is ListBoxItem)
                return;
            // Alt combinations arrive as Key.System with the real key in SystemKey; for example,
            // Alt+Down passes Down on.
            if (e.Key == Key.System)
                systemKey = e.SystemKey;
            // The controller reports whether it consumed the key, and only then is the event
            // marked handled.
            var flag = this.HandleKeyDown(systemKey, this.IsDropDownOpen);
            if (!flag)
                return;
            e.Handled = true;
        }

        /// <summary>
        /// Runs for handled events too, so the controller hears about every key before the
        /// control's own handling.
        /// </summary>
        private void OnAutoCompletePreviewKeyDown(object sender, KeyEventArgs e)
        {
            this._autoCompleteHelper.OnPreviewKeyDown();
        }

        private void OnAutoCompleteBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var selectionAdapter = this._autoCompleteHelper.Selector;
            bool flag;
            // The selector flag is reassigned on every key press. It is true for Backspace, for
            // Delete with any modifiers and for Ctrl+X, and false for any other key.
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                flag = true;
            }
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Control && e.Key == Key.X)
            {
                flag = true;
            }
            else
            {
                flag = e.KeyboardDevice.Modifiers == ModifierKeys.Shift && e.Key == Key.Delete;
            }
            selectionAdapter.SetHandleSelectedItemSetter(flag);
            // Enter pushes SearchText to its binding source immediately, which matters when the
            // binding does not update on each property change.
            if (e.Key == Key.Enter)
            {
                BindingExpression bindingExpression = this.GetBindingExpression(AutoCompleteBox.SearchTextProperty);
                if (bindingExpression == null)
                    return;
                bindingExpression.UpdateSource();
            }
        }

        private void OnAutoCompleteBoxMouseEnter(object sender, MouseEventArgs e)
        {
            this.IsHighlighted = true;
        }

        private void OnAutoCompleteBoxMouseLeave(object sender, MouseEventArgs e)
        {
            this.IsHighlighted = false;
        }

        private void OnAutoCompleteBoxMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // While the popup is open, marking the wheel event handled keeps ancestors such as a
            // ScrollViewer from scrolling.
            if (!this.IsDropDownOpen)
            {
                return;
            }

            e.Handled = true;
        }

        private void OnAutoCompleteBoxPopulated(object sender, EventArgs e)
        {
            // After each population, the list box selection is cleared whenever the selector asks
            // for a reset.
            if (this._itemsControlPart is null || !this._autoCompleteHelper.Selector.ShouldResetSelection)
            {
                return;
            }

            this._itemsControlPart.SelectedIndex = -1;
        }

        private void OnAutoCompleteHelperSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only additions update the text, so removing a box leaves the typed text alone; in
            // Multiple mode the text is cleared after each added item.
            if (e.AddedItems.Count > 0)
            {
                this.UpdateSearchText();
            }

            this.OnSelectionChanged(e);
        }

        private void OnLostFocusInternal(object sender, RoutedEventArgs e)
        {
            this.GoToState(true);
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.GoToState(true);
        }

        private void OnAutoCompleteBoxSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // With ShowItemsOnly on, resizing the control does not recompute the list width here.
            if (!this.ShowItemsOnly)
            {
                this.UpdateDropDownWidth();
            }
        }

        private void HandleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs for handled events too, but only when the control itself is the original
            // source.
            if (e.OriginalSource != this)
            {
                return;
            }
            var relativePoint = e.GetPosition(this._itemsControlPart);
            var itemsControlItem = this._itemsControlPart.TryFindFromPoint<ListBoxItem>(relativePoint);
            // The item under the pointer is accepted only when its nearest ListBox is this list
            // part. The item is then selected and applied, and the click is consumed.
            if (itemsControlItem is not null && itemsControlItem.TryFindParent<ListBox>() == this._itemsControlPart)
            {
                if (!itemsControlItem.IsSelected)
                    itemsControlItem.IsSelected = true;
                this.ApplySelectedItem();
                e.Handled = true;
            }
        }

        private void HandleMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var originalSource = e.OriginalSource;

            if (originalSource != this)
            {
                return;
            }

            var relativePoint = e.GetPosition(this._itemsControlPart);
            var itemsControlItem = this._itemsControlPart.TryFindFromPoint<ListBoxItem>(relativePoint);
            // Same as the left button, except that IsSelected is set even when it is already true.
            if (itemsControlItem is not null && itemsControlItem.TryFindParent<ListBox>() == this._itemsControlPart)
            {
                itemsControlItem.IsSelected = true;
                this.ApplySelectedItem();
                e.Handled = true;
            }
        }

        /// <summary>
        /// With nothing selected, this is a no-op. Otherwise it hands the list index to the
        /// controller, returns focus to the text box for more typing, and sets the controller's
        /// HandleSelectedItemSetter flag.
        /// </summary>
        private void ApplySelectedItem()
        {
            if (this._itemsControlPart.SelectedItem == null)
                return;
            this._autoCompleteHelper.SelectIndex(this._itemsControlPart.SelectedIndex);
            this._textBoxPart.Focus();
            this._autoCompleteHelper.HandleSelectedItemSetter = true;
        }

        private void InitializeItemsControlPart()
        {
            // The cast throws when the part has a different type; a missing part leaves null, and
            // the width update then returns early.
            this._itemsControlPart = (ListBox)this.GetTemplateChild(PART_ListBox);
            this.UpdateItemsControlDisplayMemberPath();
            this.UpdateDropDownWidth();
        }

        private void InitializeBoxesItemsControl()
        {
            AddItemAdapterCollection addItemAdapterCollection;
            // The old adapter is detached from the control before it is cleared.
            if (this._autoCompleteBoxesItemsControl is not null)
            {
                addItemAdapterCollection = (AddItemAdapterCollection)this._autoCompleteBoxesItemsControl.ItemsSource;
                this._autoCompleteBoxesItemsControl.ItemsSource = null;
                addItemAdapterCollection.Clear();
            }
            AutoCompleteBox autoCompleteBox = this;

            var autoCompleteBoxesItemsControl = (AutoCompleteBoxesItemsControl)this.GetTemplateChild(PART_Boxes);

            autoCompleteBox._autoCompleteBoxesItemsControl = autoCompleteBoxesItemsControl;

            // The boxes control is optional: without PART_Boxes the field is null and no adapter
            // is created.
            if (this._autoCompleteBoxesItemsControl is null)
            {
                return;
            }

            // The extra item goes last, and InitializeTextBoxPart puts the text box there, so the
            // text box follows the boxes.
            addItemAdapterCollection = new AddItemAdapterCollection
            {
                AdditemPosition = AdditionalItemPosition.Last
            };

            this.SetSourceToAdditemAdapter(addItemAdapterCollection);
            this._autoCompleteBoxesItemsControl.ItemsSource = addItemAdapterCollection;
        }

        private void InitializeTextBoxPart()
        {
            Binding binding = null;
            // The text box is created in code only once and reused across template changes; its
            // handlers and visibility binding are attached only at creation.
            if (this._textBoxPart is null)
            {
                var textBox = new TextBox { Name = nameof(_textBoxPart) };
                textBox.Style = this.TextBoxStyle;
                textBox.Text = this.SearchText ?? string.Empty;
                this._textBoxPart = textBox;
                this._textBoxPart.SizeChanged += this.OnTextBoxPartSizeChanged;
                this._textBoxPart.Loaded += this.OnTextBoxPartLoaded;
                this._textBoxPart.KeyUp += this.OnTextBoxPartKeyUp;
                this._textBoxPart.LostFocus += this.OnTextBoxPartLostFocus;
                // FindAncestor resolves once the text box sits under this control in the tree;
                // ShowItemsOnly true gives Collapsed, and false gives Visible.
                binding = new Binding(ShowItemsOnlyProperty.Name)
                {
                    RelativeSource = new RelativeSource(mode: RelativeSourceMode.FindAncestor,
                        ancestorType: typeof(AutoCompleteBox), ancestorLevel: 1),
                    Mode = BindingMode.OneWay,
                    Converter = new BooleanToVisibilityConverter { TrueValue = Visibility.Collapsed, FalseValue = Visibility.Visible }
                };
                this._textBoxPart.SetBinding(UIElement.VisibilityProperty, binding);
            }

            // Requires InitializeBoxesItemsControl to have run first, so that the adapter exists
            // to hold the text box.
            if (this._autoCompleteBoxesItemsControl is not null &&
                this._autoCompleteBoxesItemsControl.ItemsSource is AddItemAdapterCollection)
            {
                ((AddItemAdapterCollection)this._autoCompleteBoxesItemsControl.ItemsSource).ContentControlContent = this._textBoxPart;
            }

            // The previous text source is unsubscribed and, when it is a TextBoxTextSource,
            // disposed before its replacement wraps the same text box.
            if (this._textSource is not null)
            {
                this._textSource.TextChangedByUserInteraction -= this.OnTextSourceTextChangedByUserInteraction;
                if (this._textSource is TextBoxTextSource textBoxTextSource)
                {
                    textBoxTextSource.Dispose();
                }
            }

            this._textSource = new TextBoxTextSource(this._textBoxPart);

            this._textSource.TextChangedByUserInteraction += this.OnTextSourceTextChangedByUserInteraction;

            // The controller reads and writes text through this source; the final sync shows the
            // selected item's text or SearchText.
            this._autoCompleteHelper.SetTextSource(this._textSource);

            this.UpdateTextSourceText();
        }

        private void OnTextBoxPartLostFocus(object sender, RoutedEventArgs e)
        {
            // Setting SearchText here also runs OnSearchTextChanged, which in None mode clears
            // SelectedItems.
            if (this.ClearOnLostFocus)
            {
                this.SearchText = string.Empty;
            }
        }

        private void OnTextBoxPartSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps a star width tracking the text box when placement follows it.
            this.UpdateDropDownWidth();
        }

        private void OnTextBoxPartLoaded(object sender, RoutedEventArgs e)
        {
            // Runs on each load of the text box; the flag is cleared only when OnGotKeyboardFocus
            // moves focus directly.
            if (this._shouldFocusTextBoxPartOnLoaded)
            {
                _textBoxPart.Focus();
            }
        }

        private void OnTextBoxPartKeyUp(object sender, KeyEventArgs e)
        {
            if (this._itemsControlPart is null || this._autoCompleteHelper.Selector is null)
            {
                return;
            }

            // Scrolling is queued on the dispatcher so it runs after the current key processing,
            // using the selector's item at the time of the key up.
            this._itemsControlPart.Dispatcher.BeginInvoke(
                new Action<ListBox, object>((listBox, obj) => listBox.ScrollIntoView(obj)),
                this._itemsControlPart,
                this._autoCompleteHelper.Selector.SelectedItem);
        }

        private void OnTextSourceTextChangedByUserInteraction(object sender, TextChangedByUserInteractionEventArgs e)
        {
            this.SearchText = this._autoCompleteHelper.DisplayMemberPath;
        }

        private bool HandleKeyDown(Key systemKey, bool isDropDownOpen)
        {
            return this._autoCompleteHelper.HandleKeyDown(systemKey, isDropDownOpen);
        }

        private void InitializeDropDownPopup()
        {
            // Any earlier wrapper is detached and disposed before the template popup is wrapped
            // again; without PART_Popup the field stays null.
            if (this._popupWrapper is not null)
            {
                this._popupWrapper.Opened -= this.OnPopupWrapperOpened;
                this._popupWrapper.Closed -= this.OnPopupWrapperClosed;
                this._popupWrapper.Dispose();
                _popupWrapper = null;
            }

            var popup = this.GetTemplateChild(PART_Popup) as Popup;

            if (popup is null)
            {
                return;
            }

            // Control placement targets the whole control; any other value targets the text box,
            // which must already exist.
            var uiElement = this.DropDownPlacement == AutoCompleteDropDownPlacement.Control ? (UIElement)this : this._textBoxPart;

            popup.PlacementTarget = uiElement;

            // The wrapper receives this control, which implements IPopupCloseRules.
            this._popupWrapper = popup.WrapAutoCompleteBox(this, true);
            this._popupWrapper.Opened += this.OnPopupWrapperOpened;
            this._popupWrapper.Closed += this.OnPopupWrapperClosed;
        }

        private void OnPopupWrapperOpened(object sender, EventArgs e)
        {
            // The guards avoid setting an equal value. When the property does change, its callback
            // sets IsOpen to the state the popup already has.
            if (!this.IsDropDownOpen)
            {
                this.IsDropDownOpen = true;
            }
        }

        private void OnPopupWrapperClosed(object sender, EventArgs e)
        {
            if (this.IsDropDownOpen)
            {
                this.IsDropDownOpen = false;
            }
        }

        /// <summary>
        /// Example: a DropDownWidth of 250 sets Width to 250, and Auto sets NaN so the list sizes
        /// to its content. Any star value, such as 1* or 3*, copies the ActualWidth of the control
        /// or of the text box, depending on placement. Min and max widths are not applied here.
        /// </summary>
        private void UpdateDropDownWidth()
        {
            var listBoxPart = this._itemsControlPart;

            if (listBoxPart is null)
            {
                return;
            }

            var dropDownWidth = this.DropDownWidth;

            if (dropDownWidth.IsAbsolute)
            {
                listBoxPart.Width = dropDownWidth.Value;

                return;
            }

            if (dropDownWidth.IsAuto)
            {
                listBoxPart.Width = double.NaN;

                return;
            }

            // A star width with no text box yet leaves the width unchanged.
            if (!dropDownWidth.IsStar || this._textBoxPart is null)
            {
                return;
            }

            listBoxPart.Width = this.DropDownPlacement == AutoCompleteDropDownPlacement.Control ? this.ActualWidth : this._textBoxPart.ActualWidth;
        }

        private void GoToState(string name, bool useTransitions)
        {
            // Empty names are skipped; VisualStateManager returns false for states the template
            // does not define.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            VisualStateManager.GoToState(this, name, useTransitions);
        }

        private void UpdateAddItemAdapter()
        {
            if (this._autoCompleteBoxesItemsControl is null)
            {
                return;
            }

            if (this._autoCompleteBoxesItemsControl.ItemsSource is not AddItemAdapterCollection autoCompleteBoxesItemsControlSource)
            {
                return;
            }

            this.SetSourceToAdditemAdapter(autoCompleteBoxesItemsControlSource);
        }

        private void SetSourceToAdditemAdapter(AddItemAdapterCollection addItemAdapter)
        {
            // Outside None mode, the adapter's Source is bound to a SelectedItems path. In None
            // mode it gets an empty sequence, so only the extra item, the text box, is shown.
            if (this.SelectionMode != AutoCompleteSelectionMode.None)
            {
                BindingOperations.SetBinding(addItemAdapter, AddItemAdapterCollection.SourceProperty, new Binding(SelectedItemsProperty.Name)
                {
                    RelativeSource = RelativeSource.Self
                });
                return;
            }
            addItemAdapter.Source = Enumerable.Empty<object>();
        }

        /// <summary>
        /// Precedence: a selected item's display member in None mode, otherwise SearchText,
        /// otherwise empty text.
        /// </summary>
        private void UpdateTextSourceText()
        {
            if (this._textSource is null)
            {
                return;
            }

            var selectedItem = this.SelectedItem;

            if (selectedItem is not null && this.SelectionMode == AutoCompleteSelectionMode.None)
            {
                this._textSource.Text = this._autoCompleteHelper.DisplayMemberProvider.GetDisplayMember(this.SelectedItem);
                return;
            }

            if (this.SearchText is not null)
            {
                this._textSource.Text = this.SearchText;
                return;
            }

            this._textSource.Text = string.Empty;
        }

        private void UpdateItemsControlDisplayMemberPath()
        {
            if (this.DropDownItemTemplate is not null || this._itemsControlPart is null)
            {
                return;
            }

            this._itemsControlPart.DisplayMemberPath = this.DisplayMemberPath;
        }

        /// <summary>
        /// Multiple clears the text so the next item can be typed. None shows the selected item's
        /// display member and skips when the item, the controller or its provider is missing. Any
        /// other mode leaves SearchText unchanged.
        /// </summary>
        private void UpdateSearchText()
        {
            var selectionMode = this.SelectionMode;

            switch (selectionMode)
            {
                case AutoCompleteSelectionMode.Multiple:
                    this.SearchText = string.Empty;
                    break;
                case AutoCompleteSelectionMode.None:
                    if (this.SelectedItem is null || this._autoCompleteHelper is null || this._autoCompleteHelper.DisplayMemberProvider is null)
                    {
                        break;
                    }

                    this.SearchText = this._autoCompleteHelper.DisplayMemberProvider.GetDisplayMember(this.SelectedItem);
                    break;
            }
        }

        /// <summary>
        /// Depends on the wrapper created in InitializeDropDownPopup.
        /// </summary>
        private void OpenDropDown()
        {
            this._popupWrapper.IsOpen = true;
        }

        /// <summary>
        /// Also clears the list selection, so reopening starts with no highlighted item.
        /// </summary>
        private void CloseDropDown()
        {
            this._popupWrapper.IsOpen = false;
            this._itemsControlPart.SelectedIndex = -1;
        }

        /// <summary>
        /// Mouse down never closes the popup; the decision is made on mouse up.
        /// </summary>
        bool IPopupCloseRules.ShouldCloseOnMouseButtonDown(UIElement eventOriginalSource)
        {
            return false;
        }

        /// <summary>
        /// Releases on the boxes control or inside it keep the popup open; any other release closes
        /// it.
        /// </summary>
        bool IPopupCloseRules.ShouldCloseOnMouseButtonUp(UIElement eventOriginalSource)
        {
            if (this._autoCompleteBoxesItemsControl.IsAncestorOf(eventOriginalSource))
            {
                return false;
            }

            return this._autoCompleteBoxesItemsControl != eventOriginalSource;
        }

        /// <summary>
        /// With no focused element the popup stays open; otherwise it closes unless focus moved to
        /// an element whose parent is the list box.
        /// </summary>
        bool IPopupCloseRules.ShouldCloseOnKeyboardFocusWithinChanged(UIElement eventOriginalSource)
        {
            var keyboardFocus = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as FrameworkElement;
            switch (keyboardFocus)
            {
                case not null:
                    return this._itemsControlPart != keyboardFocus.Parent;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for sources inside this control that are neither the text box nor inside the
        /// boxes control.
        /// </summary>
        bool IPopupCloseRules.ShouldRecaptureMouse(DependencyObject eventOriginalSource)
        {
            var autoCompleteBox = eventOriginalSource.TryFindParent<AutoCompleteBox>();
            return eventOriginalSource != this._textBoxPart && autoCompleteBox == this && !this._autoCompleteBoxesItemsControl.IsAncestorOf(eventOriginalSource);
        }

        /// <summary>
        /// Gives the controller write access to the read-only FilteredItems property.
        /// </summary>
        IEnumerable ISearchableComboBox.FilteredItems
        {
            get => this.FilteredItems;
            set => this.FilteredItems = value;
        }

        /// <summary>
        /// Raises Populating and returns true when no handler cancelled.
        /// </summary>
        bool ISearchableComboBox.OnPopulating(string text)
        {
            var e = new CancelRoutedEventArgs();
            this.OnPopulating(e);
            return !e.Cancel;
        }

        /// <summary>
        /// The text argument is not forwarded; Populated gets empty args.
        /// </summary>
        void ISearchableComboBox.OnPopulated(string text)
        {
            this.OnPopulated(EventArgs.Empty);
        }

        /// <summary>
        /// Creates the collection only when none is set; GetSelectedItems reads the raw value and
        /// can still return null before this runs.
        /// </summary>
        void ISearchableComboBox.InitializeSelectedItemsCollectionIfRequired()
        {
            if (this.GetValue(SelectedItemsProperty) == null)
            {
                this.SetValue(SelectedItemsProperty, new AutoCompleteItemsCollection());
            }
        }

        IList ISearchableComboBox.GetSelectedItems()
        {
            return (IList)this.GetValue(SelectedItemsProperty);
        }
        #endregion Interfaces
    }
}
