/*
 * Wraps an ICommandDescriptor as a bindable navigator item. The constructor copies the
 * descriptor's fields into properties, builds the search tags and subscribes to descriptor changes
 * so that Icon stays current. A click runs the descriptor through ExecuteEx, which records
 * statistics before and after the call. Favorite state is kept in FavoritesStore under Id rather
 * than in this object. Derived classes may call UpdateVideoUrl to enable the watch-video command
 * once a URL resolves, and disposing unsubscribes from the descriptor and disposes it if it can be
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Commands;
using System.Linq;
using System.ComponentModel;
using System.Collections;

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Items;

public abstract class ItemViewModel : BaseViewModel, IDisposable
{
    #region Protected
    /// <summary>
    /// The wrapped descriptor, also exposed internally as Item; this view model disposes it when it
    /// implements IDisposable.
    /// </summary>
    protected readonly ICommandDescriptor _item;
    #endregion

    #region Private
    private bool _isItemSelected;
    private string _name;
    private string _caption;
    private string _category;
    private string _description;
    private string _videoURL;
    private ICommand _watchVideoCommand;
    private bool _disposed;
    private IEnumerable<string> _tags = [];
    #endregion

    public ItemViewModel(ICommandDescriptor item)
    {
        _item = item;
        item.PropertyChanged += OnItemPropertyChanged;
        Id = item.ID;
        Name = item.Name;
        Caption = item.Caption;
        Description = item.Description;
        Category = item.Category;
        Icon = item.IconId;

        // UpdateTags looks up resources by Id, so it must run after Id is assigned above.
        UpdateTags();
        IsItemSelected = item.IsChecked;
        ClickCommand = new RelayCommand2(_ => Execute());
        TagClickCommand = new RelayCommand2(x => SearchByTag(x));
    }

    internal ICommandDescriptor Item => _item;

    private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ICommandDescriptor.Name))
        {
            OnPropertyChanged(nameof(Name));
            return;
        }
        if (e.PropertyName == nameof(ICommandDescriptor.IconId))
        {
            Icon = _item.IconId;
            OnPropertyChanged(nameof(Icon));
        }
    }

    public string Id { get; protected set; }

    public string Name
    {
        get => _name;
        set { _name = value; OnPropertyChanged(()=>Name); }
    }

    public string Caption
    {
        get => _caption;
        set { _caption = value; OnPropertyChanged(()=>Caption); }
    }
    public string Description
    {
        get => _description;
        set { _description = value; OnPropertyChanged(()=>Description); }
    }

    public string Category
    {
        get => _category;
        set { _category = value; OnPropertyChanged(()=>Category); }
    }

    public string Icon { get; protected set; }
    public bool IsFavorite
    {
        get => FavoritesStore.IsFavorite(Id);
        set
        {   
            // The early return stops a duplicate store entry and skips the change notification
            // when the value is unchanged.
            if(FavoritesStore.IsFavorite(Id) == value) return;
            if (value)
                FavoritesStore.AddItem(_item.Name, Id);
            else
                FavoritesStore.Remove(Id);
            OnPropertyChanged(()=>IsFavorite);
        }
    }

    public bool IsEnabled => _item.IsEnabled;

    public void RefreshCanExecute() => OnPropertyChanged(() => IsEnabled);

    public Action<string> SearchByTagAction { get; set; }

    public ICommand TagClickCommand { get; }

    public void SearchByTag(object parameter)
    {
        if(SearchByTagAction is null) return;
        
        // A parameter that is not a string reaches the action as null.
        SearchByTagAction(parameter as string);
    }

    public ICommand ClickCommand { get; }
    /// <summary>
    /// Because this is async void, exceptions from ExecuteEx are not returned to the caller.
    /// </summary>
    protected virtual async void Execute()
    {
        await ExecuteEx();
    }
    protected async Task ExecuteEx()
    {
        // A disabled descriptor is not run, and no statistics are recorded for it.
        if (!IsEnabled) return;

        try
        {
            SingletonHolder2255.RecordStart(Id, StatisticsPropertyType.ClickFromNavigator);
            await _item.Execute();
        }
        finally
        {
            // The finally block records the end even when Execute throws, always passing false.
            SingletonHolder2265.RecordEnd(Id, false);
        }
    }
    public bool IsItemSelected
    {
        get => _isItemSelected;
        set
        {
            _isItemSelected = value;
            OnPropertyChanged(()=>IsItemSelected);
        }
    }

    public IEnumerable<string> Tags { 
        // The setter accepts null, and the getter then returns an empty sequence instead.
        get => _tags ?? Enumerable.Empty<string>(); 
        set
        {
            _tags = value;
            this.OnPropertyChanged(nameof(Tags));
        }
    }

    void UpdateTags()
    {
        // Service items keep the empty initial tag list.
        if (_item is BaseCommandItem item && item.IsService) return;

        var tags = new List<string>();
        tags.Add(_item.Category);
        tags.Add(_item.Caption);

        // Extra tags come from a comma-separated resource string keyed by Id. For example, " a,
        // ,b" yields "a" and "b" after trimming and dropping blanks.
        string t = Properties.Resources.ResourceManager.GetString(Id, Properties.Resources.Culture);
        if (!string.IsNullOrEmpty(t))
        tags.AddRange(t.Split(',').Select(x => x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x)));

        // This assigns the field directly, so no Tags change is raised; it runs from the
        // constructor before any binding exists.
        _tags = tags;
    }

    protected async Task UpdateVideoUrl(string id)
    {
        var value = await VideoUrlCache.ResolveUrlAsync(id);
        // A null or empty result is stored as an empty string, which keeps
        // WatchVideoCommandEnabled false.
        _videoURL = !string.IsNullOrEmpty(value) ? value : string.Empty;

        var dateTime = DateTime.Now;
        // Waits a random 3 to 11 milliseconds before raising the notifications.
        await Task.Delay(new Random((int)dateTime.Ticks).Next(3, 12));

        OnPropertyChanged(()=>WatchVideoCommandEnabled);
        OnPropertyChanged(()=>WatchVideoCommand);
        // Asks WPF to re-query CanExecute so that bound buttons pick up the new URL state.
        CommandManager.InvalidateRequerySuggested();
    }


    /// <summary>
    /// Created once on first access; its CanExecute follows WatchVideoCommandEnabled.
    /// </summary>
    public ICommand WatchVideoCommand => _watchVideoCommand ??= new RelayCommand2(
        _ =>
        { 
           if (!string.IsNullOrEmpty(_videoURL))
                ProcessLauncher.Start(_videoURL); 
        },
        _ => WatchVideoCommandEnabled
    );

    public bool WatchVideoCommandEnabled => !string.IsNullOrEmpty(_videoURL);

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                _item.PropertyChanged -= OnItemPropertyChanged;

                // The descriptor is disposed here as well, so this view model owns its lifetime.
                if (Item is IDisposable disposable)
                    disposable.Dispose();
            }

            _disposed = true;
        }
    }

    void IDisposable.Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
