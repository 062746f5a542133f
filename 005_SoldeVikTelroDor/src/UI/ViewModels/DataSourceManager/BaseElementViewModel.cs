using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    /// <summary>
    /// Base view model for table of contents elements.
    /// </summary>
    public abstract class BaseElementViewModel : BaseViewModel
    {
        /// <summary>
        /// The toc element.
        /// </summary>
        protected LayerItem2 TocElement;

        protected BaseElementViewModel(LayerItem2 tocElement)
        {
            TocElement = tocElement;
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public virtual string DisplayName => TocElement.Name ?? "";


        /// <summary>
        /// Gets the data source state.
        /// </summary>
        /// <value>
        /// The data source state.
        /// </value>
        public abstract ValidationState DataSourceState { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public virtual bool? IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                LogPropertyChanging(nameof(IsSelected));
                _isSelected = value;

                LogPropertyChanged(nameof(IsSelected));
            }
        }

        private bool? _isSelected;

        /// <summary>
        /// Gets a value indicating whether this <see cref="BaseElementViewModel"/> is selectable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selectable; otherwise, <c>false</c>.
        /// </value>
        public virtual bool Selectable => true;
    }
    /// <summary>
    /// View model for feature layer elements.
    /// </summary>
    public sealed class FeatureLayerElementViewModel : BaseElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureLayerElementViewModel"/> class.
        /// </summary>
        /// <param name="tocElement">The toc element.</param>
        public FeatureLayerElementViewModel(FeatureLayerSource2 tocElement)
            : base(tocElement)
        {
        }

        /// <inheritdoc/>.
        public override ValidationState DataSourceState => ValidationState.Valid;
    }
    /// <summary>
    /// View model for standalone table elements.
    /// </summary>
    public sealed class StandaloneTableElementViewModel : BaseElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandaloneTableElementViewModel"/> class.
        /// </summary>
        /// <param name="tocElement">The toc element.</param>
        public StandaloneTableElementViewModel(TableConnection tocElement)
            : base(tocElement)
        {
        }

        /// <inheritdoc/>.
        public override ValidationState DataSourceState => ValidationState.Valid;
    }
    /// <summary>
    /// View model for raster layer elements.
    /// </summary>
    public sealed class RasterLayerElementViewModel : BaseElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RasterLayerElementViewModel"/> class.
        /// </summary>
        /// <param name="tocElement">The toc element.</param>
        public RasterLayerElementViewModel(RasterLayerConnection tocElement)
            : base(tocElement)
        {
        }

        /// <inheritdoc/>.
        public override ValidationState DataSourceState => ValidationState.Valid;
    }
    /// <summary>
    /// View model for group layer elements.
    /// </summary>
    public sealed class GroupLayerElementViewModel : BaseElementViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GroupLayerElementViewModel"/> class.
        /// </summary>
        /// <param name="tocElement">The toc element.</param>
        public GroupLayerElementViewModel(GroupLayerConnection tocElement)
            : base(tocElement)
        {
        }

        /// <inheritdoc/>.
        public override ValidationState DataSourceState => ValidationState.Valid;
    }
}
