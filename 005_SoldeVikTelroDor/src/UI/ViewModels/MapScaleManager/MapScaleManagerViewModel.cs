/*
 * Backs a map scale manager window. It holds global minimum and maximum scale bounds, the current
 * scale and its display value converted through a linear or logarithmic scale, plus snapping and
 * display options. Initialize builds a TocViewModel through an async property; that step reads the
 * map's bounds and current scale, then loads persisted settings and creates the bound-fitting
 * commands. Option setters record values to statistics, raise change notifications, and forward to
 * the TOC once it has loaded. Saving writes the TOC's pending changes, while SaveSettings and
 * LoadSettings copy options to and from the tool singleton.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

using SoldeVik.TelroDor.Internal;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;

using UI.Common.Options;

using Core;
using Internal;

using Tools.ScaleManager;
using SoldeVik.TelroDor.Tools.ScaleManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Core.Customization_old;

/// <summary>
/// This instance is passed to TocViewModel.Initialize alongside the map. The
/// OnTocElement...ScaleChanged methods below let scale edits on TOC elements widen or narrow the
/// global bounds.
/// </summary>
public sealed class MapScaleManagerViewModel : BaseViewModel, IScaleRange, IOptionsProvider, IHelp, ISaver, IDisposable
{
   /// <summary>
   /// Converters keyed by ScaleType. Every Scales[ScaleType] lookup assumes the current ScaleType
   /// is one of the two keys added in the static constructor; any other value throws
   /// KeyNotFoundException.
   /// </summary>
   static readonly Dictionary<ScaleType, IScale> Scales;
   const double DefaultSnappingTolerance = 5.0;
   static readonly string StatisticsName;

   bool _disposed;
   readonly IMapHolder _mapSource;
   /// <summary>
   /// NaN until CreateTocViewModel reads the map's scale. NaN never compares equal, so the first
   /// SetCurrentScale call always passes its equality guard.
   /// </summary>
   double _currentScale = double.NaN;
   double _maximumScale;
   double _minimumScale;
   DoubleCollection _mapScalesTicks;
   double _displayCurrentScale;
   ScaleType _scaleType = ScaleType.Logarithmic;
   ScaleDirectionType _scaleDirection = ScaleDirectionType.MinimumToMaximum;
   bool _showMapScales = true;
   bool _showMapScalesLabels = true;
   /// <summary>
   /// Nullable, but GetValueOrDefault turns null into 0 wherever it is recorded or saved.
   /// </summary>
   double? _snappingTolerance = DefaultSnappingTolerance;
   bool _snapToCurrentScale = true;
   bool _snapToLayerOrLabelClassScales = true;
   bool _snapToMapScales = true;
   ScaleRangeBoundDefaultKind _scaleRangeBoundDefaultKind = ScaleRangeBoundDefaultKind.ClosedMaximumClosedMinimum;
   bool _highlightCurrentGroup = true;
   bool _showGroupBorder = true;
   bool _showCurrentScale = true;
   bool _moveChildRangesWithParent = true;
   bool _highlightVisibleElements;

   public event EventHandler ScaleChanged;
   public event EventHandler MinimumScaleChanged;
   public event EventHandler MaximumScaleChanged;

   static MapScaleManagerViewModel()
   {
      Scales = new Dictionary<ScaleType, IScale>
      {
         { ScaleType.Linear, new LinearScale() },
         { ScaleType.Logarithmic, new LogarithmicScale(10) }
      };
      // All statistics calls in this class are filed under the tool singleton's name.
      StatisticsName = XtSingleton<MapScaleManagerTool>.Instance.Name;
   }

   public MapScaleManagerViewModel(IMapHolder mapSource)
   {
      _mapSource = mapSource;

      var msmTool = XtSingleton<MapScaleManagerTool>.Instance;

      // These commands cast their parameter directly, so a parameter of another type throws
      // InvalidCastException when executed.
      SetScaleRangeBoundDefaultKindCommand = new RelayCommand2(p => this.ScaleRangeBoundDefaultKind = (ScaleRangeBoundDefaultKind) p);
      SetScaleCommand = new RelayCommand2(p => this.ScaleType = (ScaleType) p);
      SetScaleDirectionCommand = new RelayCommand2(p => this.ScaleDirection = (ScaleDirectionType) p);

      var options = new ObservableCollection<IOption>();
      options.Add(new HelpOption());
      this.Options = options;

      // Not awaited, so the constructor returns first and the video option may appear in Options
      // later, or not at all when no URL resolves.
      _ = this.CheckVideoOption(msmTool.Name);
   }

   public async Task CheckVideoOption(string id)
   {
      var videoUrl = await VideoUrlCache.ResolveUrlAsync(id);
      if (string.IsNullOrEmpty(videoUrl)) return;

      this.Options.Add(new VideoOption(videoUrl));
      // Makes WPF re-query CanExecute so controls bound to the newly added option refresh.
      CommandManager.InvalidateRequerySuggested();
   }

   /// <summary>
   /// Returns null without a map source. On any exception it logs and returns whatever toc was
   /// assigned, which can be a partly initialized instance, or null if the constructor threw.
   /// </summary>
   async Task<TocViewModel> CreateTocViewModel()
   {
      if (this._mapSource is null) return null;
      TocViewModel toc = null;
      try
      {
         var map = this._mapSource.Map;
         toc = new TocViewModel();
         await toc.Initialize(map, this);

         // Passes null element scales and current scale. ResetGlobalBounds passes both, so the
         // tool can derive bounds from them there.
         this.MaximumScale = await MapScaleManagerTool.GetMaximumScale(map, null, null);
         this.MinimumScale = await MapScaleManagerTool.GetMinimumScale(map, null, null);
         this.CurrentScale = MapScaleManagerTool.GetCurrentScale(this._mapSource as IMapContext);

         // MaximumScale is the numerically smaller bound, so a valid current scale lies between
         // Maximum and Minimum. Example: Maximum 1000, Minimum 100000, current NaN gives (1000 +
         // 100000) / 2 = 50500.
         if (double.IsNaN(this.CurrentScale) || this.CurrentScale < this.MaximumScale ||
             this.CurrentScale > this.MinimumScale)
         {
            this.CurrentScale = (this.MaximumScale + this.MinimumScale) / 2;
         }

         this.MapScalesTicks = new DoubleCollection(MapScaleManagerTool.GetMapScales(map));

         // Raised explicitly because the setters fire these events only on a real change, and the
         // CurrentScale setter never raises ScaleChanged. This guarantees listeners are notified
         // once even when a bound equals its previous value.
         this.OnScaleChanged();
         this.OnMinimumScaleChanged();
         this.OnMaximumScaleChanged();
         // Pushes the bound kind known at this point. A later change from LoadSettings reaches the
         // TOC through the ScaleRangeBoundDefaultKind setter.
         toc.Initialize(this.ScaleRangeBoundDefaultKind);
      }
      catch (Exception ex)
      {
         Log.Error(ex);
      }

      return toc;
   }

   public AsyncProperties.AsyncProperty<TocViewModel> Toc { get; private set; }

   public async Task Initialize()
   {
      try
      {
         this.Toc = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<TocViewModel>(this.CreateTocViewModel, null);
         // Awaiting here makes LoadSettings run after the TOC exists. Setters that forward to the
         // TOC, such as ScaleRangeBoundDefaultKind and ScaleType, therefore reach it.
         await this.Toc;

         // A settings failure is logged on its own so the commands below are still created.
         try
         {
            this.LoadSettings();
         }
         catch (Exception ex)
         {
            Log.Error(ex, "Failed to load the scale manager settings");
         }

         // Both commands stay null until this point, so bindings evaluated before Initialize
         // completes see no command.
         this.FitGlobalBoundsToScaleRangesCommand = new RelayCommand2(async _ => await this.FitGlobalBoundsToScaleRanges(), _ => this.CanFitGlobalBoundsToScaleRanges());
         this.ResetGlobalBoundsCommand = new RelayCommand2(async _ => await this.ResetGlobalBounds());
      }
      catch (Exception ex)
      {
         Log.Error(ex);
      }
   }

   public ICommand FitGlobalBoundsToScaleRangesCommand { get; private set; }

   // Set by the window while the current scale's thumb is dragged.
   public bool IsChangingCurrentScale { get; set; }
   public ICommand ResetGlobalBoundsCommand { get; private set; }

   public bool MoveChildRangesWithParent
   {
      get => this._moveChildRangesWithParent;
      set
      {
         if (this._moveChildRangesWithParent == value) return;
         // Like the other option setters, this returns early on an equal value, so statistics and
         // notifications fire only when the value actually changes.
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.MoveChildRangesWithParent, value);
         this.OnPropertyChanging();
         this._moveChildRangesWithParent = value;
         this.OnPropertyChanged();
      }
   }

   public bool ShowCurrentScale
   {
      get => this._showCurrentScale;
      set
      {
         if (this._showCurrentScale == value) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowCurrentScale, value);
         this.OnPropertyChanging();
         this._showCurrentScale = value;
         this.OnPropertyChanged();
      }
   }

   public bool HighlightCurrentGroup
   {
      get => this._highlightCurrentGroup;
      set
      {
         if (this._highlightCurrentGroup == value) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.HighlightGroupOnHover, value);
         this.OnPropertyChanging();
         this._highlightCurrentGroup = value;
         this.OnPropertyChanged();
      }
   }

   public bool ShowGroupBorder
   {
      get => this._showGroupBorder;
      set
      {
         if (this._showGroupBorder == value) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowGroupBorders, value);
         this.OnPropertyChanging();
         this._showGroupBorder = value;
         this.OnPropertyChanged();
      }
   }

   public ScaleRangeBoundDefaultKind ScaleRangeBoundDefaultKind
   {
      get => this._scaleRangeBoundDefaultKind;
      set
      {
         if (this._scaleRangeBoundDefaultKind == value) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ScaleBoundKind, value);
         this.OnPropertyChanging();
         this._scaleRangeBoundDefaultKind = value;
         this.OnPropertyChanged();
         // Before the TOC has loaded, the change stays local; CreateTocViewModel then pushes the
         // current kind at the end of initialization.
         if (this.Toc.TryGetValue(out var tocView))
            tocView.SetBoundDefaultKind(_scaleRangeBoundDefaultKind);
      }
   }

   public ICommand SetScaleRangeBoundDefaultKindCommand { get; }

   /// <summary>
   /// Unlike the other toggles, this is neither recorded to statistics nor stored by SaveSettings,
   /// so each instance starts with it false.
   /// </summary>
   public bool HighlightVisibleElements
   {
      get => this._highlightVisibleElements;
      set
      {
         if (this._highlightVisibleElements == value) return;
         this.OnPropertyChanging();
         this._highlightVisibleElements = value;
         this.OnPropertyChanged();
         if (!this.Toc.TryGetValue(out var tocView)) return;

         // True limits highlighting to what ChangeHighlightingByScale selects for the current
         // scale; false restores highlighting on all elements.
         if (this._highlightVisibleElements)
         {
            tocView.ChangeHighlightingByScale(this.CurrentScale);
         }
         else
         {
            tocView.HighlightAll();
         }
      }
   }

   /// <summary>
   /// Rebuilt lazily on every get: the current scale first, then the TOC's points if loaded, then
   /// one point per map scale tick. Example: current 5000, ticks {1000, 10000}, no TOC gives three
   /// points.
   /// </summary>
   public IEnumerable<SnappingPoint> SnappingPoints
   {
      get
      {
         IEnumerable<SnappingPoint> points = new CurrentScaleSnappingPoint[] { new(this.CurrentScale) };

         if (this.Toc.TryGetValue(out var toc))
            points = points.Concat(toc.SnappingPoints);

         return points.Concat(this.MapScalesTicks.Select(t => new MapScaleSnappingPoint(t)));
      }
   }

   public bool SnapToCurrentScale
   {
      get => this._snapToCurrentScale;
      set
      {
         if (value == this._snapToCurrentScale) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnapToCurrentScale, value);
         this.OnPropertyChanging();
         this._snapToCurrentScale = value;
         this.OnPropertyChanged();
         // IsSnappingEnabled is derived from the three flags, so its notification is raised here
         // for bindings to recompute.
         this.OnPropertyChanged(nameof(this.IsSnappingEnabled));
      }
   }

   public bool SnapToLayerOrLabelClassScales
   {
      get => this._snapToLayerOrLabelClassScales;
      set
      {
         if (value == this._snapToLayerOrLabelClassScales) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnapToLayerOrLabelClass, value);
         this.OnPropertyChanging();
         this._snapToLayerOrLabelClassScales = value;
         this.OnPropertyChanged();
         this.OnPropertyChanged(nameof(this.IsSnappingEnabled));
      }
   }

   public bool SnapToMapScales
   {
      get => this._snapToMapScales;
      set
      {
         if (value == this._snapToMapScales) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnapToMapScale, value);
         this.OnPropertyChanging();
         this._snapToMapScales = value;
         this.OnPropertyChanged();
         this.OnPropertyChanged(nameof(this.IsSnappingEnabled));
      }
   }

   public bool IsSnappingEnabled =>
      this.SnapToCurrentScale || this.SnapToLayerOrLabelClassScales || this.SnapToMapScales;

   public IEnumerable<IMapScaleManagerChange> Changes
   {
      get
      {
         // Toc is null until Initialize assigns it, hence the null check before TryGetValue.
         if (this.Toc is not null && this.Toc.TryGetValue(out var toc))
         {
            return toc.Changes;
         }

         return Enumerable.Empty<IMapScaleManagerChange>();
      }
   }

   public ICommand SetScaleCommand { get; }
   public ICommand SetScaleDirectionCommand { get; }

   public bool ShowMapScalesLabels
   {
      get => this._showMapScalesLabels;
      set
      {
         if (value == this._showMapScalesLabels) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowMapScalesLabels, value);
         this.OnPropertyChanging();
         this._showMapScalesLabels = value;
         this.OnPropertyChanged();
      }
   }

   public bool ShowMapScales
   {
      get => this._showMapScales;
      set
      {
         if (value == this._showMapScales) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowMapScales, value);
         this.OnPropertyChanging();
         this._showMapScales = value;
         this.OnPropertyChanged();
      }
   }

   public ScaleType ScaleType
   {
      get => this._scaleType;
      set
      {
         if (value == this._scaleType) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ScaleType, value);
         this.OnPropertyChanging();
         this._scaleType = value;
         this.OnPropertyChanged();
         // Scale and both display bounds depend on ScaleType, so they are re-notified. The display
         // current scale is recomputed from the unchanged CurrentScale, and ScaleChanged lets
         // listeners redraw in the new space.
         this.OnPropertyChanged(nameof(this.Scale));
         this.OnPropertyChanged(nameof(this.DisplayMinimumScale));
         this.OnPropertyChanged(nameof(this.DisplayMaximumScale));
         this.SetDisplayCurrentScale(Scales[this.ScaleType].ConvertToScaleBase(this.CurrentScale));
         this.OnScaleChanged();
         // When LoadSettings runs after the TOC has loaded, a changed type resets the TOC
         // highlighting to all elements.
         if (this.Toc is null) return;
         if (this.Toc.TryGetValue(out var tocView))
            tocView.HighlightAll();
      }
   }

   public ScaleDirectionType ScaleDirection
   {
      get => this._scaleDirection;
      set
      {
         if (value == this._scaleDirection) return;
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ScaleDirection, value);
         this.OnPropertyChanging();
         this._scaleDirection = value;
         this.OnPropertyChanged();
      }
   }

   /// <summary>
   /// Raises MaximumScaleChanged only on a real change. CreateTocViewModel raises it again
   /// unconditionally after loading.
   /// </summary>
   public double MaximumScale
   {
      get => this._maximumScale;
      set
      {
         if (value == this._maximumScale) return;
         this.OnPropertyChanging();
         this._maximumScale = value;
         this.OnPropertyChanged();
         this.OnPropertyChanged(nameof(this.DisplayMaximumScale));
         this.OnMaximumScaleChanged();
      }
   }

   public double MinimumScale
   {
      get => this._minimumScale;
      set
      {
         if (value == this._minimumScale) return;
         this.OnPropertyChanging();
         this._minimumScale = value;
         this.OnPropertyChanged();
         this.OnPropertyChanged(nameof(this.DisplayMinimumScale));
         this.OnMinimumScaleChanged();
      }
   }

   /// <summary>
   /// Bounds expressed in the active IScale's space, so they change whenever ScaleType changes even
   /// though MinimumScale and MaximumScale do not.
   /// </summary>
   public double DisplayMinimumScale => Scales[this.ScaleType].ConvertToScaleBase(this.MinimumScale);
   public double DisplayMaximumScale => Scales[this.ScaleType].ConvertToScaleBase(this.MaximumScale);

   /// <summary>
   /// A new single-value collection on every get; SetCurrentScale notifies this property whenever
   /// the scale changes.
   /// </summary>
   public DoubleCollection CurrentScaleTicks => new DoubleCollection(new[] { this.CurrentScale });

   public DoubleCollection MapScalesTicks
   {
      get => this._mapScalesTicks;
      set
      {
         if (value == this._mapScalesTicks) return;
         this.OnPropertyChanging();
         this._mapScalesTicks = value;
         this.OnPropertyChanged();
      }
   }

   public IScale Scale => Scales[this.ScaleType];

   /// <summary>
   /// Stores the value, recomputes the display value from it, and refreshes TOC highlighting.
   /// Callers using SetCurrentScale directly skip the last two steps.
   /// </summary>
   public double CurrentScale
   {
      get => this._currentScale;
      set
      {
         this.SetCurrentScale(value);
         this.SetDisplayCurrentScale(Scales[this.ScaleType].ConvertToScaleBase(this._currentScale));
         if (!this.Toc.TryGetValue(out var toc)) return;

         if (this.HighlightVisibleElements)
         {
            toc.ChangeHighlightingByScale(this.CurrentScale);
         }
         else
         {
            toc.HighlightAll();
         }
      }
   }

   /// <summary>
   /// Updates only the raw scale and its tick notification, leaving DisplayCurrentScale and
   /// highlighting as they were.
   /// </summary>
   public void SetCurrentScale(double value)
   {
      if (value == this._currentScale) return;
      this.OnPropertyChanging(nameof(this.CurrentScale));
      this._currentScale = value;
      this.OnPropertyChanged(nameof(this.CurrentScale));
      this.OnPropertyChanged(nameof(this.CurrentScaleTicks));
   }

   void SetDisplayCurrentScale(double value)
   {
      if (value == this._displayCurrentScale) return;
      this.OnPropertyChanging(nameof(this.DisplayCurrentScale));
      this._displayCurrentScale = value;
      this.OnPropertyChanged(nameof(this.DisplayCurrentScale));
   }

   public double DisplayCurrentScale
   {
      get => this._displayCurrentScale;
      set
      {
         // Sets the display value, then converts it back to CurrentScale. That setter recomputes
         // the display value from the round trip, and the equality guard in SetDisplayCurrentScale
         // suppresses a second notification when the round trip returns the same value. No loop
         // occurs because the private setter is used, not this property.
         this.SetDisplayCurrentScale(value);
         this.CurrentScale = Scales[this.ScaleType].ConvertFromScaleBase(value);
      }
   }

   public double? SnappingTolerance
   {
      get => this._snappingTolerance;
      set
      {
         if (value == this._snappingTolerance) return;
         // A null tolerance is recorded as 0.
         StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnappingTolerance, value.GetValueOrDefault());
         this.OnPropertyChanging();
         this._snappingTolerance = value;
         this.OnPropertyChanged();
      }
   }

   /// <summary>
   /// Counts the reset, then asks the tool for bounds using every flattened TOC element's scales
   /// and the current scale. The minimum is set before the maximum, and each setter raises its own
   /// event.
   /// </summary>
   async Task ResetGlobalBounds()
   {
      StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.ResetGlobalBounds);
      var tocView = await this.Toc;
      var tocElements = tocView.FlattenTocElements;
      var map = this._mapSource.Map;
      this.MinimumScale = await MapScaleManagerTool.GetMinimumScale(map, tocElements.Select(e => e.MinimumScale), this.CurrentScale);
      this.MaximumScale = await MapScaleManagerTool.GetMaximumScale(map, tocElements.Select(e => e.MaximumScale), this.CurrentScale);
      tocView.HighlightAll();
   }

   async Task FitGlobalBoundsToScaleRanges()
   {
      StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.FitGlobalBoundsToScaleRanges);
      var toc = await this.Toc;
      var tocElements = toc.FlattenTocElements;
      // A deferred query, enumerated separately by Max and Min below.
      var minimumScales = tocElements.Select(e => e.MinimumScale)
         .Where(MapScaleManagerTool.IsScaleSpecified);
      var maxMin = minimumScales.DefaultIfEmpty().Max();
      // The defaults differ on purpose. An empty sequence yields 0 for maxMin and minMax, which
      // IsScaleSpecified then judges, while double.MaxValue and double.MinValue make minMin and
      // maxMax drop out of the Math.Min and Math.Max calls.
      var minMin = minimumScales.DefaultIfEmpty(double.MaxValue).Min();
      var maximumScales = tocElements.Select(e => e.MaximumScale)
         .Where(MapScaleManagerTool.IsScaleSpecified);
      var minMax = maximumScales.DefaultIfEmpty().Min();
      var maxMax = maximumScales.DefaultIfEmpty(double.MinValue).Max();
      // Example: element minimums {50000, 200000} and maximums {1000, 5000} give MinimumScale =
      // Ceiling(Max(200000, 5000)) = 200000 and MaximumScale = Floor(Min(1000, 50000)) = 1000.
      if (MapScaleManagerTool.IsScaleSpecified(maxMin))
      {
         this.MinimumScale = Math.Ceiling(Math.Max(maxMin, maxMax));
      }
      if (MapScaleManagerTool.IsScaleSpecified(minMax))
      {
         this.MaximumScale = Math.Floor(Math.Min(minMax, minMin));
      }
      toc.HighlightAll();
   }

   /// <summary>
   /// True when any TOC element has a specified minimum or maximum scale; false before the TOC
   /// loads.
   /// </summary>
   bool CanFitGlobalBoundsToScaleRanges()
   {
      if (this.Toc is not null && this.Toc.TryGetValue(out var toc))
      {
         return toc.FlattenTocElements.SelectMany(e => new double[] { e.MaximumScale, e.MinimumScale })
            .Any(MapScaleManagerTool.IsScaleSpecified);
      }
      return false;
   }

   /// <summary>
   /// Only widens the global minimum bound, rounding up; a value of 0 or less counts as unset.
   /// Example: element minimum 123456.4 against global 100000 sets 123457. The method is async
   /// void, so callers cannot await it.
   /// </summary>
   public async void OnTocElementMinimumScaleChanged(TocElement tocElement)
   {
      var value = tocElement.MinimumScale;
      if (value > 0 && value > this.MinimumScale)
         this.MinimumScale = Math.Ceiling(value);
      if (this.HighlightVisibleElements)
      {
         var toc = await this.Toc;
         toc.ChangeHighlightingByScale(tocElement, this.CurrentScale);
      }
   }

   /// <summary>
   /// Mirror of the minimum handler: only lowers the global maximum, rounding down. Example:
   /// element maximum 850.7 against global 1000 sets 850.
   /// </summary>
   public async void OnTocElementMaximumScaleChanged(TocElement tocElement)
   {
      var value = tocElement.MaximumScale;
      if (value > 0 && value < this.MaximumScale)
         this.MaximumScale = Math.Floor(value);
      if (this.HighlightVisibleElements)
      {
         var toc = await this.Toc;
         toc.ChangeHighlightingByScale(tocElement, this.CurrentScale);
      }
   }

   public IEnumerable<double> GetOutOfParentMaximumScaleValues(TocElement tocElement) => null;

   public IEnumerable<double> GetOutOfParentMinimumScaleValues(TocElement tocElement) => null;

   public ObservableCollection<IOption> Options { get; }

   /// <summary>
   /// Counts the help request before opening the tool's help topic.
   /// </summary>
   public void ShowHelp()
   {
      StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.HelpGeneral);
      LocalizedHelpProvider.Instance.ShowHelp(null, XtSingleton<MapScaleManagerTool>.Instance.HelpId);
   }

   #region ISaver Members

   /// <summary>
   /// True only when the loaded TOC reports pending changes; false before it loads.
   /// </summary>
   bool ISaver.CanSave => this.Changes.Any();

   /// <summary>
   /// Counts every save request, even when SaveInternal finds nothing to save.
   /// </summary>
   Task ISaver.Save()
   {
      StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.ResultSave);

      return SaveInternal();
   }

   /// <summary>
   /// SavedDocuments is counted only when changes exist, yet toc.Save runs regardless. The document
   /// is marked dirty and refreshed only if that save returns true.
   /// </summary>
   internal async Task SaveInternal()
   {
      if (this.Changes.Any())
      {
         StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.SavedDocuments);
      }

      var toc = await this.Toc;
      if (await toc.Save())
      {
         MapScaleManagerTool.SetDocumentDirty();
         MapScaleManagerTool.RefreshDocument();
      }
   }

   #endregion

   /// <summary>
   /// Copies the options into the tool singleton, then persists them through ToolCustomizer. A null
   /// tolerance is stored as 0, and HighlightVisibleElements is not saved.
   /// </summary>
   public void SaveSettings()
   {
      var tool = XtSingleton<MapScaleManagerTool>.Instance;
      var sp = new MapScaleManagerTool.SnappingProperties
      {
         SnapToCurrentScale = this.SnapToCurrentScale,
         SnapToLayerOrLabelClassScales = this.SnapToLayerOrLabelClassScales,
         SnapToMapScales = this.SnapToMapScales,
         SnappingTolerance = this.SnappingTolerance.GetValueOrDefault()
      };
      tool.Snapping = sp;
      tool.ShowMapScales = this.ShowMapScales;
      tool.ShowMapScalesLabels = this.ShowMapScalesLabels;
      tool.ScaleDirection = this.ScaleDirection;
      tool.ScaleRangeBoundDefaultKind = this.ScaleRangeBoundDefaultKind;
      tool.HighlightCurrentGroup = this.HighlightCurrentGroup;
      tool.ShowGroupBorder = this.ShowGroupBorder;
      tool.ShowCurrentScale = this.ShowCurrentScale;
      tool.MoveChildRangesWithParent = this.MoveChildRangesWithParent;
      tool.ScaleType = this.ScaleType;
      ToolCustomizer.Save(tool);
   }

   /// <summary>
   /// ToolCustomizer.Apply must run first so the tool holds the stored values before they are
   /// copied into the setters.
   /// </summary>
   public void LoadSettings()
   {
      var tool = XtSingleton<MapScaleManagerTool>.Instance;
      ToolCustomizer.Apply(tool);
      var sp = tool.Snapping;
      this.SnapToCurrentScale = sp.SnapToCurrentScale;
      this.SnapToLayerOrLabelClassScales = sp.SnapToLayerOrLabelClassScales;
      this.SnapToMapScales = sp.SnapToMapScales;
      // The stored tolerance is a plain double, so after loading SnappingTolerance is never null.
      this.SnappingTolerance = sp.SnappingTolerance;
      this.ShowMapScales = tool.ShowMapScales;
      this.ShowMapScalesLabels = tool.ShowMapScalesLabels;
      this.ScaleRangeBoundDefaultKind = tool.ScaleRangeBoundDefaultKind;
      this.ScaleType = tool.ScaleType;
      this.ScaleDirection = tool.ScaleDirection;
      this.ShowCurrentScale = tool.ShowCurrentScale;
      this.MoveChildRangesWithParent = tool.MoveChildRangesWithParent;
      this.HighlightCurrentGroup = tool.HighlightCurrentGroup;
      this.ShowGroupBorder = tool.ShowGroupBorder;
      // The setters record statistics only on a change, so these calls record every loaded value,
      // including those equal to the defaults.
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnapToCurrentScale, this.SnapToCurrentScale);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnapToLayerOrLabelClass, this.SnapToLayerOrLabelClassScales);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnapToMapScale, this.SnapToMapScales);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.SnappingTolerance, this.SnappingTolerance.GetValueOrDefault());
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ScaleBoundKind, this.ScaleRangeBoundDefaultKind);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ScaleType, this.ScaleType);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ScaleDirection, this.ScaleDirection);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowCurrentScale, this.ShowCurrentScale);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.MoveChildRangesWithParent, this.MoveChildRangesWithParent);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.HighlightGroupOnHover, this.HighlightCurrentGroup);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowGroupBorders, this.ShowGroupBorder);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowMapScales, this.ShowMapScales);
      StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.ShowMapScalesLabels, this.ShowMapScalesLabels);
   }

   /// <summary>
   /// The event fires only when a handler is attached.
   /// </summary>
   void OnScaleChanged() => this.ScaleChanged?.Invoke(this, EventArgs.Empty);

   void OnMinimumScaleChanged() => this.MinimumScaleChanged?.Invoke(this, EventArgs.Empty);

   void OnMaximumScaleChanged() => this.MaximumScaleChanged?.Invoke(this, EventArgs.Empty);

   #region IDisposable Members

   /// <summary>
   /// The _disposed flag makes repeated calls harmless. The TOC is disposed only if it finished
   /// loading.
   /// </summary>
   void Dispose(bool disposing)
   {
      if (this._disposed) return;
      if (disposing)
      {
         if (Toc is not null && this.Toc.TryGetValue(out var toc)) toc.Dispose();
      }
      this._disposed = true;
   }

   public void Dispose()
   {
      this.Dispose(true);
   }

   #endregion
}
