/*
 * Code-behind for a window that shows each table-of-contents element's scale range as a range
 * slider, which the user can drag or type into. Each drag start works out a snapping tolerance in
 * slider units and takes a snapshot of the allowed snapping points. Each drag delta then snaps the
 * dragged bound, or both bounds of a moved range, to the nearest point in tolerance, draws a
 * snapping line and updates a bound tooltip. Drag completion clears that state. Double-clicking a
 * thumb opens a popup for typing a bound. Closing with pending changes cancels the close, asks
 * whether to save, and closes again with a force flag so the prompt is skipped the second time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.UI.View.MapScaleManager;
using SoldeVik.TelroDor.UI.View.Screenshot;
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;
using SoldeVik.TelroDor.Tools.ScaleManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using _Windows = System.Windows;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class MapScaleManagerWindow : MetroWindow, IScreenshotSource
    {
        /// <summary>
        /// Tiny nudge applied and then undone on a tooltip's HorizontalOffset so the popup is
        /// placed again while its thumb moves.
        /// </summary>
        private const double ToolTipHorizontalOffsetEpsilon = 0.001;

        /// <summary>
        /// Key under which every statistics value from this window is recorded; it is read once
        /// from the tool instance.
        /// </summary>
        private static readonly string StatisticsName = XtSingleton<MapScaleManagerTool>.Instance.Name;

        /// <summary>
        /// Set only by CloseWindow; when true, OnClosing saves settings and lets the close go ahead
        /// without prompting.
        /// </summary>
        private bool _forceClosing;
        /// <summary>
        /// Token source for the save prompt; a close request that arrives while a dialog is visible
        /// cancels it.
        /// </summary>
        private CancellationTokenSource _dialogCancellationTokenSource;
        /// <summary>
        /// Snapshot taken at drag start of the snapping points allowed by the current options; it
        /// is reused on every delta of that drag.
        /// </summary>
        private IEnumerable<SnappingPoint> _snappingPoints;
        /// <summary>
        /// Snapping distance in slider value units, computed at drag start; NaN when the window has
        /// no presentation source, which turns snapping off.
        /// </summary>
        private double _snappingTolerance;
        /// <summary>
        /// One tooltip per bound being dragged; a central-thumb drag fills both entries, and a
        /// single-thumb drag fills only its own.
        /// </summary>
        private readonly Dictionary<ScaleRangeBound, ScaleRangeBoundToolTip> _dragToolTips = new Dictionary<ScaleRangeBound, ScaleRangeBoundToolTip>();
        /// <summary>
        /// Offsets of the dragged element's descendants from its display bounds, recorded at
        /// central drag start and cleared at its completion.
        /// </summary>
        private IEnumerable<TocElementOffset> _tocElementOffsets;
        /// <summary>
        /// Largest slider value the dragged range's upper end may reach during a central drag,
        /// reduced so descendants also stay inside.
        /// </summary>
        private double _displayMinimumScale;
        /// <summary>
        /// Smallest slider value the dragged range's lower end may reach during a central drag,
        /// raised so descendants also stay inside.
        /// </summary>
        private double _displayMaximumScale;
        private WindowClosedByUserStatisticsHelper _closedByUserStatisticsHelper;

        public MapScaleManagerWindow()
        {
            // WPF bindings format numbers with the element's Language, which otherwise defaults to
            // en-US, so it is set to the current culture before InitializeComponent builds the
            // bindings.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            // The helper is given the window and the statistics key; OnCloseExecuted asks it to
            // write its record, and the OK path asks it to clear it.
            _closedByUserStatisticsHelper = new WindowClosedByUserStatisticsHelper(this, StatisticsName, StatisticsPropertyType.DialogClosedByUser);
        }

        /// <summary>
        /// Every helper below casts DataContext on each access, so they are only usable once the
        /// view model has been assigned.
        /// </summary>
        private MapScaleManagerViewModel ViewModel => (MapScaleManagerViewModel) DataContext;
        private IScale Scale => ViewModel.Scale;
        private ScaleDirectionType ScaleDirection => ViewModel.ScaleDirection;
        private bool SnapToCurrentScale => ViewModel.SnapToCurrentScale;
        private bool SnapToLayerOrLabelClassScales => ViewModel.SnapToLayerOrLabelClassScales;
        private bool SnapToMapScales => ViewModel.SnapToMapScales;

        /// <summary>
        /// Runs twice for a prompted close: first it cancels the close and shows the save prompt,
        /// then CloseWindow(true) closes again with _forceClosing set. Settings are saved on every
        /// pass, even when the close is cancelled.
        /// </summary>
        protected override async void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            ViewModel.SaveSettings();

            // A close already cancelled by a base handler, or a forced close, needs no prompt.
            if (e.Cancel || _forceClosing)
                return;

            // A second close request while any dialog is showing cancels that dialog through the
            // token and keeps the window open, so no prompt is stacked.
            var currentDialog = await DialogManager.GetCurrentDialogAsync<BaseMetroDialog>(this);
            if (currentDialog != null && currentDialog.IsVisible)
            {
                _dialogCancellationTokenSource?.Cancel();
                e.Cancel = true;
                return;
            }

            // With no pending changes the close goes ahead without a prompt.
            IEnumerable<IMapScaleManagerChange> mapScaleManagerChanges = ViewModel?.Changes;
            if (mapScaleManagerChanges != null && mapScaleManagerChanges.Any())
            {
                // The close is cancelled now, and CloseWindow reopens it once the user has
                // answered.
                e.Cancel = true;
                _dialogCancellationTokenSource = new CancellationTokenSource();
                MetroDialogSettings settings = new MetroDialogSettings
                {
                    ColorScheme = MetroDialogColorScheme.Accented,
                    AffirmativeButtonText = Properties.Resources.Yes,
                    NegativeButtonText = Properties.Resources.No,
                    FirstAuxiliaryButtonText = Properties.Resources.Cancel,
                    DefaultButtonFocus = MessageDialogResult.Affirmative,
                    CancellationToken = _dialogCancellationTokenSource.Token
                };
                // The Yes, No and Cancel buttons map to Affirmative, Negative and FirstAuxiliary.
                switch (await this.ShowMessageAsync(Properties.Resources.MapScaleManager_Title, Properties.Resources.MapScaleManager_SaveChanges_Message, MessageDialogStyle.AffirmativeAndNegativeAndSingleAuxiliary, settings))
                {
                    case MessageDialogResult.Affirmative:
                        // A failed save is logged and recorded as Failure, but the window still
                        // closes.
                        try
                        {
                            await ViewModel.SaveInternal();
                            StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.RunResult, RunResultType.Success);
                        }
                        catch (Exception exception)
                        {
                            StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.RunResult, RunResultType.Failure);
                            Log.Error(exception, "Save and close");
                        }

                        CloseWindow(true);
                        break;
                    case MessageDialogResult.Negative:
                        // A Negative result after the token was cancelled is taken as the prompt
                        // having been dismissed by a later close request, not as a No answer, so
                        // the window stays open.
                        if (_dialogCancellationTokenSource.IsCancellationRequested)
                            e.Cancel = true;
                        else
                        {
                            StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.RunResult, RunResultType.Cancel);
                            CloseWindow(true);
                        }
                        break;
                    case MessageDialogResult.FirstAuxiliary:
                        // Cancel keeps the window and its unsaved changes.
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// The window is hidden before Close so it disappears at once even while the closing
        /// handlers run. The force flag decides whether OnClosing prompts again.
        /// </summary>
        private void CloseWindow(bool force = false)
        {
            _forceClosing = force;
            Hide();
            Close();
        }

        /// <summary>
        /// Opens the tooltip for one bound on the given thumb. An existing dictionary entry is
        /// reused and reconfigured, so a thumb swap mid-drag moves the same tooltip to the new
        /// thumb. Its content is first filled with no snapping point.
        /// </summary>
        private void SetupDragToolTip(Thumb thumb, ScaleRangeBound bound, bool showAboveThumb = true)
        {
            bool toolTipExists = _dragToolTips.TryGetValue(bound, out ScaleRangeBoundToolTip toolTip);
            if (!toolTipExists)
            {
                toolTip = new ScaleRangeBoundToolTip();
                _dragToolTips[bound] = toolTip;
            }
            toolTip.Bound = bound;
            toolTip.Placement = PlacementMode.Custom;
            // The method group in the true branch converts to the delegate type named in the false
            // branch.
            toolTip.CustomPopupPlacementCallback = showAboveThumb
                                                       ? PlaceBoundToolTipAboveThumb
                                                       : new CustomPopupPlacementCallback(PlaceBoundToolTipBelowThumb);
            toolTip.PlacementTarget = thumb;
            toolTip.IsOpen = true;
            TocElement tocElement = GetTocElement(thumb);
            if (bound == ScaleRangeBound.Minimum)
            {
                UpdateMinimumDragToolTipContent(tocElement, null);
            }
            else
            {
                UpdateMaximumDragToolTipContent(tocElement, null);
            }
        }

        /// <summary>
        /// Closes every open drag tooltip and empties the dictionary, so the next drag start builds
        /// new ones.
        /// </summary>
        private void DestroyDragToolTips()
        {
            foreach (ScaleRangeBoundToolTip dragToolTip in _dragToolTips.Values)
            {
                dragToolTip.IsOpen = false;
            }
            _dragToolTips.Clear();
        }

        /// <summary>
        /// Setting HorizontalOffset to its current value raises no change, so it is moved by the
        /// epsilon and then restored, which makes the popup run its placement callback again at the
        /// thumb's new position.
        /// </summary>
        private void RelocateDragToolTip(ScaleRangeBound bound)
        {
            if (_dragToolTips.TryGetValue(bound, out var toolTip))
            {
                var horizontalOffset = toolTip.HorizontalOffset;
                toolTip.HorizontalOffset = horizontalOffset + ToolTipHorizontalOffsetEpsilon;
                toolTip.HorizontalOffset = horizontalOffset;
            }
        }

        /// <summary>
        /// Must run at each drag start, before any delta, because FindActiveSnappingPoint reads
        /// both fields set here.
        /// </summary>
        private void SetupSnapping(RangeSlider rangeSlider)
        {
            _snappingTolerance = SetupSnappingTolerance(rangeSlider);
            _snappingPoints = SetupSnappingPoints();
        }

        /// <summary>
        /// Keeps a point unless its kind is switched off in the options. Points of any other kind
        /// are always kept. ToList freezes the set for the whole drag.
        /// </summary>
        private IEnumerable<SnappingPoint> SetupSnappingPoints()
        {
            return ViewModel.SnappingPoints.Where(
                p => (SnapToCurrentScale || !(p is CurrentScaleSnappingPoint)) &&
                     (SnapToLayerOrLabelClassScales || !(p is TocElementBoundSnappingPoint)) &&
                     (SnapToMapScales || !(p is MapScaleSnappingPoint))).ToList();
        }

        /// <summary>
        /// Converts the snapping setting into slider value units. The screen span of the slider is
        /// measured in device pixels. The device DPI is 96 times the M11 scale, and the division by
        /// 25.4 millimetres per inch treats the setting as a length in millimetres. Example:
        /// setting 2, M11 1.25 gives 120 DPI and about 9.45 pixels; on a 0 to 1000 slider spanning
        /// 500 pixels that is about 18.9 value units.
        /// </summary>
        private double SetupSnappingTolerance(RangeSlider rangeSlider)
        {
            Point point1 = rangeSlider.PointToScreen(new Point(0.0, 0.0));
            Point point2 = rangeSlider.PointToScreen(new Point(rangeSlider.ActualWidth, 0.0));
            PresentationSource source = PresentationSource.FromVisual(this);
            if (source == null)
                return double.NaN;
            Matrix matrix = source.CompositionTarget.TransformToDevice;
            double num1 = point2.X - point1.X;
            double num2 = rangeSlider.Maximum - rangeSlider.Minimum;
            double num3 = 96.0 * matrix.M11;
            // Math.Abs keeps the tolerance positive even when the slider's screen span runs right
            // to left.
            return Math.Abs((double) ViewModel.SnappingTolerance * num3 / 25.4 * num2 / num1);
        }

        /// <summary>
        /// Has no effect when no maximum tooltip is open, so it is safe to call on every delta.
        /// </summary>
        private void UpdateMaximumDragToolTipContent(TocElement tocElement, SnappingPoint snappingPoint)
        {
            if (_dragToolTips.TryGetValue(ScaleRangeBound.Maximum, out var toolTip))
            {
                UpdateDragToolTipContent(toolTip, tocElement.MaximumScale, tocElement.MaximumScaleKind, snappingPoint);
            }
        }

        private void UpdateMinimumDragToolTipContent(TocElement tocElement, SnappingPoint snappingPoint)
        {
            if (_dragToolTips.TryGetValue(ScaleRangeBound.Minimum, out var toolTip))
            {
                UpdateDragToolTipContent(toolTip, tocElement.MinimumScale, tocElement.MinimumScaleKind, snappingPoint);
            }
        }

        private void UpdateDragToolTipContent(ScaleRangeBoundToolTip toolTip, double boundValue, ScaleRangeBoundKind boundKind, SnappingPoint snappingPoint)
        {
            toolTip.BoundValue = boundValue;
            toolTip.BoundKind = boundKind;
            toolTip.SnappingPoint = snappingPoint;
        }

        /// <summary>
        /// Returns the snapping point closest to the given slider value within the tolerance, or
        /// null when snapping is off or no point is close enough. The dragged element's own bound
        /// points are left out so a bound never snaps to itself. Each point's value is converted to
        /// slider units before the distance is measured. An optional filter can narrow the
        /// candidates further.
        /// </summary>
        private SnappingPointInfo FindActiveSnappingPoint(double value, TocElement tocElement, Predicate<SnappingPoint> filter = null)
        {
            if (!double.IsNaN(_snappingTolerance))
            {
                return _snappingPoints.Where(
                                          p => 
                                              (!(p is TocElementBoundSnappingPoint) || ((TocElementBoundSnappingPoint)p).TocElement != tocElement) &&
                                              (filter == null || filter(p)))
                                      .Select(p => new { SnappingPoint = p, Value = Scale.ConvertToScaleBase(p.Value)})
                                      .Select(p => new {SnappingPoint = p, Difference = Math.Abs(p.Value - value)})
                                      .Where(p => p.Difference < _snappingTolerance)
                                      .OrderBy(p => p.Difference)
                                      .Select(p => new SnappingPointInfo(p.SnappingPoint.SnappingPoint, p.SnappingPoint.Value, p.Difference))
                                      .FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Centres the tooltip horizontally on the thumb and lifts it by its own height. For
        /// MinimumToMaximum it is also shifted left by one thumb width. Any other direction yields
        /// no placement candidates.
        /// </summary>
        private CustomPopupPlacement[] PlaceBoundToolTipAboveThumb(Size popupSize, Size targetSize, Point offset)
        {
            switch (ScaleDirection)
            {
                case ScaleDirectionType.MaximumToMinimum:
                    return new[]
                           {
                               new CustomPopupPlacement(new Point((targetSize.Width - popupSize.Width) * 0.5,
                                                                  -popupSize.Height),
                                                        PopupPrimaryAxis.Horizontal),
                           };
                case ScaleDirectionType.MinimumToMaximum:
                    return new[]
                           {
                               new CustomPopupPlacement(new Point((targetSize.Width - popupSize.Width) * 0.5 -
                                                                  targetSize.Width,
                                                                  -popupSize.Height),
                                                        PopupPrimaryAxis.Horizontal),
                           };
            }
            return new CustomPopupPlacement[0];
        }

        /// <summary>
        /// Same horizontal rule as the above-thumb placement, but pushed down by the popup's height
        /// from the thumb's top edge; the central drag uses it for the minimum tooltip so the two
        /// tooltips do not overlap.
        /// </summary>
        private CustomPopupPlacement[] PlaceBoundToolTipBelowThumb(Size popupSize, Size targetSize, Point offset)
        {
            switch (ScaleDirection)
            {
                case ScaleDirectionType.MaximumToMinimum:
                    return new[]
                           {
                               new CustomPopupPlacement(new Point((targetSize.Width - popupSize.Width) * 0.5,
                                                                  popupSize.Height),
                                                        PopupPrimaryAxis.Horizontal),
                           };
                case ScaleDirectionType.MinimumToMaximum:
                    return new[]
                           {
                               new CustomPopupPlacement(new Point((targetSize.Width - popupSize.Width) * 0.5 -
                                                                  targetSize.Width,
                                                                  popupSize.Height),
                                                        PopupPrimaryAxis.Horizontal),
                           };
            }
            return new CustomPopupPlacement[0];
        }

        /// <summary>
        /// Centres the editing popup vertically on the thumb, and chooses the horizontal side from
        /// the edited bound stored in Tag and from the scale direction. Tag must hold a
        /// ScaleRangeBound before the popup opens, or the unboxing cast fails.
        /// </summary>
        private CustomPopupPlacement[] PlaceBoundEditingPopup(Size popupSize, Size targetSize, Point offset)
        {
            var verticalOffset = (targetSize.Height - popupSize.Height) * 0.5;
            switch ((ScaleRangeBound) ScaleRangeBoundEditingPopup.Tag)
            {
                case ScaleRangeBound.Minimum:
                    switch (ScaleDirection)
                    {
                        case ScaleDirectionType.MaximumToMinimum:
                            return new[]
                                   {
                                       new CustomPopupPlacement(new Point(0.0, verticalOffset),
                                           PopupPrimaryAxis.Horizontal)
                                   };
                        case ScaleDirectionType.MinimumToMaximum:
                            return new[]
                                   {
                                       new CustomPopupPlacement(new Point(-popupSize.Width, verticalOffset),
                                           PopupPrimaryAxis.Horizontal)
                                   };
                    }
                    break;
                case ScaleRangeBound.Maximum:
                    switch (ScaleDirection)
                    {
                        case ScaleDirectionType.MaximumToMinimum:
                            return new[]
                                   {
                                       new CustomPopupPlacement(new Point(-popupSize.Width + targetSize.Width, verticalOffset),
                                           PopupPrimaryAxis.Horizontal)
                                   };
                        case ScaleDirectionType.MinimumToMaximum:
                            return new[]
                                   {
                                       new CustomPopupPlacement(new Point(-targetSize.Width, verticalOffset),
                                           PopupPrimaryAxis.Horizontal)
                                   };
                    }
                    break;
            }
            return new CustomPopupPlacement[0];
        }

        /// <summary>
        /// Tag and DataContext are set before IsOpen because opening runs the placement callback,
        /// which reads Tag. Initialisation runs after opening so the text box can take focus.
        /// </summary>
        private void OpenScaleRangeBoundEditingPopup(Thumb thumb, ScaleRangeBound bound)
        {
            ScaleRangeBoundEditingPopup.PlacementTarget = thumb;
            ScaleRangeBoundEditingPopup.CustomPopupPlacementCallback = PlaceBoundEditingPopup;
            ScaleRangeBoundEditingPopup.DataContext = GetTocElement(thumb);
            ScaleRangeBoundEditingPopup.Tag = bound;
            ScaleRangeBoundEditingPopup.IsOpen = true;
            InitializeScaleRangeBoundEditingPopup();
        }

        private void InitializeScaleRangeBoundEditingPopup()
        {
            var popup = ScaleRangeBoundEditingPopup;
            var tocElement = (TocElement) popup.DataContext;
            var bound = (ScaleRangeBound) popup.Tag;
            // The bound's value is read before the Fix calls below, so the text box shows the
            // bound as it was before them.
            double value = 0.0;
            switch (bound)
            {
                case ScaleRangeBound.Maximum:
                    value = tocElement.MaximumScale;
                    break;
                case ScaleRangeBound.Minimum:
                    value = tocElement.MinimumScale;
                    break;
            }
            // Editing either bound also fixes the other bound when it is unspecified; the minimum
            // is always handled first.
            switch (bound)
            {
                case ScaleRangeBound.Maximum:
                    if (!MapScaleManagerTool.IsScaleSpecified(tocElement.MinimumScale))
                    {
                        tocElement.FixMinimum();
                    }
                    tocElement.FixMaximum();
                    break;
                case ScaleRangeBound.Minimum:
                    tocElement.FixMinimum();
                    if (!MapScaleManagerTool.IsScaleSpecified(tocElement.MaximumScale))
                    {
                        tocElement.FixMaximum();
                    }
                    break;
            }

            // Takes the first TextBox found anywhere inside the popup content as the editor.
            var textBox = popup.Child.FindChildren<TextBox>(true).FirstOrDefault();
            textBox.Text = MapScaleManagerTool.ScaleToString(value);
            textBox.Focus();
        }

        /// <summary>
        /// Lets a thumb drag cross the other thumb. When the range is dynamic or both bounds are
        /// equal within 1e-5, the bounds are pulled 1e-5 apart in the other order and their kinds
        /// are swapped. The drag and the mouse capture then pass to the opposite thumb through a
        /// synthesised left-button press. Example: min = max = 5000 and the upper thumb dragged
        /// gives min 5000, max 4999.99999, and the left thumb takes over. It returns true when it
        /// swapped, so the caller skips snapping for that delta.
        /// </summary>
        private bool SwapThumbsOnDrag(RangeSlider rangeSlider, bool rightToLeft)
        {
            TocElement tocElement = GetTocElement(rangeSlider);
            if (!tocElement.ComputesDynamicRange() && Math.Abs(tocElement.MaximumScale - tocElement.MinimumScale) > 1e-5)
                return false;
            if (rightToLeft)
            {
                tocElement.MinimumScale = tocElement.MaximumScale;
                tocElement.MaximumScale = tocElement.MaximumScale - 1e-5;
            }
            else
            {
                tocElement.MaximumScale = tocElement.MinimumScale;
                tocElement.MinimumScale = tocElement.MinimumScale + 1e-5;
            }
            var minimumScaleKind = tocElement.MinimumScaleKind;
            var maximumScaleKind = tocElement.MaximumScaleKind;
            tocElement.MinimumScaleKind = maximumScaleKind;
            tocElement.MaximumScaleKind = minimumScaleKind;
            var rightThumb = GetRightThumb(rangeSlider);
            var leftThumb = GetLeftThumb(rangeSlider);
            var thumb1 = rightToLeft ? rightThumb : leftThumb;
            var thumb2 = rightToLeft ? leftThumb : rightThumb;
            thumb1.CancelDrag();
            thumb1.ReleaseMouseCapture();
            thumb2.CaptureMouse();
            thumb2.RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, MouseButton.Left) { RoutedEvent = MouseLeftButtonDownEvent });
            return true;
        }

        /// <summary>
        /// The thumbs are found by their template part names, so these lookups depend on the
        /// RangeSlider template.
        /// </summary>
        private static Thumb GetRightThumb(RangeSlider rangeSlider)
        {
            _ = rangeSlider ?? throw new ArgumentNullException(nameof(rangeSlider));
            return TreeHelper.FindChild<Thumb>(rangeSlider, "HigherRangeThumb");
        }

        private static Thumb GetLeftThumb(RangeSlider rangeSlider)
        {
            _ = rangeSlider ?? throw new ArgumentNullException(nameof(rangeSlider));
            return TreeHelper.FindChild<Thumb>(rangeSlider, "LowerRangeThumb");
        }

        private static Thumb GetMiddleThumb(RangeSlider rangeSlider)
        {
            _ = rangeSlider ?? throw new ArgumentNullException(nameof(rangeSlider));
            return TreeHelper.FindChild<Thumb>(rangeSlider, "MiddleRangeThumb");
        }

        /// <summary>
        /// Snaps the range's maximum bound, which is the slider's lower value, to the given point.
        /// The slider's own Minimum edge wins instead when it is within tolerance and closer than
        /// the point; then the element is adjusted with 0.0 and false is returned, so no snapping
        /// line is drawn. Example: Minimum 0, LowerValue 3, tolerance 10 and a point at 8 give edge
        /// distance 3, below both 10 and 5, so it snaps to 0.
        /// </summary>
        private bool SnapMaximum(SnappingPointInfo activeSnappingPoint, RangeSlider rangeSlider)
        {
            bool returnValue = true;
            double lowerValue = activeSnappingPoint.ConvertedValue;
            double value = activeSnappingPoint.SnappingPoint.Value;
            double edgeDistance = Math.Abs(rangeSlider.LowerValue - rangeSlider.Minimum);
            double activeSnappingPointDifference = Math.Abs(rangeSlider.LowerValue - activeSnappingPoint.ConvertedValue);
            if ((double.IsNaN(_snappingTolerance) || edgeDistance < _snappingTolerance) &&
                edgeDistance < activeSnappingPointDifference)
            {
                lowerValue = rangeSlider.Minimum;
                value = 0.0;
                returnValue = false;
            }
            rangeSlider.LowerValue = lowerValue;
            GetTocElement(rangeSlider).AdjustInnerMaximumRange(value);
            return returnValue;
        }

        /// <summary>
        /// Mirror of SnapMaximum for the minimum bound, which is the slider's upper value, with the
        /// slider's Maximum edge as the competing target.
        /// </summary>
        private bool SnapMinimum(SnappingPointInfo activeSnappingPoint, RangeSlider rangeSlider)
        {
            bool returnValue = true;
            double upperValue = activeSnappingPoint.ConvertedValue;
            double value = activeSnappingPoint.SnappingPoint.Value;
            double edgeDistance = Math.Abs(rangeSlider.UpperValue - rangeSlider.Maximum);
            double activeSnappingPointDifference = Math.Abs(rangeSlider.UpperValue - activeSnappingPoint.ConvertedValue);
            if ((double.IsNaN(_snappingTolerance) || edgeDistance < _snappingTolerance) &&
                edgeDistance < activeSnappingPointDifference)
            {
                upperValue = rangeSlider.Maximum;
                value = 0.0;
                returnValue = false;
            }
            rangeSlider.UpperValue = upperValue;
            GetTocElement(rangeSlider).AdjustInnerMinimumRange(value);
            return returnValue;
        }

        /// <summary>
        /// Each slider and thumb takes its TocElement from DataContext; any other context type
        /// throws on the cast.
        /// </summary>
        private static TocElement GetTocElement(RangeSlider rangeSlider)
        {
            return (TocElement) rangeSlider.DataContext;
        }

        private static TocElement GetTocElement(Thumb thumb)
        {
            return (TocElement) thumb.DataContext;
        }

        /// <summary>
        /// True when the two points' raw values lie exactly the given distance apart, within 1e-5,
        /// so one range move lands both ends on snapping points. Example: 1000 and 5000 with
        /// distance 4000 give true. A null point gives false.
        /// </summary>
        private static bool CheckDistanceBetweenSnappingPoints(SnappingPointInfo point1, SnappingPointInfo point2, double distance)
        {
            if (point1 == null || point2 == null)
                return false;
            var value1 = point1.SnappingPoint.Value;
            var value2 = point2.SnappingPoint.Value;
            return Math.Abs(Math.Abs(value1 - value2) - distance) < 1e-05;
        }

        /// <summary>
        /// A null array clears the ticks; otherwise each value becomes one snapping line.
        /// </summary>
        private void UpdateSnappingLinesOverlay(bool showOverlay, params double[] values)
        {
            SnappingLineBar.Ticks = values != null ? new DoubleCollection(values) : null;
            SnappingLineBar.Visibility = showOverlay ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Runs only when the move-children option is on. It first clamps the dragged range into
        /// the window computed at central drag start, keeping its display width. Example: limit 10,
        /// width 30 and LowerValue 4 give lower 10 and upper 40. Each descendant's specified bounds
        /// are then set at their recorded offsets from the parent. A NaN offset leaves that bound
        /// alone.
        /// </summary>
        private void MoveChildRanges(RangeSlider rangeSlider, double displayRangeWidth, TocElement parentTocElement)
        {
            var moveChildRanges = ViewModel.MoveChildRangesWithParent;
            if (!moveChildRanges)
                return;
            if (rangeSlider.LowerValue < _displayMaximumScale)
            {
                rangeSlider.LowerValue = _displayMaximumScale;
                rangeSlider.UpperValue = _displayMaximumScale + displayRangeWidth;
            }
            if (rangeSlider.UpperValue > _displayMinimumScale)
            {
                rangeSlider.UpperValue = _displayMinimumScale;
                rangeSlider.LowerValue = _displayMinimumScale - displayRangeWidth;
            }

            foreach (var tocElementOffset in _tocElementOffsets)
            {
                var tocElement = tocElementOffset.TocElement;
                if (!double.IsNaN(tocElementOffset.MaximumScaleOffset))
                {
                    tocElement.DisplayMaximumScale = parentTocElement.DisplayMaximumScale - tocElementOffset.MaximumScaleOffset;
                }
                if (!double.IsNaN(tocElementOffset.MinimumScaleOffset))
                {
                    tocElement.DisplayMinimumScale = parentTocElement.DisplayMinimumScale + tocElementOffset.MinimumScaleOffset;
                }
            }
        }

        /// <summary>
        /// Both handlers are detached so a reloaded window does not run the load setup again.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnLoaded;
            Unloaded -= OnUnloaded;
        }

        /// <summary>
        /// The editing popup is made custom-placed and light-dismissed once. The open-time
        /// measurement ends on the first ContentRendered only; that handler removes itself, then
        /// queues the end at ContextIdle so it runs after pending layout and render work.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ScaleRangeBoundEditingPopup.Placement = PlacementMode.Custom;
            ScaleRangeBoundEditingPopup.StaysOpen = false;
            EventHandler contentRenderedHandler = null;
            contentRenderedHandler = async (contentRenderedSender, args) =>
            {
                ((Window) contentRenderedSender).ContentRendered -= contentRenderedHandler;
                await Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle,
                                             new Action(() => StatisticsManager.EndSetElapsedTimeValue(StatisticsName, StatisticsPropertyType.OpenTime))).Task;
            };
            ContentRendered += contentRenderedHandler;
            StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.Open);
        }

        /// <summary>
        /// The close command records a user close and then goes through OnClosing, so pending
        /// changes still cause the save prompt.
        /// </summary>
        private void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            _closedByUserStatisticsHelper.WriteStatistics();
            Close();
        }

        private void OnCloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// OK saves only when there are changes. A save failure is logged and recorded but does not
        /// stop the close. The user-close record is cleared, and the forced close skips the prompt.
        /// </summary>
        private async void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as MapScaleManagerViewModel;
            if (viewModel != null && viewModel.Changes.Any())
            {
                try
                {
                    await viewModel.SaveInternal();

                    StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.RunResult, RunResultType.Success);
                }
                catch (Exception exception)
                {
                    StatisticsManager.SetValue(StatisticsName, StatisticsPropertyType.RunResult, RunResultType.Failure);
                    Log.Error(exception);
                }
            }

            _closedByUserStatisticsHelper.ClearStatistics();

            CloseWindow(true);
        }

        /// <summary>
        /// Dragging the lower thumb moves the maximum bound.
        /// </summary>
        private void OnScaleRangeSliderLowerThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            SetupSnapping(sender as RangeSlider);
            SetupDragToolTip(e.OriginalSource as Thumb, ScaleRangeBound.Maximum);
        }

        /// <summary>
        /// Dragging the upper thumb moves the minimum bound.
        /// </summary>
        private void OnScaleRangeSliderUpperThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            SetupSnapping(sender as RangeSlider);
            SetupDragToolTip(e.OriginalSource as Thumb, ScaleRangeBound.Minimum);
        }

        /// <summary>
        /// A central drag moves the whole range, so both tooltips open, with the minimum one below
        /// its thumb. It records each descendant's offset from the parent's display bounds, as NaN
        /// when that bound is unspecified. The move window is then narrowed by the largest offset
        /// on each side so every descendant stays inside the view. Example: view maximum 0, parent
        /// display maximum 20 and child 15 give offset 5, so the parent's lower end cannot go below
        /// 5.
        /// </summary>
        private void OnScaleRangeSliderCentralThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            RangeSlider rangeSlider = (RangeSlider) sender;
            SetupSnapping(rangeSlider);

            Thumb rightThumb = GetRightThumb(rangeSlider);
            Thumb leftThumb = GetLeftThumb(rangeSlider);
            SetupDragToolTip(leftThumb, ScaleRangeBound.Maximum);
            SetupDragToolTip(rightThumb, ScaleRangeBound.Minimum, false);

            TocElement tocElement = GetTocElement(rangeSlider);
            double displayMaximumScale = tocElement.DisplayMaximumScale;
            double displayMinimumScale = tocElement.DisplayMinimumScale;
            _tocElementOffsets = TocElement.FlattenChildren(tocElement).Select(te =>
                    new TocElementOffset(te, MapScaleManagerTool.IsScaleSpecified(te.MaximumScale) ? displayMaximumScale - te.DisplayMaximumScale : double.NaN, MapScaleManagerTool.IsScaleSpecified(te.MinimumScale) ? te.DisplayMinimumScale - displayMinimumScale : double.NaN))
                .ToList();
            _displayMinimumScale = ViewModel.DisplayMinimumScale - _tocElementOffsets.Select(o => o.MinimumScaleOffset).Where(o => !double.IsNaN(o)).DefaultIfEmpty(0.0).Max();
            _displayMaximumScale = ViewModel.DisplayMaximumScale + _tocElementOffsets.Select(o => o.MaximumScaleOffset).Where(o => !double.IsNaN(o)).DefaultIfEmpty(0.0).Max();
        }

        /// <summary>
        /// Any dynamic display maximum is dropped first because the user now sets it by hand. If
        /// the thumbs were swapped, this delta does nothing more. The snapping point is looked up
        /// only when the maximum is specified. The line is drawn at the point's raw value, and the
        /// tooltip shows the point only when a real snap happened.
        /// </summary>
        private void OnScaleRangeSliderLowerThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var rangeSlider = (RangeSlider) sender;
            var tocElement = GetTocElement(rangeSlider);
            tocElement.CancelDynamicDisplayMaximumScale();
            if (!SwapThumbsOnDrag(rangeSlider, false))
            {
                RelocateDragToolTip(ScaleRangeBound.Maximum);
                SnappingPointInfo activeSnappingPoint = MapScaleManagerTool.IsScaleSpecified(tocElement.MaximumScale) ? FindActiveSnappingPoint(rangeSlider.LowerValue, tocElement) : null;
                var snapped = activeSnappingPoint != null && SnapMaximum(activeSnappingPoint, rangeSlider);
                if (snapped)
                    SnappingLineBar.Ticks = new DoubleCollection(new[] { activeSnappingPoint.SnappingPoint.Value });
                SnappingLineBar.Visibility = snapped ? Visibility.Visible : Visibility.Hidden;
                UpdateMaximumDragToolTipContent(tocElement, !snapped ? null : activeSnappingPoint?.SnappingPoint);
            }
        }

        /// <summary>
        /// Mirror of the lower-thumb delta for the minimum bound, with the swap running from right
        /// to left.
        /// </summary>
        private void OnScaleRangeSliderUpperThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var rangeSlider = (RangeSlider) sender;
            TocElement tocElement = GetTocElement(rangeSlider);
            tocElement.CancelDynamicDisplayMinimumScale();
            if (!SwapThumbsOnDrag(rangeSlider, true))
            {
                RelocateDragToolTip(ScaleRangeBound.Minimum);
                SnappingPointInfo activeSnappingPoint = MapScaleManagerTool.IsScaleSpecified(tocElement.MinimumScale) ? FindActiveSnappingPoint(rangeSlider.UpperValue, tocElement) : null;
                var snapped = activeSnappingPoint != null && SnapMinimum(activeSnappingPoint, rangeSlider);

                if (snapped)
                    SnappingLineBar.Ticks = new DoubleCollection(new[] { activeSnappingPoint.SnappingPoint.Value });
                SnappingLineBar.Visibility = snapped ? Visibility.Visible : Visibility.Hidden;

                UpdateMinimumDragToolTipContent(tocElement,  !snapped ? null : activeSnappingPoint?.SnappingPoint);
            }
        }

        /// <summary>
        /// Both tooltips are placed again first because both thumbs move. The range width in scale
        /// units takes the view model's limits for unspecified bounds, while the display width is
        /// kept for the slider. Both ends are then checked against snapping points.
        /// </summary>
        private void OnScaleRangeSliderCentralThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var rangeSlider = (RangeSlider) sender;
            RelocateDragToolTip(ScaleRangeBound.Maximum);
            RelocateDragToolTip(ScaleRangeBound.Minimum);
            TocElement tocElement = GetTocElement(rangeSlider);

            var minimumScale = tocElement.MinimumScale;
            if (!MapScaleManagerTool.IsScaleSpecified(minimumScale)) minimumScale = ViewModel.MinimumScale;

            var maximumScale = tocElement.MaximumScale;
            if (!MapScaleManagerTool.IsScaleSpecified(maximumScale)) maximumScale = ViewModel.MaximumScale;

            var rangeWidth = Math.Abs(minimumScale - maximumScale);
            var displayRangeWidth = Math.Abs(tocElement.DisplayMinimumScale - tocElement.DisplayMaximumScale);
            // Converts the drag window back to scale units so snapping candidates can be tested
            // against it.
            var validMaximumScale = Scale.ConvertFromScaleBase(_displayMaximumScale);
            var validMinimumScale = Scale.ConvertFromScaleBase(_displayMinimumScale);

            // A maximum point is accepted only if the range's other end, one range width further,
            // still fits within the view's minimum scale and the point lies in the drag window;
            // the minimum filter mirrors this.
            var activeMaximumSnappingPoint = MapScaleManagerTool.IsScaleSpecified(tocElement.MaximumScale)
                ? FindActiveSnappingPoint(rangeSlider.LowerValue, tocElement,
                    p => p.Value + rangeWidth <= ViewModel.MinimumScale && MapScaleManagerTool.IsScaleInRange(p.Value, validMaximumScale, validMinimumScale))
                : null;
            var activeMinimumSnappingPoint = MapScaleManagerTool.IsScaleSpecified(tocElement.MinimumScale)
                ? FindActiveSnappingPoint(rangeSlider.UpperValue, tocElement,
                    p => p.Value - rangeWidth >= ViewModel.MaximumScale && MapScaleManagerTool.IsScaleInRange(p.Value, validMaximumScale, validMinimumScale))
                : null;

            var snappingLinesValues = new DoubleCollection();

            // Only the closer end snaps, with ties going to the maximum. The other end is then set
            // to keep the display width.
            var snapToMaximum = activeMaximumSnappingPoint != null &&
                                (activeMinimumSnappingPoint == null || activeMaximumSnappingPoint.Distance <= activeMinimumSnappingPoint.Distance);
            var upperBoundChanged = snapToMaximum && SnapMaximum(activeMaximumSnappingPoint, rangeSlider);
            if (snapToMaximum)
                rangeSlider.UpperValue = rangeSlider.LowerValue + displayRangeWidth;

            var snapToMinimum = !snapToMaximum && activeMinimumSnappingPoint != null &&
                                (activeMaximumSnappingPoint == null || activeMinimumSnappingPoint.Distance <= activeMaximumSnappingPoint.Distance);
            var lowerBoundChanged = snapToMinimum && SnapMinimum(activeMinimumSnappingPoint, rangeSlider);
            if (snapToMinimum)
                rangeSlider.LowerValue = rangeSlider.UpperValue - displayRangeWidth;

            // When the other end's point lies exactly one range width away, that end landed on it
            // too, so its line is drawn and its tooltip marks it as snapped.
            if (upperBoundChanged)
            {
                snappingLinesValues.Add(activeMaximumSnappingPoint.SnappingPoint.Value);
                if (activeMinimumSnappingPoint != null &&
                    CheckDistanceBetweenSnappingPoints(activeMinimumSnappingPoint, activeMaximumSnappingPoint, rangeWidth))
                {
                    lowerBoundChanged = true;
                    snappingLinesValues.Add(activeMinimumSnappingPoint.SnappingPoint.Value);
                }
            }
            else if (lowerBoundChanged)
            {
                snappingLinesValues.Add(activeMinimumSnappingPoint.SnappingPoint.Value);
                if (activeMaximumSnappingPoint != null &&
                    CheckDistanceBetweenSnappingPoints(activeMinimumSnappingPoint, activeMaximumSnappingPoint, rangeWidth))
                {
                    upperBoundChanged = true;
                    snappingLinesValues.Add(activeMaximumSnappingPoint.SnappingPoint.Value);
                }
            }

            SnappingLineBar.Ticks = snappingLinesValues;
            SnappingLineBar.Visibility = snappingLinesValues.Count > 0 ? Visibility.Visible : Visibility.Hidden;

            // Child ranges follow only after the parent's final position for this delta is known.
            MoveChildRanges(rangeSlider, displayRangeWidth, tocElement);

            UpdateMaximumDragToolTipContent(tocElement, upperBoundChanged ? activeMaximumSnappingPoint?.SnappingPoint : null);
            UpdateMinimumDragToolTipContent(tocElement, lowerBoundChanged ? activeMinimumSnappingPoint?.SnappingPoint : null);
        }

        /// <summary>
        /// Ends a lower-thumb drag by hiding the snapping line, closing the tooltips and counting
        /// the edit.
        /// </summary>
        private void OnScaleRangeSliderLowerThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            SnappingLineBar.Visibility = Visibility.Hidden;
            DestroyDragToolTips();
            GetTocElement((RangeSlider) sender).DynamicDisplayMaximumScale = null;
            StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.MaxBoundEditByDrag);
        }

        private void OnScaleRangeSliderUpperThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            SnappingLineBar.Visibility = Visibility.Hidden;
            DestroyDragToolTips();
            GetTocElement((RangeSlider) sender).DynamicDisplayMaximumScale = null;
            StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.MinBoundEditByDrag);
        }

        /// <summary>
        /// Besides the common clean-up, every descendant's dynamic display maximum is reset, and
        /// the offsets are dropped because they hold only for this drag.
        /// </summary>
        private void OnScaleRangeSliderCentralThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            SnappingLineBar.Visibility = Visibility.Hidden;
            DestroyDragToolTips();
            GetTocElement((RangeSlider) sender).DynamicDisplayMaximumScale = null;
            foreach (var tocElementOffset in _tocElementOffsets)
            {
                tocElementOffset.TocElement.DynamicDisplayMaximumScale = null;
            }
            _tocElementOffsets = null;
        }

        /// <summary>
        /// The left thumb edits the maximum bound; marking the event handled keeps the double click
        /// from reaching the slider.
        /// </summary>
        private void OnLeftThumbPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OpenScaleRangeBoundEditingPopup((Thumb) sender, ScaleRangeBound.Maximum);
            e.Handled = true;
        }

        private void OnRightThumbPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OpenScaleRangeBoundEditingPopup((Thumb) sender, ScaleRangeBound.Minimum);
            e.Handled = true;
        }

        /// <summary>
        /// Double clicks on the middle thumb are swallowed without opening an editor.
        /// </summary>
        private void OnMiddleThumbPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Enter applies the typed value and Escape discards it; both close the popup. A typed
        /// maximum larger than a valid current minimum swaps the two bounds and their kinds.
        /// Example: minimum 5000 and a typed maximum 8000 give maximum 5000 and minimum 8000. Text
        /// that does not give a specified scale still replaces the bound, but its kind is left
        /// unchanged and the edit is not counted.
        /// </summary>
        private void OnScaleRangeBoundEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var tocElement = (TocElement) ScaleRangeBoundEditingPopup.DataContext;
                var displayScale = MapScaleManagerTool.StringToScale(((TextBox) sender).Text);
                var editedScaleIsValid = MapScaleManagerTool.IsScaleSpecified(displayScale);
                var currentDisplayMinimumScale = tocElement.MinimumScale;
                var currentMinimumScaleKind = tocElement.MinimumScaleKind;
                var currentMinimumScaleIsValid = MapScaleManagerTool.IsScaleSpecified(currentDisplayMinimumScale);
                var currentDisplayMaximumScale = tocElement.MaximumScale;
                var currentMaximumScaleKind = tocElement.MaximumScaleKind;
                var currentMaximumScaleIsValid = MapScaleManagerTool.IsScaleSpecified(currentDisplayMaximumScale);
                var bound = (ScaleRangeBound) ScaleRangeBoundEditingPopup.Tag;
                switch (bound)
                {
                    case ScaleRangeBound.Maximum:
                        if (editedScaleIsValid && currentMinimumScaleIsValid &&
                            displayScale > currentDisplayMinimumScale)
                        {
                            tocElement.MaximumScale = currentDisplayMinimumScale;
                            tocElement.MinimumScale = displayScale;
                            tocElement.MinimumScaleKind = ScaleRangeBoundKind.SpecifiedClosed;
                            tocElement.MaximumScaleKind = currentMinimumScaleKind;
                        }
                        else
                        {
                            tocElement.MaximumScale = displayScale;
                            if (editedScaleIsValid)
                            {
                                tocElement.MaximumScaleKind = ScaleRangeBoundKind.SpecifiedClosed;

                                StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.MaxBoundEditByKeyboard);
                            }
                        }
                        break;
                    case ScaleRangeBound.Minimum:
                        if (editedScaleIsValid && currentMaximumScaleIsValid &&
                            displayScale < currentDisplayMaximumScale)
                        {
                            tocElement.MinimumScale = currentDisplayMaximumScale;
                            tocElement.MaximumScale = displayScale;
                            tocElement.MaximumScaleKind = ScaleRangeBoundKind.SpecifiedClosed;
                            tocElement.MinimumScaleKind = currentMaximumScaleKind;
                        }
                        else
                        {
                            tocElement.MinimumScale = displayScale;
                            if (editedScaleIsValid)
                            {
                                tocElement.MinimumScaleKind = ScaleRangeBoundKind.SpecifiedClosed;

                                StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.MinBoundEditByKeyboard);
                            }
                        }
                        break;
                }
                // The parent check is refreshed after every Enter, whichever branch ran.
                tocElement.NotifyOutOfParentScalesChanged();
                ScaleRangeBoundEditingPopup.IsOpen = false;
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                ScaleRangeBoundEditingPopup.IsOpen = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The sender may be the ScrollViewer itself or an element that contains one; with neither,
        /// nothing changes. The scale bar, overlays and labels get a right margin equal to the
        /// vertical scrollbar's width when it is shown, plus one pixel, so they line up with the
        /// table-of-contents rows.
        /// </summary>
        private void OnTocScrollChanged(object sender, RoutedEventArgs e)
        {
            ScrollViewer currentTocScrollViewer = sender as ScrollViewer;
            if (currentTocScrollViewer is null)
            {
                if (((FrameworkElement)sender).FindChildren<ScrollViewer>(true).FirstOrDefault() is { } scrollViewer)
                {
                    currentTocScrollViewer = scrollViewer;
                }
                else
                {
                    return;
                }
            }
            var takeVerticalScrollbarWidthIntoAccount = currentTocScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible;
            var verticalScrollBar = currentTocScrollViewer.FindChildren<ScrollBar>(true).FirstOrDefault(sb => sb.Orientation == Orientation.Vertical);
            var rightPadding = verticalScrollBar != null && takeVerticalScrollbarWidthIntoAccount ? verticalScrollBar.ActualWidth + 1 : 1;
            ScaleBarGrid.Margin = new Thickness(0, 0, rightPadding, 0);
            OverlaysGrid.Margin = new Thickness(0, 0, rightPadding, 0);
            LabelsGrid.Margin = new Thickness(0, 0, rightPadding, 0);
        }

        private void OnTocScrollViewerLoaded(object sender, RoutedEventArgs e)
        {
            // Gives the content presenter the same one-pixel right margin that OnTocScrollChanged
            // adds to the aligned grids.
            TreeHelper.FindChild<ScrollContentPresenter>((ScrollViewer) sender, "PART_ScrollContentPresenter").Margin = new Thickness(0, 0, 1, 0);
        }

        /// <summary>
        /// The view model is told when a current-scale drag begins and ends.
        /// </summary>
        private void OnCurrentScaleSliderDragStarted(object sender, DragStartedEventArgs e)
        {
            ViewModel.IsChangingCurrentScale = true;
            StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.CurrentScaleChangedByDrag);
        }

        private void OnCurrentScaleSliderDragCompleted(object sender, DragCompletedEventArgs e)
        {
            ViewModel.IsChangingCurrentScale = false;
        }

        private void OnCurrentScaleTextBlockMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The current scale becomes editable only on a double click, seen as the second
            // click's mouse-up.
            if (e.ClickCount == 2)
            {
                CurrentScaleEditingPopup.IsOpen = true;
                CurrentScaleTextBox.Text = MapScaleManagerTool.ScaleToString(ViewModel.CurrentScale);
                CurrentScaleTextBox.Focus();
            }
        }

        private void OnCurrentScaleTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                string scale = ((TextBox) sender).Text;
                // The text is parsed by the tool and assigned as-is. Escape closes the editor
                // without changing the scale.
                ViewModel.CurrentScale = MapScaleManagerTool.StringToScale(scale);
                CurrentScaleEditingPopup.IsOpen = false;
                e.Handled = true;
                StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.CurrentScaleChangedByKeyboard);
            }
            else if (e.Key == Key.Escape)
            {
                CurrentScaleEditingPopup.IsOpen = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds a ring adorner to a bound thumb on hover, using the adorner layer above the window
        /// root grid.
        /// </summary>
        public void OnBoundThumbMouseEnter(object sender, MouseEventArgs e)
        {
            var thumb = (Thumb) sender;
            var adornerLayer = AdornerLayer.GetAdornerLayer(WindowRootGrid);
            adornerLayer.Add(new RingAdorner(thumb));
        }

        public void OnBoundThumbMouseLeave(object sender, MouseEventArgs e)
        {
            var thumb = (Thumb) sender;
            var adornerLayer = AdornerLayer.GetAdornerLayer(WindowRootGrid);
            // Removes only the first ring adorner on the thumb, which matches the single one added
            // on mouse enter.
            var ringAdorner = adornerLayer.GetAdorners(thumb).OfType<RingAdorner>().FirstOrDefault();
            adornerLayer.Remove(ringAdorner);
        }

        private void OnOptionsPopupOpened(object sender, EventArgs e)
        {
            StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.OptionsOpen);
        }

        /// <summary>
        /// Returning no single element leaves the screenshot to ScreenshotDescriptor.
        /// </summary>
        public FrameworkElement ScreenshotElement => null;

        /// <summary>
        /// Builds a fresh vertical stack on each read: the table-of-contents scroll viewer, then
        /// the right-aligned labels and scale bar, over the window's current background.
        /// </summary>
        public XtScreenshotDescriptor ScreenshotDescriptor
        {
            get
            {
                var stackScreenshotDescriptors = new XtElementScreenshotDescriptorsGroup(Orientation.Vertical);
                stackScreenshotDescriptors.BackgroundGetter = () => Background;
                var scaleRangeDescriptors = stackScreenshotDescriptors.Elements;
                var tocDescriptor = new XtElementScreenshotDescriptor(toc.FindChildren<ScrollViewer>(true).FirstOrDefault());
                var labelsDescriptor = new XtElementScreenshotDescriptor(LabelsGrid);
                labelsDescriptor.HorizontalAlignment = HorizontalAlignment.Right;
                var scaleBarDescriptor = new XtElementScreenshotDescriptor(ScaleBarGrid);
                scaleBarDescriptor.HorizontalAlignment = HorizontalAlignment.Right;
                scaleRangeDescriptors.AddRange(new XtElementScreenshotDescriptor[]
                                               {
                                                   tocDescriptor,
                                                   labelsDescriptor,
                                                   scaleBarDescriptor,
                                               });
                return stackScreenshotDescriptors;
            }
        }

        /// <summary>
        /// Nearest snapping point found for a dragged value: the raw point, its value converted to
        /// slider units, and its distance from the dragged value in those units.
        /// </summary>
        private sealed class SnappingPointInfo
        {
            public SnappingPointInfo(SnappingPoint snappingPoint, double convertedValue, double distance)
            {
                SnappingPoint = snappingPoint;
                ConvertedValue = convertedValue;
                Distance = distance;
            }

            public SnappingPoint SnappingPoint { get; }

            public double ConvertedValue { get; }

            public double Distance { get; }
        }

        /// <summary>
        /// A descendant's distance from its parent's display bounds at central drag start; an
        /// offset is NaN when the descendant's bound is unspecified, and MoveChildRanges then
        /// leaves that bound alone.
        /// </summary>
        private sealed class TocElementOffset
        {
            public TocElementOffset(TocElement tocElement, double maximumScaleOffset, double minimumScaleOffset)
            {
                TocElement = tocElement;
                MaximumScaleOffset = maximumScaleOffset;
                MinimumScaleOffset = minimumScaleOffset;
            }

            public TocElement TocElement { get; }

            public double MaximumScaleOffset { get; }

            public double MinimumScaleOffset { get; }
        }
    }
}
