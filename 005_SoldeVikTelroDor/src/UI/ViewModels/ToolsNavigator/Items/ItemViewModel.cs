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
        Id = item.Id;
        Name = item.Name;
        Caption = item.Caption;
        Description = item.Description;
        Category = item.Category;
        Icon = item.LargeImage;

        UpdateTags();
        IsItemSelected = item.IsSelected;
        ClickCommand = new RelayCommand(_ => Execute());
        TagClickCommand = new RelayCommand(x => SearchByTag(x));
    }

    internal ICommandDescriptor Item => _item;

    private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ICommandDescriptor.Name))
        {
            OnPropertyChanged(nameof(Name));
            return;
        }
        if (e.PropertyName == nameof(ICommandDescriptor.LargeImage))
        {
            Icon = _item.LargeImage;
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
        get => _item.IsFavorite();
        set
        {   
            if(_item.IsFavorite() == value) return;
            if (value)
                Id.AddFavorite(_item);
            else
                _item.RemoveFavorite();
            OnPropertyChanged(()=>IsFavorite);
        }
    }

    public bool IsEnabled => _item.IsNavigatorItemEnabled();

    public Action<string> SearchByTagAction { get; set; }

    public ICommand TagClickCommand { get; }

    public void SearchByTag(object parameter)
    {
        if(SearchByTagAction is null) return;
        
        SearchByTagAction(parameter as string);
    }

    public ICommand ClickCommand { get; }
    protected virtual async void Execute()
    {
        await ExecuteEx();
    }
    protected async Task ExecuteEx()
    {
        if (!IsEnabled) return;

        try
        {
            Id.IncrementToolStat(StatisticsPropertyType.ClickFromNavigator);
            await _item.ExecuteAsync();
        }
        finally
        {
            Id.ClearCursor();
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
        get => _tags ?? Enumerable.Empty<string>(); 
        set
        {
            _tags = value;
            this.OnPropertyChanged(nameof(Tags));
        }
    }

    void UpdateTags()
    {
        if (_item is BaseCommandItem item && item.IsHidden) return;

        var tags = new List<string>();
        tags.Add(_item.Category);
        tags.Add(_item.Caption);

        string t = Properties.Resources.ResourceManager.GetString(Id, Properties.Resources.Culture);
        if (t.HasAny())
        tags.AddRange(t.Split(',').Select(x => x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x)));

        _tags = tags;
    }

    protected async Task UpdateVideoUrl(string id)
    {
        var value = await VideoUrlCache.ResolveUrlAsync(id);
        _videoURL = value.HasAny() ? value : string.Empty;

        var dateTime = DateTime.Now;
        await Task.Delay(new Random((int)dateTime.Ticks).Next(3, 12));

        OnPropertyChanged(()=>WatchVideoCommandEnabled);
        OnPropertyChanged(()=>WatchVideoCommand);
        CommandManager.InvalidateRequerySuggested();
    }


    public ICommand WatchVideoCommand => _watchVideoCommand ??= new RelayCommand(
        _ =>
        { 
           if (_videoURL.HasAny())
                ProcessHelper.Run(_videoURL); 
        },
        _ => WatchVideoCommandEnabled
    );

    public bool WatchVideoCommandEnabled => _videoURL.HasAny();

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                _item.PropertyChanged -= OnItemPropertyChanged;

                if (Item is IDisposable disposable)
                    disposable.DisposeObject();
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
