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

public sealed class MapScaleManagerViewModel : BaseViewModel, IScaleRange, IOptionsProvider, IHelp, ISaver, IDisposable
{
   static readonly Dictionary<ScaleType, IScale> Scales;
   const double DefaultSnappingTolerance = 5.0;
   static readonly string StatisticsName;

   bool _disposed;
   readonly IMapHolder _mapSource;
   double _currentScale = double.NaN;
   double _maximumScale;
   double _minimumScale;
   DoubleCollection _mapScalesTicks;
   double _displayCurrentScale;
   ScaleType _scaleType = ScaleType.Logarithmic;
   ScaleDirectionType _scaleDirection = ScaleDirectionType.MinimumToMaximum;
   bool _showMapScales = true;
   bool _showMapScalesLabels = true;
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
      StatisticsName = MapScaleManagerTool.Instance.StatisticsName;
   }

   public MapScaleManagerViewModel(IMapHolder mapSource)
   {
      _mapSource = mapSource;

      var msmTool = MapScaleManagerTool.Instance;

      SetScaleRangeBoundDefaultKindCommand = new RelayCommand(p => this.ScaleRangeBoundDefaultKind = (ScaleRangeBoundDefaultKind) p);
      SetScaleCommand = new RelayCommand(p => this.ScaleType = (ScaleType) p);
      SetScaleDirectionCommand = new RelayCommand(p => this.ScaleDirection = (ScaleDirectionType) p);

      var options = new ObservableCollection<IOption>();
      options.Add(OptionGeneric.StatisticsOption(StatisticsName));
      options.Add(VideoOption.Instance(this));
      options.Add(HelpOption.Instance());
      this.Options = options;

      _ = this.CheckVideoOption(msmTool.VideoId);
   }

   public async Task CheckVideoOption(string id)
   {
      var videoUrl = await VideoUrlCache.ResolveUrlAsync(id);
      if (string.IsNullOrEmpty(videoUrl)) return;

      this.Options.Add(new VideoOption(videoUrl));
      CommandManager.InvalidateRequerySuggested();
   }

   async Task<TocViewModel> CreateTocViewModel()
   {
      if (this._mapSource is null) return null;
      TocViewModel toc = null;
      try
      {
         var map = this._mapSource.Map;
         toc = new TocViewModel();
         await toc.InitializeAsync(map, this);

         this.MaximumScale = await MapScaleManagerTool.GetMaximumScale(map, null, null);
         this.MinimumScale = await MapScaleManagerTool.GetMinimumScale(map, null, null);
         this.CurrentScale = MapScaleManagerTool.GetCurrentScale(this._mapSource as IMapContext);

         if (double.IsNaN(this.CurrentScale) || this.CurrentScale < this.MaximumScale ||
             this.CurrentScale > this.MinimumScale)
         {
            this.CurrentScale = (this.MaximumScale + this.MinimumScale) / 2;
         }

         this.MapScalesTicks = new DoubleCollection(MapScaleManagerTool.GetMapScales(map));

         this.OnScaleChanged();
         this.OnMinimumScaleChanged();
         this.OnMaximumScaleChanged();
         toc.ApplyScaleRangeBoundDefaultKind(this.ScaleRangeBoundDefaultKind);
      }
      catch (Exception ex)
      {
         ex.Log();
      }

      return toc;
   }

   public AsyncProperties.AsyncProperty<TocViewModel> Toc { get; private set; }

   public async Task Initialize()
   {
      try
      {
         this.Toc = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<TocViewModel>(this.CreateTocViewModel, null);
         await this.Toc;

         try
         {
            this.LoadSettings();
         }
         catch (Exception ex)
         {
            ex.Log("Failed to load the scale manager settings");
         }

         this.FitGlobalBoundsToScaleRangesCommand = new RelayCommand(async _ => await this.FitGlobalBoundsToScaleRanges(), _ => this.CanFitGlobalBoundsToScaleRanges());
         this.ResetGlobalBoundsCommand = new RelayCommand(async _ => await this.ResetGlobalBounds());
      }
      catch (Exception ex)
      {
         ex.Log();
      }
   }

   public ICommand FitGlobalBoundsToScaleRangesCommand { get; private set; }
   public ICommand ResetGlobalBoundsCommand { get; private set; }

   public bool MoveChildRangesWithParent
   {
      get => this._moveChildRangesWithParent;
      set
      {
         if (this._moveChildRangesWithParent == value) return;
         Statistics.Send(StatisticsName, StatisticsPropertyType.MoveChildRangesWithParent, value);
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.ShowCurrentScale, value);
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.HighlightGroupOnHover, value);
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.ShowGroupBorders, value);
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.ScaleBoundKind, value);
         this.OnPropertyChanging();
         this._scaleRangeBoundDefaultKind = value;
         this.OnPropertyChanged();
         if (this.Toc.TryGetResult(out var tocView))
            tocView.SetScaleType(_scaleRangeBoundDefaultKind);
      }
   }

   public ICommand SetScaleRangeBoundDefaultKindCommand { get; }

   public bool HighlightVisibleElements
   {
      get => this._highlightVisibleElements;
      set
      {
         if (this._highlightVisibleElements == value) return;
         this.OnPropertyChanging();
         this._highlightVisibleElements = value;
         this.OnPropertyChanged();
         if (!this.Toc.TryGetResult(out var tocView)) return;

         if (this._highlightVisibleElements)
         {
            tocView.ApplyScaleHighlight(this.CurrentScale);
         }
         else
         {
            tocView.RemoveScaleHighlight();
         }
      }
   }

   public IEnumerable<SnappingPoint> SnappingPoints
   {
      get
      {
         IEnumerable<SnappingPoint> points = new CurrentScaleSnappingPoint[] { new(this.CurrentScale) };

         if (this.Toc.TryGetResult(out var toc))
            points = points.Concat(toc.GetSnappingPoints());

         return points.Concat(this.MapScalesTicks.Select(t => new MapScaleSnappingPoint(t)));
      }
   }

   public bool SnapToCurrentScale
   {
      get => this._snapToCurrentScale;
      set
      {
         if (value == this._snapToCurrentScale) return;
         Statistics.Send(StatisticsName, StatisticsPropertyType.SnapToCurrentScale, value);
         this.OnPropertyChanging();
         this._snapToCurrentScale = value;
         this.OnPropertyChanged();
         this.OnPropertyChanged(nameof(this.IsSnappingEnabled));
      }
   }

   public bool SnapToLayerOrLabelClassScales
   {
      get => this._snapToLayerOrLabelClassScales;
      set
      {
         if (value == this._snapToLayerOrLabelClassScales) return;
         Statistics.Send(StatisticsName, StatisticsPropertyType.SnapToLayerOrLabelClass, value);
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.SnapToMapScale, value);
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
         if (this.Toc is not null && this.Toc.TryGetResult(out var toc))
         {
            return toc.GetChanges();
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.ShowMapScalesLabels, value);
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.ShowMapScales, value);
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
         Statistics.Send(StatisticsName, StatisticsPropertyType.ScaleType, value);
         this.OnPropertyChanging();
         this._scaleType = value;
         this.OnPropertyChanged();
         this.OnPropertyChanged(nameof(this.Scale));
         this.OnPropertyChanged(nameof(this.DisplayMinimumScale));
         this.OnPropertyChanged(nameof(this.DisplayMaximumScale));
         this.SetDisplayCurrentScale(Scales[this.ScaleType].To(this.CurrentScale));
         this.OnScaleChanged();
         if (this.Toc is null) return;
         if (this.Toc.TryGetResult(out var tocView))
            tocView.RemoveScaleCurrentRelatedHighlights();
      }
   }

   public ScaleDirectionType ScaleDirection
   {
      get => this._scaleDirection;
      set
      {
         if (value == this._scaleDirection) return;
         Statistics.Send(StatisticsName, StatisticsPropertyType.ScaleDirection, value);
         this.OnPropertyChanging();
         this._scaleDirection = value;
         this.OnPropertyChanged();
      }
   }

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

   public double DisplayMinimumScale => Scales[this.ScaleType].To(this.MinimumScale);
   public double DisplayMaximumScale => Scales[this.ScaleType].To(this.MaximumScale);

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

   public double CurrentScale
   {
      get => this._currentScale;
      set
      {
         this.SetCurrentScale(value);
         this.SetDisplayCurrentScale(Scales[this.ScaleType].To(this._currentScale));
         if (!this.Toc.TryGetResult(out var toc)) return;

         if (this.HighlightVisibleElements)
         {
            toc.ApplyScaleHighlight(this.CurrentScale);
         }
         else
         {
            toc.RemoveScaleHighlight();
         }
      }
   }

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
         this.SetDisplayCurrentScale(value);
         this.CurrentScale = Scales[this.ScaleType].From(value);
      }
   }

   public double? SnappingTolerance
   {
      get => this._snappingTolerance;
      set
      {
         if (value == this._snappingTolerance) return;
         Statistics.Send(StatisticsName, value.GetValueOrDefault(), DefaultSnappingTolerance, StatisticsPropertyType.SnappingTolerance);
         this.OnPropertyChanging();
         this._snappingTolerance = value;
         this.OnPropertyChanged();
      }
   }

   async Task ResetGlobalBounds()
   {
      Statistics.Send(StatisticsName, StatisticsPropertyType.ResetGlobalBounds);
      var tocView = await this.Toc;
      var tocElements = tocView.GetTocElements();
      var map = this._mapSource.Map;
      this.MinimumScale = await MapScaleManagerTool.GetMinimumScale(map, tocElements.Select(e => e.MinimumScale), this.CurrentScale);
      this.MaximumScale = await MapScaleManagerTool.GetMaximumScale(map, tocElements.Select(e => e.MaximumScale), this.CurrentScale);
      tocView.RemoveScaleCurrentRelatedHighlights();
   }

   async Task FitGlobalBoundsToScaleRanges()
   {
      Statistics.Send(StatisticsName, StatisticsPropertyType.FitGlobalBoundsToScaleRanges);
      var toc = await this.Toc;
      var tocElements = toc.GetTocElements();
      var minimumScales = tocElements.Select(e => e.MinimumScale)
         .Where(MapScaleManagerTool.IsScaleSpecified);
      var maxMin = minimumScales.DefaultIfEmpty().Max();
      var minMin = minimumScales.DefaultIfEmpty(double.MaxValue).Min();
      var maximumScales = tocElements.Select(e => e.MaximumScale)
         .Where(MapScaleManagerTool.IsScaleSpecified);
      var minMax = maximumScales.DefaultIfEmpty().Min();
      var maxMax = maximumScales.DefaultIfEmpty(double.MinValue).Max();
      if (MapScaleManagerTool.IsScaleSpecified(maxMin))
      {
         this.MinimumScale = Math.Ceiling(Math.Max(maxMin, maxMax));
      }
      if (MapScaleManagerTool.IsScaleSpecified(minMax))
      {
         this.MaximumScale = Math.Floor(Math.Min(minMax, minMin));
      }
      toc.RemoveScaleCurrentRelatedHighlights();
   }

   bool CanFitGlobalBoundsToScaleRanges()
   {
      if (this.Toc is not null && this.Toc.TryGetResult(out var toc))
      {
         return toc.GetTocElements().SelectMany(e => new double[] { e.MaximumScale, e.MinimumScale })
            .Any(MapScaleManagerTool.IsScaleSpecified);
      }
      return false;
   }

   public async void OnTocElementMinimumScaleChanged(TocElement tocElement)
   {
      var value = tocElement.Minimum;
      if (value > 0 && value > this.MinimumScale)
         this.MinimumScale = Math.Ceiling(value);
      if (this.HighlightVisibleElements)
      {
         var toc = await this.Toc;
         toc.ApplyScaleHighlight(tocElement, this.CurrentScale);
      }
   }

   public async void OnTocElementMaximumScaleChanged(TocElement tocElement)
   {
      var value = tocElement.Maximum;
      if (value > 0 && value < this.MaximumScale)
         this.MaximumScale = Math.Floor(value);
      if (this.HighlightVisibleElements)
      {
         var toc = await this.Toc;
         toc.ApplyScaleHighlight(tocElement, this.CurrentScale);
      }
   }

   public IEnumerable<double> GetOutOfParentMaximumScaleValues(TocElement tocElement) => null;

   public IEnumerable<double> GetOutOfParentMinimumScaleValues(TocElement tocElement) => null;

   public ObservableCollection<IOption> Options { get; }

   public void ShowHelp()
   {
      Statistics.Send(StatisticsName, StatisticsPropertyType.HelpGeneral);
      HelpProvider.Instance.ShowHelp(null, MapScaleManagerTool.Instance.HelpTopic);
   }

   #region ISaver Members

   bool ISaver.CanSave => this.Changes.Any();

   Task ISaver.Save()
   {
      Statistics.Send(StatisticsName, StatisticsPropertyType.ResultSave);

      return SaveInternal();
   }

   internal async Task SaveInternal()
   {
      if (this.Changes.Any())
      {
         Statistics.Send(StatisticsName, StatisticsPropertyType.SavedDocuments);
      }

      var toc = await this.Toc;
      if (await toc.SaveAsync())
      {
         MapScaleManagerTool.ClearChanges();
         MapScaleManagerTool.RefreshViews();
      }
   }

   #endregion

   public void SaveSettings()
   {
      var tool = MapScaleManagerTool.Instance;
      var sp = new MapScaleManagerTool.SnappingProperties
      {
         SnapToCurrentScale = this.SnapToCurrentScale,
         SnapToLayerOrLabelClassScales = this.SnapToLayerOrLabelClassScales,
         SnapToMapScales = this.SnapToMapScales,
         SnappingTolerance = this.SnappingTolerance.GetValueOrDefault()
      };
      tool.SetSnappingProperties(sp);
      tool.ShowMapScales = this.ShowMapScales;
      tool.ShowMapScalesLabels = this.ShowMapScalesLabels;
      tool.ScaleDirection = this.ScaleDirection;
      tool.ScaleRangeBoundDefaultKind = this.ScaleRangeBoundDefaultKind;
      tool.HighlightCurrentGroup = this.HighlightCurrentGroup;
      tool.ShowGroupBorders = this.ShowGroupBorder;
      tool.ShowCurrentScale = this.ShowCurrentScale;
      tool.MoveChildRangesWithParent = this.MoveChildRangesWithParent;
      tool.ScaleType = this.ScaleType;
      tool.Save();
   }

   public void LoadSettings()
   {
      var tool = MapScaleManagerTool.Instance;
      tool.Load();
      var sp = tool.GetSnappingProperties();
      this.SnapToCurrentScale = sp.SnapToCurrentScale;
      this.SnapToLayerOrLabelClassScales = sp.SnapToLayerOrLabelClassScales;
      this.SnapToMapScales = sp.SnapToMapScales;
      this.SnappingTolerance = sp.SnappingTolerance;
      this.ShowMapScales = tool.ShowMapScales;
      this.ShowMapScalesLabels = tool.ShowMapScalesLabels;
      this.ScaleRangeBoundDefaultKind = tool.ScaleRangeBoundDefaultKind;
      this.ScaleType = tool.ScaleType;
      this.ScaleDirection = tool.ScaleDirection;
      this.ShowCurrentScale = tool.ShowCurrentScale;
      this.MoveChildRangesWithParent = tool.MoveChildRangesWithParent;
      this.HighlightCurrentGroup = tool.HighlightCurrentGroup;
      this.ShowGroupBorder = tool.ShowGroupBorders;
      Statistics.Send(StatisticsName, StatisticsPropertyType.SnapToCurrentScale, this.SnapToCurrentScale);
      Statistics.Send(StatisticsName, StatisticsPropertyType.SnapToLayerOrLabelClass, this.SnapToLayerOrLabelClassScales);
      Statistics.Send(StatisticsName, StatisticsPropertyType.SnapToMapScale, this.SnapToMapScales);
      Statistics.Send(StatisticsName, this.SnappingTolerance.GetValueOrDefault(), DefaultSnappingTolerance, StatisticsPropertyType.SnappingTolerance);
      Statistics.Send(StatisticsName, StatisticsPropertyType.ScaleBoundKind, this.ScaleRangeBoundDefaultKind);
      Statistics.Send(StatisticsName, StatisticsPropertyType.ScaleType, this.ScaleType);
      Statistics.Send(StatisticsName, StatisticsPropertyType.ScaleDirection, this.ScaleDirection);
      Statistics.Send(StatisticsName, StatisticsPropertyType.ShowCurrentScale, this.ShowCurrentScale);
      Statistics.Send(StatisticsName, StatisticsPropertyType.MoveChildRangesWithParent, this.MoveChildRangesWithParent);
      Statistics.Send(StatisticsName, StatisticsPropertyType.HighlightGroupOnHover, this.HighlightCurrentGroup);
      Statistics.Send(StatisticsName, StatisticsPropertyType.ShowGroupBorders, this.ShowGroupBorder);
      Statistics.Send(StatisticsName, StatisticsPropertyType.ShowMapScales, this.ShowMapScales);
      Statistics.Send(StatisticsName, StatisticsPropertyType.ShowMapScalesLabels, this.ShowMapScalesLabels);
   }

   void OnScaleChanged() => this.ScaleChanged?.Invoke(this, EventArgs.Empty);

   void OnMinimumScaleChanged() => this.MinimumScaleChanged?.Invoke(this, EventArgs.Empty);

   void OnMaximumScaleChanged() => this.MaximumScaleChanged?.Invoke(this, EventArgs.Empty);

   #region IDisposable Members

   void Dispose(bool disposing)
   {
      if (this._disposed) return;
      if (disposing)
      {
         if (Toc is not null && this.Toc.TryGetResult(out var toc)) toc.Dispose();
      }
      this._disposed = true;
   }

   public void Dispose()
   {
      this.Dispose(true);
   }

   #endregion
}
