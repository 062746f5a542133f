using System.Diagnostics;
using System.Linq.Expressions;
using System.Collections.ObjectModel;

namespace SoldeVik.TelroDor.UI.ViewModels;

/// <summary>
/// Base class for all ViewModel classes displayed by TreeViewItems.  This acts as an adapter between a raw data object and a TreeViewItem.
/// </summary>
public class TreeViewItemViewModel : BaseViewModel
{
    #region Fields

    private static readonly TreeViewItemViewModel DummyChild = new();

    private bool _isExpanded;
    private bool _isSelected;
    private bool _isLoading;

    private readonly bool _lazyLoadChildren;

    #endregion Fields

    #region Constructors

    private TreeViewItemViewModel()
    { }

    protected TreeViewItemViewModel(TreeViewItemViewModel parent, bool lazyLoadChildren)
    {
        Parent = parent;
        Children = new ObservableCollection<TreeViewItemViewModel>();
        _lazyLoadChildren = lazyLoadChildren;

        if (lazyLoadChildren)
            Children.Add(DummyChild);
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Returns the logical child items of this object.
    /// </summary>
    public ObservableCollection<TreeViewItemViewModel> Children { get; }

    /// <summary>
    /// Gets/sets whether the child item has a dummy placeholder child
    /// </summary>
    public bool HasDummyChild
    {
        get => Children.Count == 1 && Children[0] == DummyChild;
        private set
        {
            if (HasDummyChild == value)
                return;

            OnPropertyChanging(() => HasDummyChild);

            if (!value)
                Children.Remove(DummyChild);
            else
            {
                Children.Clear();
                Children.Add(DummyChild);
            }

            OnPropertyChanged(() => HasDummyChild);
        }
    }

    /// <summary>
    /// Gets/sets whether the TreeViewItem 
    /// associated with this object is expanded.
    /// </summary>
    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            if (value != _isExpanded)
            {
                OnPropertyChanging(() => IsExpanded);
                _isExpanded = value;
                OnPropertyChanged(() => IsExpanded);
            }

            // Expand all the way up to the root.
            if (_isExpanded == false)
                return;
            if (Parent != null)
                Parent.IsExpanded = true;

            // Lazy load the child items, if necessary.
            if (HasDummyChild)
            {
                HasDummyChild = false;
                LoadChildren();
            }
        }
    }

    /// <summary>
    /// Gets/sets whether the TreeViewItem 
    /// associated with this object is selected.
    /// </summary>
    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (value == _isSelected)
                return;

            OnPropertyChanging(() => IsSelected);

            _isSelected = value;

            OnPropertyChanged(() => IsSelected);
        }
    }

    /// <summary>
    /// Gets/sets whether the child items are being loaded
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        protected set
        {
            if (_isLoading == value)
                return;
            OnPropertyChanging(() => IsLoading);
            _isLoading = value;

            OnPropertyChanged(() => IsLoading);
        }
    }

    public TreeViewItemViewModel Parent { get; }

    #endregion Properties

    #region Methods

    public void Reset()
    {
        IsExpanded = false;
        if (_lazyLoadChildren)
            HasDummyChild = true;
    }

    protected virtual void LoadChildren()
    {
    }

    #endregion Methods
}
