using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ScaleManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using ILabelClass = SoldeVik.TelroDor.Objects.ILabelClass;

namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
    public sealed partial class TocElement : BaseViewModel, IDisposable
    {
        private const double DisplayScaleEpsilon = 0.00000001;

        private static readonly string StatisticsName = XtSingleton<MapScaleManagerTool>.Instance.Name;

        private bool _disposed;
        private ICollectionView _children;
        private readonly IMapNode _tocItem;
        private readonly ILabelClass _labelClass;
        private double _minimumScale = double.NaN;
        private double _minimumScaleSaved = double.NaN;
        private ScaleRangeBoundKind _minimumScaleKind;
        private double _displayMinimumScale = double.NaN;
        private double _maximumScale = double.NaN;
        private double _maximumScaleSaved = double.NaN;
        private ScaleRangeBoundKind _maximumScaleKind;
        private double _displayMaximumScale = double.NaN;
        private bool _isExpanded;
        private bool _isHighlighed = true;
        private IScaleRange _globalScaleRange;
        private ScaleRangeBoundKind _maximumScaleDefaultKind = ScaleRangeBoundKind.SpecifiedClosed;
        private ScaleRangeBoundKind _minimumScaleDefaultKind = ScaleRangeBoundKind.SpecifiedClosed;
        private bool _applyMinimumScaleOffset;
        private bool _applyMaximumScaleOffset;
        private bool _preventMaximumScaleKindChanging;
        private bool _preventMinimumScaleKindChanging;

        public event EventHandler MinimumScaleChanged;
        public event EventHandler MaximumScaleChanged;
        public event EventHandler DisplayMinimumScaleChanged;
        public event EventHandler DisplayMaximumScaleChanged;

        public bool FitUnspecifiedScalesToParentEnabled { get; set; }

        private TocElement(IScaleRange globalScaleRange, TocElement parentTocElement)
        {
            GlobalScaleRange = globalScaleRange;
            FitUnspecifiedScalesToParentEnabled = true;

            SetMaximumScaleKindCommand = new RelayCommand(
                p =>
                    {
                        var val = (ScaleRangeBoundKind) p;

                        StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.SetMaxBoundKind, val, 1);
                        SetMaximumScaleKind(val, true);
                        TurnMaximumScaleOffsetOn();
                    },
                p => MaximumScaleKind != (ScaleRangeBoundKind) p);

            SetMinimumScaleKindCommand = new RelayCommand(
                p =>
                    {
                        var val = (ScaleRangeBoundKind) p;

                        StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.SetMinBoundKind, val, 1);
                        SetMinimumScaleKind(val, true);
                        TurnMinimumScaleOffsetOn();
                    },
                p => MinimumScaleKind != (ScaleRangeBoundKind) p);

            Parent = parentTocElement;
            SubscribeToParentTocElementEvents();
        }

        public TocElement(IMapNode tocItem, IScaleRange globalScaleRange, TocElement parentTocElement) : this(globalScaleRange, parentTocElement)
        {
            _tocItem = tocItem ?? throw new ArgumentNullException(nameof(tocItem));

            IsLabelClass = false;

            if (tocItem is ISpatialLayer layer)
                SetScales(layer.MaxScale, layer.MinScale);
        }

        public TocElement(ILabelClass labelClass, IScaleRange globalScaleRange, TocElement parentTocElement) : this(globalScaleRange, parentTocElement)
        {
            _labelClass = labelClass ?? throw new ArgumentNullException(nameof(labelClass));

            IsLabelClass = true;

            SetScales(((IOffsetPosition)labelClass).MaxScale, ((IOffsetPosition)labelClass).MinScale);
        }

        public bool HasMaximumScaleWarning => OutOfParentMaximumScaleValues.Any() || IsRangeZero ||
                                              IsMaximumGreaterThanMinimum;

        public bool HasMinimumScaleWarning => OutOfParentMinimumScaleValues.Any() || IsRangeZero ||
                                              IsMaximumGreaterThanMinimum;

        public TocElement Parent { get; }

        public int Level => (Parent == null ? -1 : Parent.Level) + 1;

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value, nameof(IsExpanded));
        }

        public bool IsHighlighted
        {
            get => _isHighlighed;
            set => SetProperty(ref _isHighlighed, value, nameof(IsHighlighted));
        }

        public bool IsExpandable => SourceChildren.Any();

        public IEnumerable<IMapScaleManagerChange> Changes
        {
            get
            {
                var minimumScale = UnspecifiedMinimumScale;
                if (!MapScaleManagerTool.IsScaleEqual(_minimumScaleSaved, minimumScale))
                    yield return new ScaleChange(_minimumScaleSaved, minimumScale, ScaleRangeBound.Minimum);

                var maximumScale = UnspecifiedMaximumScale;
                if (!MapScaleManagerTool.IsScaleEqual(_maximumScaleSaved, maximumScale))
                    yield return new ScaleChange(_maximumScaleSaved, maximumScale, ScaleRangeBound.Maximum);

                foreach (var child in SourceChildren.Where(c => c.Changes.Any()))
                    yield return new TocElementChange(child);
            }
        }

        public IScaleRange GlobalScaleRange
        {
            get => _globalScaleRange;
            private set
            {
                if (value == _globalScaleRange)
                    return;

                UnsubscribeFromGlobalScaleRangeEvents();

                _globalScaleRange = value;
                SubscribeToGlobalScaleRangeEvents();
            }
        }

        public ICommand SetMaximumScaleKindCommand { get; }

        public ICommand SetMinimumScaleKindCommand { get; }

        public TocElementType Type => IsLabelClass ? TocElementType.LabelClass : _tocItem is IMapRoot ? TocElementType.GroupLayer : TocElementType.FeatureLayer;

        public string DisplayName => IsLabelClass ? ((INamed)_labelClass).Name : _tocItem.Name;

        public IMapNode TocItem => _tocItem;

        public bool ShowIcon => true;

        public ICollectionView Children
        {
            get
            {
                if (_children != null)
                    return _children;

                var children = Enumerable.Empty<TocElement>();

                if (!IsLabelClass)
                {
                    children = _tocItem.IsGroup
                        ? _tocItem.ChildMembers
                            .Where(y => FilterTocItem(y))
                            .Select(x => new TocElement(x, _globalScaleRange, this))
                        : MapScaleManagerTool.GetLabelClasses(_tocItem).Select(x => new TocElement(x, _globalScaleRange, this));
                }

                _children = CollectionViewSource.GetDefaultView(children.ToList());

                return _children;
            }
        }

        public IEnumerable<TocElement> SourceChildren => Children?.SourceCollection.OfType<TocElement>()
                                                         ?? Enumerable.Empty<TocElement>();

        public double DisplayMinimumScale
        {
            get => _displayMinimumScale;
            set
            {
                SetDisplayMinimumScale(value);

                var zeroScale = Math.Abs(value - GlobalScaleRange.MinimumScale) < DisplayScaleEpsilon;

                if (zeroScale && MapScaleManagerTool.IsScaleSpecified(MinimumScale))
                {
                    StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.MinBoundClearWithMouse);
                }

                MinimumScale = zeroScale ? 0 : GlobalScaleRange.Scale.ConvertFromScaleBase(value);
            }
        }

        public double MinimumScale
        {
            get => _minimumScale;
            set
            {
                if (value == _minimumScale)
                    return;

                SetMinimumScale(value);

                SetDisplayMinimumScale(MapScaleManagerTool.IsScaleSpecified(_minimumScale)
                    ? GlobalScaleRange.Scale.ConvertToScaleBase(_minimumScale)
                    : GlobalScaleRange.MinimumScale);

                FitUnspecifiedMinimumScaleToParent();
            }
        }

        public ScaleRangeBoundKind MinimumScaleKind
        {
            get => _minimumScaleKind;
            set => SetMinimumScaleKind(value);
        }

        public ScaleRangeBoundKind MinimumScaleDefaultKind
        {
            get => _minimumScaleDefaultKind;
            set
            {
                if (_minimumScaleDefaultKind == value) return;

                OnPropertyChanging(nameof(MinimumScaleDefaultKind));

                _minimumScaleDefaultKind = value;

                OnPropertyChanged(nameof(MinimumScaleDefaultKind));

                if (MapScaleManagerTool.IsScaleSpecified(MinimumScale))
                {
                    MinimumScaleKind = _minimumScaleDefaultKind;
                }
            }
        }

        public double DisplayMaximumScale
        {
            get => _displayMaximumScale;
            set
            {
                SetDisplayMaximumScale(value);

                var zeroScale = Math.Abs(value - GlobalScaleRange.MaximumScale) < DisplayScaleEpsilon;

                if (zeroScale && MapScaleManagerTool.IsScaleSpecified(MaximumScale))
                {
                    StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.MaxBoundClearWithMouse);
                }

                MaximumScale = zeroScale ? 0 : GlobalScaleRange.Scale.ConvertFromScaleBase(value);
            }
        }

        public double MaximumScale
        {
            get => _maximumScale;
            set
            {
                if (value == _maximumScale)
                    return;

                SetMaximumScale(value);

                SetDisplayMaximumScale(MapScaleManagerTool.IsScaleSpecified(_maximumScale)
                    ? GlobalScaleRange.Scale.ConvertToScaleBase(_maximumScale)
                    : GlobalScaleRange.MaximumScale);

                FitUnspecifiedMaximumScaleToParent();
            }
        }

        public ScaleRangeBoundKind MaximumScaleKind
        {
            get => _maximumScaleKind;
            set => SetMaximumScaleKind(value);
        }

        public ScaleRangeBoundKind MaximumScaleDefaultKind
        {
            get => _maximumScaleDefaultKind;
            set
            {
                if (_maximumScaleDefaultKind == value) return;

                OnPropertyChanging(nameof(MaximumScaleDefaultKind));

                _maximumScaleDefaultKind = value;

                OnPropertyChanged(nameof(MaximumScaleDefaultKind));

                if (MapScaleManagerTool.IsScaleSpecified(MaximumScale))
                {
                    MaximumScaleKind = _maximumScaleDefaultKind;
                }
            }
        }

        public bool IsLabelClass { get; }

        public bool IsRangeUnspecified => (MinimumScaleKind == ScaleRangeBoundKind.Unspecified) && (MaximumScaleKind == ScaleRangeBoundKind.Unspecified);

        public IEnumerable<SnappingPoint> SnappingPoints
        {
            get
            {
                var selfSnappingPoints = new[]
                {
                        new TocElementBoundSnappingPoint(MinimumScale, this, ScaleRangeBound.Minimum),
                        new TocElementBoundSnappingPoint(MaximumScale, this, ScaleRangeBound.Maximum)
                    }
                    .Where(sp => MapScaleManagerTool.IsScaleSpecified(sp.Value));

                return selfSnappingPoints.Concat(SourceChildren.SelectMany(c => c.SnappingPoints));
            }
        }

        public IEnumerable<double> OutOfParentMaximumScaleValues
        {
            get
            {
                var maximumScale = UnspecifiedMaximumScale;
                var minimumScale = UnspecifiedMinimumScale;

                if (!MapScaleManagerTool.IsScaleSpecified(maximumScale) && !MapScaleManagerTool.IsScaleSpecified(minimumScale))
                    yield break;

                for (var parent = Parent; parent != null; parent = parent.Parent)
                {
                    var parentMaximumScale = parent.GetRealMaximumScale();

                    if (!MapScaleManagerTool.IsScaleSpecified(parentMaximumScale))
                        continue;

                    if (MapScaleManagerTool.IsScaleSpecified(maximumScale) && IsDisplayScaleGreaterOrEqual(maximumScale, parentMaximumScale) ||
                        !MapScaleManagerTool.IsScaleSpecified(maximumScale) && MapScaleManagerTool.IsScaleEqualOrGreater(EffectiveDisplayMaximumScale, parent.DisplayMaximumScale))
                        continue;

                    yield return parentMaximumScale;
                }
            }
        }

        public IEnumerable<double> OutOfParentMinimumScaleValues
        {
            get
            {
                var maximumScale = UnspecifiedMaximumScale;
                var minimumScale = UnspecifiedMinimumScale;

                if (!MapScaleManagerTool.IsScaleSpecified(maximumScale) && !MapScaleManagerTool.IsScaleSpecified(minimumScale))
                    yield break;

                for (var parent = Parent; parent != null; parent = parent.Parent)
                {
                    var parentMinimumScale = parent.GetRealMinimumScale();

                    if (!MapScaleManagerTool.IsScaleSpecified(parentMinimumScale))
                        continue;

                    if (MapScaleManagerTool.IsScaleSpecified(minimumScale) && IsDisplayScaleLessOrEqual(minimumScale, parentMinimumScale))
                        continue;

                    if (!MapScaleManagerTool.IsScaleSpecified(minimumScale) && MapScaleManagerTool.IsScaleEqualOrLess(EffectiveDisplayMinimumScale, parent.DisplayMinimumScale))
                        continue;

                    yield return parentMinimumScale;
                }
            }
        }

        public bool IsCompletelyOutOfParentScales
        {
            get
            {
                var minimumScaleBoundParent = (OutOfParentMinimumScaleValues ?? Enumerable.Empty<double>()).DefaultIfEmpty()
                    .Max();

                var maximumScaleBoundParent = (OutOfParentMaximumScaleValues ?? Enumerable.Empty<double>()).DefaultIfEmpty()
                    .Min();

                var maximum = UnspecifiedMaximumScale;
                var minimum = UnspecifiedMinimumScale;

                var self0 = maximumScaleBoundParent != 0 &&
                            minimum != 0 &&
                            minimum < maximumScaleBoundParent;

                var self1 = minimumScaleBoundParent != 0 &&
                            maximum != 0 &&
                            maximum > minimumScaleBoundParent;

                var self2 = maximumScaleBoundParent != 0 &&
                            minimumScaleBoundParent != 0 &&
                            maximumScaleBoundParent > minimumScaleBoundParent;

                return self0 | self1 | self2;
            }
        }

        public bool IsRangeZero
        {
            get
            {
                var minimum = UnspecifiedMinimumScale;
                var maximum = UnspecifiedMaximumScale;
                return minimum != 0 && maximum != 0 && Math.Abs(maximum - minimum) < 0.00001;
            }
        }

        public double RangeWidth
        {
            get
            {
                var minimum = UnspecifiedMinimumScale;

                if (MapScaleManagerTool.IsScaleSpecified(minimum))
                {
                    var maximum = UnspecifiedMaximumScale;

                    return MapScaleManagerTool.IsScaleSpecified(maximum) ? Math.Abs(minimum - maximum) : double.MaxValue;
                }

                return double.MaxValue;
            }
        }

        public double MinimumRangeWidth
        {
            get
            {
                var minDist = 0d;
                if (MaximumScaleKind == ScaleRangeBoundKind.SpecifiedOpened) minDist++;
                if (MinimumScaleKind == ScaleRangeBoundKind.SpecifiedOpened) minDist++;

                return minDist;
            }
        }

        public void TurnMinimumScaleOffsetOn()
        {
            _applyMinimumScaleOffset = true;
        }

        public void TurnMaximumScaleOffsetOn()
        {
            _applyMaximumScaleOffset = true;
        }

        public void Initialize()
        {
            _maximumScaleSaved = UnspecifiedMaximumScale;
            _minimumScaleSaved = UnspecifiedMinimumScale;
        }

        public static IEnumerable<TocElement> FlattenChildren(TocElement tocElement) =>
            tocElement.SourceChildren.SelectMany(e => new[] {e}.Concat(FlattenChildren(e)));

        public void UpdateHighlightingByScale(double scale)
        {
            var minimumScale = UnspecifiedMinimumScale;
            var maximumScale = UnspecifiedMaximumScale;
            IsHighlighted = (IsDisplayScaleLessOrEqual(maximumScale, scale) ||
                             !MapScaleManagerTool.IsScaleSpecified(maximumScale)) &&
                            (IsDisplayScaleGreaterOrEqual(minimumScale, scale) ||
                             !MapScaleManagerTool.IsScaleSpecified(minimumScale));
        }

        public double GetRealMinimumScale()
        {
            var result = MinimumScale;
            if (MinimumScaleKind == ScaleRangeBoundKind.SpecifiedOpened &&
                _applyMinimumScaleOffset)
                result -= 1;

            return result;
        }

        public double GetRealMaximumScale()
        {
            var result = MaximumScale;
            if (MaximumScaleKind == ScaleRangeBoundKind.SpecifiedOpened && _applyMaximumScaleOffset)
                result += 1;

            return result;
        }

        private void OnMinimumScaleChanged(TocElement sender)
        {
            MinimumScaleChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnMaximumScaleChanged(TocElement sender)
        {
            MaximumScaleChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDisplayMinimumScaleChanged(TocElement sender)
        {
            DisplayMinimumScaleChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDisplayMaximumScaleChanged(TocElement sender)
        {
            DisplayMaximumScaleChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Save data upon editing finish 
        /// </summary>
        /// <returns>True if any change was actually applied, False - otherwise</returns>
        public async Task<bool> Save()
        {
            var minimumScale = UnspecifiedMinimumScale;
            var maximumScale = UnspecifiedMaximumScale;
            var anyChange = false;

            if (Changes.Any())
            {
                if (IsLabelClass)
                    StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.SavedLabelClasses);
                else if (_tocItem is IMapRoot)
                    StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.SavedGroupLayers);
                else 
                    StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.SavedLayers);
            }

            foreach (var change in Changes)
            {
                var scaleChange = change as ScaleChange;

                if (scaleChange != null)
                {
                    anyChange = true;

                    var bound = scaleChange.Bound;

                    if (bound == ScaleRangeBound.Minimum)
                    {
                        if (IsLabelClass)
                            MapScaleManagerTool.SetMinimumScale(_labelClass, minimumScale);
                        else MapScaleManagerTool.SetMinimumScale(_tocItem, minimumScale);
                    }
                    else
                    {
                        if (IsLabelClass)
                            MapScaleManagerTool.SetMaximumScale(_labelClass, maximumScale);
                        else MapScaleManagerTool.SetMaximumScale(_tocItem, maximumScale);
                    }

                    MapScaleManagerTool.RefreshTocItem(_tocItem);
                }
                else if (change is TocElementChange tocElementChange)
                {
                    anyChange |= await tocElementChange.TocElement.Save();
                }
            }

            _minimumScaleSaved = minimumScale;
            _maximumScaleSaved = maximumScale;
            return anyChange;
        }

        private void SubscribeToParentTocElementEvents()
        {
            if (Parent == null)
                return;

            Parent.MinimumScaleChanged += OnParentTocElementMinimumScaleChanged;
            Parent.MaximumScaleChanged += OnParentTocElementMaximumScaleChanged;
            Parent.DisplayMinimumScaleChanged += OnParentDisplayMinimumScaleChanged;
            Parent.DisplayMaximumScaleChanged += OnParentDisplayMaximumScaleChanged;
        }

        private void UnsubscribeFromParentTocElementEvents()
        {
            if (Parent == null)
                return;

            Parent.MinimumScaleChanged -= OnParentTocElementMinimumScaleChanged;
            Parent.MaximumScaleChanged -= OnParentTocElementMaximumScaleChanged;
            Parent.DisplayMinimumScaleChanged -= OnParentDisplayMinimumScaleChanged;
            Parent.DisplayMaximumScaleChanged -= OnParentDisplayMaximumScaleChanged;
        }

        private void OnParentTocElementMaximumScaleChanged(object sender, EventArgs e)
        {
            NotifyOutOfParentScalesChanged();
            OnMaximumScaleChanged(sender as TocElement);
        }

        private void OnParentTocElementMinimumScaleChanged(object sender, EventArgs e)
        {
            NotifyOutOfParentScalesChanged();
            OnMinimumScaleChanged(sender as TocElement);
        }

        public void FitUnspecifiedMaximumScaleToParent(TocElement tocElement = null)
        {
            if (!FitUnspecifiedScalesToParentEnabled)
                return;

            if (tocElement == null)
                tocElement = Parent;

            if (tocElement == null || MapScaleManagerTool.IsScaleSpecified(MaximumScale)) return;

            var parentDisplayMaximumScale = tocElement.DisplayMaximumScale;
            SetDisplayMaximumScale(parentDisplayMaximumScale > EffectiveDisplayMinimumScale ? EffectiveDisplayMinimumScale : parentDisplayMaximumScale);
            NotifyOutOfParentScalesChanged();
        }

        public void FitUnspecifiedMinimumScaleToParent(TocElement tocElement = null)
        {
            if (!FitUnspecifiedScalesToParentEnabled)
                return;

            if (tocElement == null)
                tocElement = Parent;

            if (tocElement == null || MapScaleManagerTool.IsScaleSpecified(MinimumScale)) return;

            var parentDisplayMinimumScale = tocElement.DisplayMinimumScale;
            SetDisplayMinimumScale(parentDisplayMinimumScale < EffectiveDisplayMaximumScale ? EffectiveDisplayMaximumScale : parentDisplayMinimumScale);
            NotifyOutOfParentScalesChanged();
        }

        public void FitUnspecifiedScalesToParent(TocElement tocElement = null)
        {
            FitUnspecifiedMaximumScaleToParent(tocElement);
            FitUnspecifiedMinimumScaleToParent(tocElement);
        }

        public void FitUnspecifiedChildScales()
        {
            foreach (var child in SourceChildren)
            {
                child.FitUnspecifiedScalesToParent();
                child.FitUnspecifiedChildScales();
            }
        }

        private void OnParentDisplayMaximumScaleChanged(object sender, EventArgs e)
        {
            FitUnspecifiedMaximumScaleToParent(sender as TocElement);
        }

        private void OnParentDisplayMinimumScaleChanged(object sender, EventArgs e)
        {
            FitUnspecifiedMinimumScaleToParent(sender as TocElement);
        }

        private void SubscribeToGlobalScaleRangeEvents()
        {
            if (GlobalScaleRange == null)
                return;

            GlobalScaleRange.ScaleChanged += OnGlobalScaleChanged;
            GlobalScaleRange.MinimumScaleChanged += OnGlobalMinimumScaleChanged;
            GlobalScaleRange.MaximumScaleChanged += OnGlobalMaximumScaleChanged;
        }

        private void UnsubscribeFromGlobalScaleRangeEvents()
        {
            if (GlobalScaleRange == null)
                return;

            GlobalScaleRange.ScaleChanged -= OnGlobalScaleChanged;
            GlobalScaleRange.MinimumScaleChanged -= OnGlobalMinimumScaleChanged;
            GlobalScaleRange.MaximumScaleChanged -= OnGlobalMaximumScaleChanged;
        }

        private void OnGlobalMaximumScaleChanged(object sender, EventArgs e)
        {
            if (!MapScaleManagerTool.IsScaleSpecified(MaximumScale))
                SetDisplayMaximumScale(GlobalScaleRange.MaximumScale);
        }

        private void OnGlobalMinimumScaleChanged(object sender, EventArgs e)
        {
            if (!MapScaleManagerTool.IsScaleSpecified(MinimumScale))
                SetDisplayMinimumScale(GlobalScaleRange.MinimumScale);
        }

        private void OnGlobalScaleChanged(object sender, EventArgs e)
        {
            SetDisplayMinimumScale(!MapScaleManagerTool.IsScaleSpecified(MinimumScale) ? GlobalScaleRange.MinimumScale : GlobalScaleRange.Scale.ConvertToScaleBase(MinimumScale));
            SetDisplayMaximumScale(MapScaleManagerTool.IsScaleSpecified(MaximumScale) ? GlobalScaleRange.Scale.ConvertToScaleBase(MaximumScale) : GlobalScaleRange.MaximumScale);
            NotifyOutOfParentScalesChanged();
        }

        private void SetScales(double maximumScale, double minimumScale)
        {
            MaximumScale = maximumScale;
            MinimumScale = minimumScale;
        }

        public void SetMinimumScale(double value)
        {
            if (MapScaleManagerTool.IsScaleEqual(value, _minimumScale))
                return;

            var oldValue = _minimumScale;

            OnPropertyChanging(nameof(MinimumScale));

            _minimumScale = value;

            OnPropertyChanged(nameof(MinimumScale),
                nameof(IMapScaleManagerChange<TocElement>.TitleInMenu),
                nameof(IsRangeZero), 
                nameof(IsMaximumGreaterThanMinimum));

            if (!_preventMinimumScaleKindChanging)
            {
                if (!MapScaleManagerTool.IsScaleSpecified(_minimumScale))
                    MinimumScaleKind = ScaleRangeBoundKind.Unspecified;
                else if (!MapScaleManagerTool.IsScaleSpecified(oldValue))
                    MinimumScaleKind = MinimumScaleDefaultKind;
            }

            NotifyOutOfParentScalesChanged();

            OnMinimumScaleChanged(this);

            GlobalScaleRange.OnTocElementMinimumScaleChanged(this);
        }
        
        public void SetMaximumScale(double value)
        {
            if (MapScaleManagerTool.IsScaleEqual(value, _maximumScale))
                return;

            var oldValue = _maximumScale;

            OnPropertyChanging(nameof(MaximumScale));

            _maximumScale = value;

            OnPropertyChanged(nameof(MaximumScale),
                nameof(IMapScaleManagerChange<TocElement>.TitleInMenu),
                nameof(IsRangeZero), 
                nameof(IsMaximumGreaterThanMinimum));

            if (!_preventMaximumScaleKindChanging)
            {
                if (!MapScaleManagerTool.IsScaleSpecified(_maximumScale))
                    MaximumScaleKind = ScaleRangeBoundKind.Unspecified;
                else if (!MapScaleManagerTool.IsScaleSpecified(oldValue))
                    MaximumScaleKind = MaximumScaleDefaultKind;
            }

            NotifyOutOfParentScalesChanged();

            OnMaximumScaleChanged(this);

            GlobalScaleRange.OnTocElementMaximumScaleChanged(this);
        }

        public void SetDisplayMinimumScale(double value)
        {
            if (value == _displayMinimumScale)
                return;

            OnPropertyChanging(nameof(DisplayMinimumScale));

            _displayMinimumScale = value;

            OnPropertyChanged(nameof(DisplayMinimumScale));

            OnDisplayMinimumScaleChanged(this);
        }

        public void SetDisplayMaximumScale(double value)
        {
            if (value == _displayMaximumScale) return;

            OnPropertyChanging(nameof(DisplayMaximumScale));

            _displayMaximumScale = value;

            OnPropertyChanged(nameof(DisplayMaximumScale));

            OnDisplayMaximumScaleChanged(this);
        }

        public static bool FilterTocItem(IMapNode tocItem) => MapScaleManagerTool.IsTocItemAppropriate(tocItem);

        public void NotifyOutOfParentScalesChanged()
        {
            OnPropertyChanged(
                nameof(OutOfParentMinimumScaleValues),
                nameof(OutOfParentMaximumScaleValues),
                nameof(HasMinimumScaleWarning),
                nameof(HasMaximumScaleWarning),
                nameof(IsCompletelyOutOfParentScales));
        }
        
        private static bool IsDisplayScaleLessOrEqual(double scale, double reference)
        {
            return Math.Abs(scale - reference) < DisplayScaleEpsilon || scale < reference;
        }

        private static bool IsDisplayScaleGreaterOrEqual(double scale, double reference)
        {
            return Math.Abs(scale - reference) < DisplayScaleEpsilon || scale > reference;
        }

        private void SetMinimumScaleKind(ScaleRangeBoundKind kind, bool fromCommand = false)
        {
            if (kind == _minimumScaleKind) return;

            _preventMinimumScaleKindChanging = true;
            ScaleRangeBoundKind oldValue = _minimumScaleKind;

            OnPropertyChanging(nameof(MinimumScaleKind));
            _minimumScaleKind = kind;
            OnPropertyChanged(nameof(MinimumScaleKind),
                nameof(IMapScaleManagerChange<TocElement>.TitleInMenu));

            if (_minimumScaleKind == ScaleRangeBoundKind.Unspecified)
                MinimumScale = 0;
            else if (!fromCommand && oldValue == ScaleRangeBoundKind.Unspecified)
                MinimumScale = GlobalScaleRange.Scale.ConvertFromScaleBase(EffectiveDisplayMinimumScale);

            NotifyOutOfParentScalesChanged();

            foreach (var tocElement in FlattenChildren(this))
                tocElement.OnAncestorScaleKindChanged();

            OnScaleKindChanged();
            _preventMinimumScaleKindChanging = false;
        }

        private void SetMaximumScaleKind(ScaleRangeBoundKind kind, bool fromCommand = false)
        {
            if (kind == _maximumScaleKind) return;

            _preventMaximumScaleKindChanging = true;
            ScaleRangeBoundKind oldValue = _maximumScaleKind;

            OnPropertyChanging(nameof(MaximumScaleKind));
            _maximumScaleKind = kind;
            OnPropertyChanged(nameof(MaximumScaleKind),
                nameof(IMapScaleManagerChange<TocElement>.TitleInMenu));

            if (_maximumScaleKind == ScaleRangeBoundKind.Unspecified)
                MaximumScale = 0;
            else if (!fromCommand && oldValue == ScaleRangeBoundKind.Unspecified)
                MaximumScale = GlobalScaleRange.Scale.ConvertFromScaleBase(EffectiveDisplayMaximumScale);
            
            NotifyOutOfParentScalesChanged();

            foreach (var tocElement in FlattenChildren(this))
                tocElement.OnAncestorScaleKindChanged();

            OnScaleKindChanged();
            _preventMaximumScaleKindChanging = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                UnsubscribeFromGlobalScaleRangeEvents();
                UnsubscribeFromParentTocElementEvents();
            }

            _disposed = true;
        }
    }
}
