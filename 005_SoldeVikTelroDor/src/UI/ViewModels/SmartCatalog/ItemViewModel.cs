/*
 * View models for catalog entries in a WPF list. ItemViewModel wraps an ItemWrapper: it loads
 * icons on demand through async properties, passes renames to the wrapper and raises Renamed once
 * a rename succeeds. ParentItemViewModel reuses that for the ".." entry with a fixed up icon and
 * no rename or copy. ViewStyle decides whether the date and size text are shown.
 */
using ESRI.ArcGIS.ItemIndex;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    [System.Diagnostics.DebuggerDisplay("{GetType().Name} - {Path}")]
    public class ItemViewModel : BaseViewModel
    {
        public event EventHandler<ItemRenamedEventArgs> Renamed;

        /// <summary>
        /// Filled on demand from the wrapper's image getters, starting as null. The subclass
        /// replaces them, hence the protected setters.
        /// </summary>
        public AsyncProperties.AsyncProperty<ImageSource> SmallImage { get; protected set; }
        public AsyncProperties.AsyncProperty<ImageSource> LargeImage { get; protected set; }

        protected ItemWrapper _item;
        private ViewStyle _viewStyle;
        private bool _isBusy;

        public ItemViewModel(ItemWrapper item, ViewStyle viewStyle)
        {
            _item = item;

            SmallImage = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ImageSource>(_item.GetSmallImage, null);
            LargeImage = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ImageSource>(_item.GetLargeImage, null);
            _viewStyle = viewStyle;
        }

        public ItemWrapper Item { get { return _item; } }

        public ViewStyle ViewStyle
        {
            get => _viewStyle;
            set
            {
                // ModifiedTime and SizeStr both read _viewStyle, so bindings must be told they
                // changed. This only happens when SetProperty reports that the value really
                // differed.
                if (SetProperty(ref _viewStyle, value, () => ViewStyle))
                {
                    OnPropertyChanged(() => ModifiedTime);
                    OnPropertyChanged(() => SizeStr);
                }
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value, nameof(IsBusy));
        }

        public virtual bool CanRename => true;
        public virtual bool CanCopy => true;
        public string Path => _item.Path;
        public virtual string DisplayName => _item.Name;
        public string Name
        {
            get => _item.Name;
            set
            {
                IsBusy = true;
                // Captured before SetName, because the wrapper's Path can change once the rename
                // completes, and the event needs both paths.
                var oldPath = _item.Path;
                var task = _item.SetName(value);
                // Runs only if the rename task completes. Name and DisplayName are refreshed even
                // when the result is false. Renamed is raised only on true.
                task.ContinueWith(t =>
                    {
                        OnPropertyChanged(() => Name);
                        OnPropertyChanged(() => DisplayName);
                        IsBusy = false;
                        if (!t.Result)
                            return;

                        var newPath = _item.Path;
                        Renamed?.Invoke(this, new ItemRenamedEventArgs(oldPath, newPath));
                    }, TaskContinuationOptions.OnlyOnRanToCompletion);
                // On a faulted rename, clears the busy flag and logs the flattened exception
                // through SingletonHolder0275.
                task.ContinueWith(t =>
                    {
                        IsBusy = false;
                        SingletonHolder0275.LogException(t.Exception.Flatten());
                    }, TaskContinuationOptions.OnlyOnFaulted);
            }
        }
        public virtual string Extension => _item.Extension;
        public DateTime? Modified => _item.ModifiedTime;
        /// <summary>
        /// Compact view shows no date. A missing date also gives null here.
        /// </summary>
        public string ModifiedTime => _viewStyle != ViewStyle.Compact ? Modified?.ToString() : string.Empty;
        public long Size => _item.FileSize;
        /// <summary>
        /// Empty in Compact view and for sizes of zero or less. Otherwise the size is formatted to
        /// two decimals.
        /// </summary>
        public string SizeStr => (_viewStyle != ViewStyle.Compact && _item.FileSize > 0) ? ByteFormatter.FormatBytes(_item.FileSize, 2) : string.Empty;
    }

    public sealed class ParentItemViewModel : ItemViewModel
    {
        /// <summary>
        /// Loads the up icon once from the executing assembly's resources. Freeze lets WPF share it
        /// across threads. A failure is swallowed and leaves _upSmall null, so the images then
        /// resolve to null.
        /// </summary>
        static ParentItemViewModel()
        {
            try
            {
                var assemblyLocation = Assembly.GetExecutingAssembly().Location;
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.UriSource = new Uri($"pack://file:,,,/{assemblyLocation};component/Resources/up_no border_small.png", UriKind.Absolute);
                bitmap.EndInit();
                bitmap.Freeze();
                _upSmall = bitmap;
            }
            catch { }
        }
        static ImageSource _upSmall;
        private readonly string _displayName = "..";
        private readonly string _ext = "";

        public ParentItemViewModel(ItemWrapper item, ViewStyle viewStyle) : base(item, viewStyle)
        {
            // Both sizes use the same small icon.
            SmallImage = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ImageSource>(() => Task.FromResult(_upSmall), null);
            LargeImage = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ImageSource>(() => Task.FromResult(_upSmall), null);
        }

        public override string DisplayName => _displayName;
        public override string Extension => _ext;
        public override bool CanRename => false;
        public override bool CanCopy => false;
    }

    /// <summary>
    /// Plain data holder whose properties raise no change notifications.
    /// </summary>
    public class NewPathViewModel : BaseViewModel
    {
        public string Label { get; set; }
        public string Path { get; set; }
        public bool IsReadOnly { get; set; }
    }
}
