/*
 * Lets a tool page choose a geographic extent for an EnvelopeParameter, either from the map's full
 * or current view, from a chosen layer or dataset, or from four typed bounds plus a spatial
 * reference. The constructor builds two sub-pages, a data-source selector and a spatial-reference
 * selector, and listens to them and to the parameter. Whatever the source, the result lands in the
 * shared fields for the bounds and spatial reference, which ObtainExtent turns into an envelope
 * that OnExtentChanged writes back to the parameter. A guard flag keeps that write-back from
 * re-entering SetExtentInternal through the parameter's own change event. Usage statistics are
 * reported whenever the source or the use-extent switch changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Utilities;
using IEnvelope = SoldeVik.TelroDor.Internal.IEnvelope;
namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class ExtentSelectorViewModel : ParameterPageViewModel
{
    /// <summary>
    /// Names of the four bound properties, used together to raise change notifications and to clear
    /// and set bound errors.
    /// </summary>
    private static readonly string[] BoundsPropertiesNames = new[]
    {
        nameof(Top),
        nameof(Bottom),
        nameof(Left),
        nameof(Right)
    };

    private const double DefaultTolerance = 1e-10;
    private const string TemporaryDataSourceParameterName = "tmp_ds";
    private const string TemporaryCoordinateSystemParameterName = "tmp_sr";

    /// <summary>
    /// A change to the data source path reloads the extent; the empty name also matches, since it
    /// signals that all properties changed.
    /// </summary>
    private static readonly IEnumerable<string>
        DataSourceSelectorPropertiesToTrack = new[]
        {
            nameof(SoldeVik.TelroDor.UI.ViewModels.DataSourceSelectorViewModel.DataSourcePath),
            string.Empty
        };

    public event EventHandler? ExtentChanged;
    private EnvelopeParameter _parameter;
    private IMapHolder? _mapSource;
    /// <summary>
    /// Distance within which two bound values count as equal in AreBoundsEqual; it follows the
    /// current spatial reference's XY tolerance.
    /// </summary>
    private double _tolerance = DefaultTolerance;
    private bool _useExtent;
    private ExtentSourceType _sourceType;
    private double? _top;
    private double? _bottom;
    private double? _left;
    private double? _right;
    private ISpatialReference? _spatialReference;
    private IMap? _map;
    private IEnvelope? _extent;
    /// <summary>
    /// Last extent built from typed bounds, returned again when the source type goes back to
    /// Custom.
    /// </summary>
    private IEnvelope? _customExtent;
    private bool? _showUseExtentOption;
    private bool _showCustomOption = true;
    private bool _showFullOption = true;
    private bool _showCurrentOption = true;
    private bool _showLayerOrDatasetOption = true;
    private string? _useExtentTooltip;
    private IMapContext? _mapView;
    /// <summary>
    /// Cleared while OnExtentChanged writes to the parameter, so the resulting PropertyChanged does
    /// not feed the same extent back into SetExtentInternal.
    /// </summary>
    private bool _canUpdateExtentFromParameter = true;

    public ExtentSelectorViewModel(EnvelopeParameter parameter, IMapHolder? mapSource)
        : base(new IParameter[] { parameter })
    {
        (_parameter, _mapSource)
            = (parameter, mapSource);

        // A required parameter always uses an extent; an optional one starts with the extent
        // switched off.
        _useExtent = _parameter.Kind == ParameterType.Required;

        // Without a map holder only typed bounds are possible, so Custom is the starting source.
        _sourceType = _mapSource is null ? ExtentSourceType.Custom : ExtentSourceType.MapFull;

        // The sub-parameter name gets a GUID in "N" format (32 hex digits, no hyphens) so several
        // selectors on one page do not share names.
        var inputDataSourceParameter =
            new SourceItemList(
                _parameter.DisplayName, GenerateParameterName("extent"),
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass | XtDatasetType.RasterDataset
                },
                ParameterType.Required, false);

        inputDataSourceParameter.AddValidationRule(
            () =>
                Task.FromResult<IMessageLog>(
                    ValidationHelpers.CreateForTarget(inputDataSourceParameter)));

        InputDataSourceParameter = inputDataSourceParameter;

        DataSourceSelectorViewModel =
            new DataSourceSelectorViewModelEx(
                inputDataSourceParameter, _mapSource, null)
            {
                ShowCatalogCommand = false
            };

        AddSubPage(DataSourceSelectorViewModel);

        SpatialReferenceControlViewModel
            = new SpatialReferenceSelectorViewModel(
                new SpatialReferenceParameter(
                    _parameter.DisplayName, GenerateParameterName("extent_spat_ref"),
                    ParameterType.Required, ParameterDirection.Input), _mapSource)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy
            };

        AddSubPage(SpatialReferenceControlViewModel);

        // The current-view extent needs an IMapContext; when the map holder is not one, MapCurrent
        // yields no extent.
        _mapView = _mapSource as IMapContext;

        _map = _mapSource?.Map;

        // Runs before any spatial reference is known, so the tolerance starts at the 1e-10
        // default.
        UpdateTolerance();

        ResetBounds();

        // Not awaited: bounds are cleared right away and filled in when the source's extent
        // arrives, for example the map's full extent.
        UpdateExtent();

        // Handlers are attached after the first extent load, and Dispose detaches each of them.
        InputDataSourceParameter.ValueChanged += InputDataSourceParameter_ValueChanged;
        DataSourceSelectorViewModel.PropertyChanged +=
            OnDataSourceSelectorPropertyChanged;
        SpatialReferenceControlViewModel.PropertyChanged +=
            OnSpatialReferenceControlPropertyChanged;

        _parameter.PropertyChanged += _parameter_PropertyChanged;

        _parameter.Validated += _parameter_Validated;
    }

    /// <summary>
    /// Revalidates the data-source sub-parameter when it changes; any exception is swallowed
    /// because an async void handler would otherwise take it to the event's raiser.
    /// </summary>
    private async void InputDataSourceParameter_ValueChanged(
        IParameter parameter)
    {
        try
        {
            await ((ToolParameter2)parameter).Validate();
        }
        catch { }
    }

    /// <summary>
    /// Copies the parameter's validation messages onto this page's properties, but only once all
    /// four bounds have values.
    /// </summary>
    private void _parameter_Validated(IParameter parameter,
        IMessageLog validationResult)
    {
        if (Left is null ||
            Right is null ||
            Bottom is null ||
            Top is null)
            return;

        // With no spatial reference chosen, the spatial-reference selector shows the messages
        // itself.
        if (SpatialReferenceControlViewModel.SpatialReference is null)
            SpatialReferenceControlViewModel.SetMessagesSpatialReference(validationResult);

        this.SetMessages(nameof(ShowLayerOrDatasetOption),
            validationResult, true);

        this.SetMessages(nameof(Bottom), validationResult, true);

        this.SetMessages(nameof(Left), validationResult, true);

        this.SetMessages(nameof(Right), validationResult, true);
    }

    /// <summary>
    /// Reacts to an Extent change or to a nameless "everything changed" notification; other
    /// property names are ignored.
    /// </summary>
    private void _parameter_PropertyChanged(object sender,
        PropertyChangedEventArgs e)
    {
        if (!string.IsNullOrEmpty(e.PropertyName) &&
            e.PropertyName != nameof(EnvelopeParameter.Extent))
            return;

        if (_canUpdateExtentFromParameter)
            SetExtentInternal(_parameter.Extent);
    }

    public StatisticsPropertyType? ChangedByStatisticsProperty { get; set; }
    public SourceItemList InputDataSourceParameter { get; }
    public DataSourceSelectorViewModelEx DataSourceSelectorViewModel { get; }
    public SpatialReferenceSelectorViewModel SpatialReferenceControlViewModel
    {
        get;
    }

    public bool ShowCustomOption
    {
        get => _showCustomOption;
        set => SetProperty(ref _showCustomOption, value);
    }

    /// <summary>
    /// Hidden when there is no map, whatever value was assigned.
    /// </summary>
    public bool ShowFullOption
    {
        get => _showFullOption && _map is not null;
        set => SetProperty(ref _showFullOption, value);
    }

    public bool ShowCurrentOption
    {
        get => _showCurrentOption && _map is not null;
        set => SetProperty(ref _showCurrentOption, value);
    }

    public bool ShowLayerOrDatasetOption
    {
        get => _showLayerOrDatasetOption;
        set => SetProperty(ref _showLayerOrDatasetOption, value);
    }

    /// <summary>
    /// A null or empty assigned tooltip falls back to the resource text.
    /// </summary>
    public string UseExtentTooltip
    {
        get => string.IsNullOrEmpty(_useExtentTooltip)
            ? Resources.UseExtentItemTooltip
            : _useExtentTooltip;
        set => SetProperty(ref _useExtentTooltip, value);
    }

    /// <summary>
    /// Needs the base checks to pass; when the extent is off it is complete; when on, it needs a
    /// non-empty envelope, and a Custom source also needs a complete spatial-reference selector.
    /// Example: UseExtent on, all bounds set, no spatial reference: ObtainExtent returns null, so
    /// false.
    /// </summary>
    public override bool Complete
    {
        get
        {
            if (!base.Complete)
                return false;

            if (!UseExtent)
                return true;

            var extent = ObtainExtent();

            if (extent is null || extent.IsEmpty)
                return false;

            return SourceType != ExtentSourceType.Custom ||
                   SpatialReferenceControlViewModel.Complete;
        }
    }

    #region Custom Extent Management

    public double? Top
    {
        get => _top;
        set
        {
            // Values within _tolerance count as unchanged: with the 1e-10 default, going from 5.0
            // to 5.00000000001 (difference 1e-11) returns here with no notification.
            if (AreBoundsEqual(_top, value))
                return;

            OnPropertyChanging(nameof(Top));

            _top = value;

            OnPropertyChanged(nameof(Top));

            // Saves the edit as the custom extent only if the source was already Custom; an edit
            // that switches from another source is saved by the next edit or spatial reference
            // change.
            if (SourceType == ExtentSourceType.Custom)
                SaveCustomExtent();

            SwitchToCustom();

            // Pushes the new bounds to the parameter and raises ExtentChanged.
            OnExtentChanged();
        }
    }

    public double? Bottom
    {
        get => _bottom;
        set
        {
            if (AreBoundsEqual(_bottom, value))
                return;

            OnPropertyChanging(nameof(Bottom));

            _bottom = value;

            OnPropertyChanged(nameof(Bottom));

            if (SourceType == ExtentSourceType.Custom)
                SaveCustomExtent();

            SwitchToCustom();

            OnExtentChanged();
        }
    }

    public double? Left
    {
        get => _left;
        set
        {
            if (AreBoundsEqual(_left, value))
                return;

            OnPropertyChanging(nameof(Left));

            _left = value;

            OnPropertyChanged(nameof(Left));

            if (SourceType == ExtentSourceType.Custom)
                SaveCustomExtent();

            SwitchToCustom();

            OnExtentChanged();
        }
    }

    public double? Right
    {
        get => _right;
        set
        {
            if (AreBoundsEqual(_right, value))
                return;

            OnPropertyChanging(nameof(Right));

            _right = value;

            OnPropertyChanged(nameof(Right));

            if (SourceType == ExtentSourceType.Custom)
                SaveCustomExtent();

            SwitchToCustom();

            OnExtentChanged();
        }
    }

    /// <summary>
    /// A new source reloads the bounds from that source, which first clears the current bounds and
    /// spatial reference.
    /// </summary>
    public ExtentSourceType SourceType
    {
        get => _sourceType;
        set
        {
            if (value == _sourceType)
                return;

            OnPropertyChanging(nameof(SourceType));

            _sourceType = value;

            OnPropertyChanged(new[]
            {
                nameof(SourceType),
                nameof(IsDataSourceSelectorVisible),
                nameof(IsSpatialReferenceControlVisible)
            });

            UpdateChangedBy(_sourceType);

            UpdateExtent();
        }
    }

    /// <summary>
    /// Both visibility flags depend on SourceType and UseExtent, so setters of either raise change
    /// notifications for them.
    /// </summary>
    public bool IsDataSourceSelectorVisible =>
        SourceType == ExtentSourceType.LayerOrDataset &&
        UseExtent;

    public bool IsSpatialReferenceControlVisible =>
        SourceType == ExtentSourceType.Custom &&
        UseExtent;

    /// <summary>
    /// Returns null until all four bounds and a spatial reference are set; otherwise builds an
    /// ArcGIS envelope as (xmin=Left, ymin=Bottom, xmax=Right, ymax=Top) and converts it with
    /// EnvelopeJsonSerializer.
    /// </summary>
    private IEnvelope? ObtainExtent()
    {
        if (Left is null ||
            Right is null ||
            Bottom is null ||
            Top is null)
            return default;

        if (_spatialReference is null)
            return default;

        return EnvelopeJsonSerializer.FromEnvelope(ArcGIS.Core.Geometry.EnvelopeBuilderEx.CreateEnvelope(Left.Value, Bottom.Value, Right.Value,
            Top.Value, _spatialReference.GetOrigin()));
    }

    /// <summary>
    /// Writes fields rather than the bound setters, so an extent coming from the parameter neither
    /// switches the source to Custom nor is written back to the parameter.
    /// </summary>
    internal void SetExtentInternal(IEnvelope? extent)
    {
        _extent = extent;

        // A null or empty extent clears all bounds and the spatial reference.
        if (extent is null || extent.IsEmpty)
            ResetBounds();
        else
        {
            _top = extent.YMax;
            _bottom = extent.YMin;
            _left = extent.XMin;
            _right = extent.XMax;
            _spatialReference = extent.SpatialRef;
        }

        OnPropertyChanged(BoundsPropertiesNames);

        // Available units depend on the spatial reference, which may have changed here.
        OnPropertyChanged(LinearUnitParameter.PropertyNames2.AvailableUnitsProperty);
    }

    #endregion

    public IEnumerable<EnumUIItem<ExtentSourceType>>? ListOfSourceTypes
    {
        get;
        private set;
    }

    public bool UseExtent
    {
        get => _useExtent;
        // Switching on reloads the extent from the current source; switching off revalidates the
        // bounds and refreshes Error, which is empty while the extent is off.
        set
        {
            if (_useExtent == value)
                return;

            OnPropertyChanging(nameof(UseExtent));

            _useExtent = value;

            OnPropertyChanged(new[]
            {
                nameof(UseExtent),
                nameof(IsDataSourceSelectorVisible),
                nameof(IsSpatialReferenceControlVisible)
            });

            if (_useExtent)
                UpdateExtent();
            else
            {
                ValidateBounds();

                OnPropertyChanged(() => Error);
            }

            UpdateChangedBy(_sourceType);
        }
    }

    /// <summary>
    /// An explicit value wins; otherwise the switch is shown only for an optional parameter, since
    /// a required one always uses an extent.
    /// </summary>
    public bool ShowUseExtentOption
    {
        get
        {
            if (_showUseExtentOption.HasValue)
                return _showUseExtentOption.Value;

            return _parameter != null && _parameter.Kind == ParameterType.Optional;
        }
        set => SetProperty(ref _showUseExtentOption, value);
    }

    #region Private methods

    private string GenerateParameterName(string initialName)
    {
        return $"{initialName} {Guid.NewGuid():N}";
    }

    /// <summary>
    /// async void handler; exceptions from loading the extent are swallowed so they do not reach
    /// the event's raiser.
    /// </summary>
    private async void OnDataSourceSelectorPropertyChanged(object sender,
        PropertyChangedEventArgs e)
    {
        try
        {
            if (!DataSourceSelectorPropertiesToTrack.Contains(
                    e.PropertyName))
                return;

            await UpdateExtent();
        }
        catch { }
    }

    /// <summary>
    /// Only an Error notification from the spatial-reference selector is taken as its "something
    /// changed" signal; it copies the selector's spatial reference, republishes the extent, saves a
    /// custom extent if in Custom mode and revalidates the bounds.
    /// </summary>
    private void OnSpatialReferenceControlPropertyChanged(object sender,
        PropertyChangedEventArgs e)
    {
        try
        {
            if (e.PropertyName != nameof(Error))
                return;

            if (sender is SpatialReferenceSelectorViewModel
                spatialReferenceControlViewModel)
                _spatialReference = spatialReferenceControlViewModel.SpatialReference;

            OnExtentChanged();

            if (_sourceType == ExtentSourceType.Custom)
                SaveCustomExtent();

            ValidateBounds();
        }
        catch { }
    }

    /// <summary>
    /// Does nothing for a disabled parameter; otherwise refreshes _extent from the bounds when
    /// complete, validates them and notifies the bound properties.
    /// </summary>
    public void UpdateBounds()
    {
        if (!_parameter.Enabled)
            return;

        TryUpdateBounds();

        ValidateBounds();

        OnPropertyChanged(BoundsPropertiesNames);
    }

    /// <summary>
    /// Keeps the previous _extent when the bounds are incomplete and returns false in that case.
    /// </summary>
    private bool TryUpdateBounds()
    {
        var extent = ObtainExtent();

        var result = extent is not null;

        if (extent is not null)
            _extent = extent;

        return result;
    }

    /// <summary>
    /// Sets the field rather than SourceType, because the setter would call UpdateExtent, which
    /// clears the bounds and reloads them, erasing the value just typed.
    /// </summary>
    private void SwitchToCustom()
    {
        OnPropertyChanging(nameof(SourceType));

        _sourceType = ExtentSourceType.Custom;

        // Puts the current spatial reference into the selector so a typed extent keeps the
        // reference of the extent it came from.
        SpatialReferenceControlViewModel.SpatialReference = _spatialReference;

        OnPropertyChanged(new[]
        {
            nameof(SourceType),
            nameof(IsDataSourceSelectorVisible),
            nameof(IsSpatialReferenceControlVisible)
        });

        UpdateChangedBy(_sourceType);
    }

    /// <summary>
    /// Saves only when the parameter is enabled and the bounds form a complete envelope.
    /// </summary>
    private void SaveCustomExtent()
    {
        if (!_parameter.Enabled)
            return;

        if (TryUpdateBounds())
            _customExtent = _extent;
    }

    /// <summary>
    /// ExtentChanged is raised even when the parameter then receives null because UseExtent is off.
    /// </summary>
    private void OnExtentChanged()
    {
        ExtentChanged?.Invoke(this, EventArgs.Empty);

        if (_parameter is null)
            return;

        // The flag must be restored before Validate so later outside changes to the parameter
        // reach this page again.
        _canUpdateExtentFromParameter = false;

        _parameter.Extent = UseExtent ? ObtainExtent() : null;

        _canUpdateExtentFromParameter = true;

        _parameter.Validate();
    }

    /// <summary>
    /// Without a spatial reference the tolerance falls back to 1e-10.
    /// </summary>
    private void UpdateTolerance()
    {
        _tolerance = _spatialReference is null
            ? DefaultTolerance
            : _spatialReference.XYTolerance;
    }

    /// <summary>
    /// Clears the bounds first, so a source with no extent (for example MapCurrent without a map
    /// view) leaves them empty, and still notifies and pushes the result to the parameter.
    /// </summary>
    private async Task UpdateExtent()
    {
        ResetBounds();

        var extent = await GetExtentBySource(SourceType);

        if (extent is not null && !extent.IsEmpty)
        {
            _extent = extent;

            _top = extent.YMax;
            _bottom = extent.YMin;
            _left = extent.XMin;
            _right = extent.XMax;
            _spatialReference = extent.SpatialRef;

            // Follows the new spatial reference so later bound edits compare against its XY
            // tolerance.
            UpdateTolerance();
        }

        OnPropertyChanged(BoundsPropertiesNames);

        OnExtentChanged();
    }

    /// <summary>
    /// Two nulls are equal, a null and a value are not, and two values are equal when they differ
    /// by at most _tolerance.
    /// </summary>
    private bool AreBoundsEqual(double? oldValue, double? newValue)
    {
        if (!oldValue.HasValue && !newValue.HasValue)
            return true;

        if (!oldValue.HasValue ||
            !newValue.HasValue)
            return false;

        var difference = Math.Abs(oldValue.Value - newValue.Value);

        return difference <= _tolerance;
    }

    private void ResetBounds()
    {
        _left
            = _bottom
                = _right
                    = _top
                        = default(double?);
        _spatialReference = default;
    }

    /// <summary>
    /// Errors appear only when all four bounds are set. Example: Left=10, Right=5 puts an
    /// invalid-value error on Right and a "left must not exceed right" error on Left; Top=3,
    /// Bottom=8 does the same for Top and Bottom.
    /// </summary>
    private bool ValidateBounds()
    {
        foreach (var name in BoundsPropertiesNames)
            Messages.ClearErrors(name);

        if (_right.HasValue && _left.HasValue && _top.HasValue &&
            _bottom.HasValue)
        {
            if (_right < _left)
            {
                Messages.SetErrors(nameof(Right),
                    new[] { Resources.ErrorInvalidValue });
                Messages.SetErrors(nameof(Left),
                    new[] { Resources.ErrorLeftMustBeLessThanOrEqualToTheRightValue });
            }

            if (_top < _bottom)
            {
                Messages.SetErrors(nameof(Top),
                    new[] { Resources.ErrorInvalidValue });
                Messages.SetErrors(nameof(Bottom),
                    new[] { Resources.ErrorTopMustBeGreaterThanOrEqualToTheBottomValue });
            }
        }

        OnErrorsChanged(BoundsPropertiesNames);

        OnPropertyChanged(() => Error);

        // True when none of the four bound properties ends up with an error.
        return !BoundsPropertiesNames.Any(name => Messages.HasErrors(name));
    }

    /// <summary>
    /// Decides whether this page reports statistics before reporting the current source.
    /// </summary>
    public override void InitializeStatistics()
    {
        InitializeChangedByStatisticsProperty();

        UpdateChangedBy(_sourceType);
    }

    #endregion

    #region IDisposable

    protected override void Dispose(bool disposing)
    {
        // Unsubscribes only on the first explicit dispose, so a second call does not detach
        // handlers again.
        if (!IsDisposed && disposing)
        {
            _parameter.PropertyChanged -= _parameter_PropertyChanged;

            InputDataSourceParameter.ValueChanged -= InputDataSourceParameter_ValueChanged;

            SpatialReferenceControlViewModel.PropertyChanged -= OnSpatialReferenceControlPropertyChanged;

            DataSourceSelectorViewModel.PropertyChanged -= OnDataSourceSelectorPropertyChanged;

            _parameter.Validated -= _parameter_Validated;
        }

        base.Dispose(disposing);
    }

    #endregion

    public override string? Error
    {
        get
        {
            // While the extent is off, no error is reported for this page or its sub-pages.
            if (!UseExtent)
                return string.Empty;

            // Duplicate messages, such as the same text on two bounds, appear once.
            var errors = string.Join(Environment.NewLine,
                Messages.GetMessages().Select(m => m.Message).Distinct());

            string? dataSourceErrorMessage = string.Empty;

            // Only the sub-page visible for the current source adds its error; map-based sources
            // add none.
            switch (_sourceType)
            {
                case ExtentSourceType.Custom:
                    dataSourceErrorMessage =
                        SpatialReferenceControlViewModel.Error;
                    break;

                case ExtentSourceType.LayerOrDataset:
                    dataSourceErrorMessage =
                        DataSourceSelectorViewModel.Error;
                    break;
            }

            var delimiter = Environment.NewLine;

            errors ??= string.Empty;

            dataSourceErrorMessage ??= string.Empty;

            // Trim removes the delimiter when either side is empty, so one message alone has no
            // stray newline.
            return string.Concat(errors, delimiter, dataSourceErrorMessage).Trim();
        }
    }

    /// <summary>
    /// Graphics, SelectedGraphics and any other source fall through to null, as does MapCurrent
    /// without a map view and MapFull without a map.
    /// </summary>
    private async Task<IEnvelope?> GetExtentBySource(
        ExtentSourceType sourceType)
    {
        switch (sourceType)
        {
            case ExtentSourceType.MapCurrent:
            {
                return _mapView?.ViewExtent;
            }

            case ExtentSourceType.LayerOrDataset:
            {
                return await InputDataSourceParameter.GetExtentAsync();
            }

            case ExtentSourceType.Custom:
                return _customExtent;

            case ExtentSourceType.MapFull:
            {
                return _map is null ? null : await _map.FullExtent.GetValueAsync();
            }

            default:
                return null;
        }
    }

    /// <summary>
    /// Only parameters in the "ExtentGroup" category set the property here; otherwise any value
    /// already assigned stays.
    /// </summary>
    private void InitializeChangedByStatisticsProperty()
    {
        if (_parameter is null)
            return;

        if (_parameter.Category == "ExtentGroup")
            ChangedByStatisticsProperty = StatisticsPropertyType.ExtentChangedBy;
    }

    /// <summary>
    /// Nothing is reported when no statistics property is set or when UseExtent is off, because the
    /// mapped value then stays null.
    /// </summary>
    private void UpdateChangedBy(ExtentSourceType sourceType)
    {
        var changedBy = ChangedByStatisticsProperty;

        if (!changedBy.HasValue)
            return;

        ExtentChangedByType? extentChangedBy = default;

        if (UseExtent)
        {
            switch (sourceType)
            {
                case ExtentSourceType.MapFull:
                    extentChangedBy = ExtentChangedByType.MapFull;
                    break;

                case ExtentSourceType.MapCurrent:
                    extentChangedBy = ExtentChangedByType.MapCurrent;
                    break;

                case ExtentSourceType.LayerOrDataset:
                    extentChangedBy = ExtentChangedByType.LayerOrDataset;
                    break;

                case ExtentSourceType.Graphics:
                    extentChangedBy = ExtentChangedByType.Graphics;
                    break;

                case ExtentSourceType.SelectedGraphics:
                    extentChangedBy = ExtentChangedByType.SelectedGraphics;
                    break;

                // Custom and any source not listed are reported as Custom.
                case ExtentSourceType.Custom:
                default:
                    extentChangedBy = ExtentChangedByType.Custom;
                    break;
            }
        }

        if (extentChangedBy.HasValue)
        {
            changedBy = ChangedByStatisticsProperty;

            InvokeStatisticsPropertyChanged(changedBy.Value, extentChangedBy);
        }
    }
}
