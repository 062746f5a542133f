/*
 * Backs a control for choosing a rectangular extent, either typed as four bounds or taken from the
 * current map view, the full map or a feature layer. Changing SourceType or UseExtent runs
 * UpdateExtent, which fetches an envelope for that source, copies its four bounds and spatial
 * reference into nullable fields, and rebuilds the envelope through UpdateBounds. Typing a bound
 * instead switches the source to Custom without fetching anything, then rebuilds from the typed
 * values. Each successful rebuild ends in OnExtentChanged, which raises ExtentChanged and writes
 * the extent into the ExtentParameter, or null when UseExtent is off. Envelope creation and source
 * lookups are asynchronous runtime calls run through Task.Run and blocked on with Result, so
 * getters such as Complete and Extent wait synchronously.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ExtentControlViewModel : ControlViewModelBase
    {
        /// <summary>
        /// Fallback for _tolerance when there is no spatial reference or it gives no tolerance.
        /// </summary>
        private const double DefaultTolerance = 0.0000000001;
        private const string TemporaryDataSourceParameterName = "tmp_ds";
        private const string TemporaryCoordinateSystemParameterName = "tmp_sr";

        /// <summary>
        /// Used to raise change and error notifications for all four bound properties in one call.
        /// </summary>
        private static readonly string[] BoundsPropertiesNames = new string[] { nameof(Top), nameof(Bottom), nameof(Right), nameof(Left) };

        /// <summary>
        /// The empty name is included because an empty PropertyName means every property changed,
        /// and that must also trigger a refresh of the layer extent.
        /// </summary>
        private static readonly IEnumerable<string> DataSourceSelectorPropertiesToTrack = new string[]
        {
            nameof(UI.ViewModels.DataSourceSelectorViewModel.DataSource),
            nameof(UI.ViewModels.DataSourceSelectorViewModel.UseSelectedFeatures),
            string.Empty
        };

        #region Events

        /// <summary>
        /// Raised from OnExtentChanged before the extent is written into the parameter, so
        /// listeners run while the parameter still holds its previous value.
        /// </summary>
        public event EventHandler ExtentChanged;

        #endregion

        #region Constructors

        #endregion

        #region Fields

        /// <summary>
        /// A null bound means the value is unknown; if any bound or the spatial reference is null,
        /// no envelope is built and Complete is false while UseExtent is on.
        /// </summary>
        private double? _top, _bottom, _left, _right;
        private ISpatialReference _spatialReference;
        private bool _useExtent;
        /// <summary>
        /// Two bounds closer than this are treated as equal by AreBoundsEqual; only UpdateExtent
        /// refreshes it from the spatial reference.
        /// </summary>
        private double _tolerance = DefaultTolerance;
        private bool _showExtent;
        private ExtentSourceType _sourceType;
        private IMap _map;
        /// <summary>
        /// Cached envelope returned by Extent; replaced by SetExtentInternal and
        /// UpdateBounds(IEnvelope).
        /// </summary>
        private IEnvelope _extent;
        /// <summary>
        /// Receives the same envelope as _extent whenever UpdateBounds(IEnvelope) rebuilds it.
        /// </summary>
        private IEnvelope _customExtent;
        private ExtentParameter _parameter;
        private bool _showCustomOption;
        private bool _showFullOption;
        private bool _showCurrentOption;
        private bool _showLayerOrDatasetOption;
        /// <summary>
        /// Null means no explicit choice, so ShowUseExtentOption falls back to whether the
        /// parameter is optional.
        /// </summary>
        private bool? _showUseExtentOption;
        private string _useExtentTooltip;
        /// <summary>
        /// Gate for _parameter_PropertyChanged. It starts false, so parameter changes are ignored
        /// until OnExtentChanged has run once with a parameter set; it is also false while this
        /// class writes the parameter.
        /// </summary>
        private bool _canUpdateExtentFromParameter;

        private IMapView _mapView;
        private IMapSource _mapSource;

        private readonly DataSourceSelectorViewModel _dataSourceSelectorViewModel;
        private readonly SpatialReferenceControlViewModel _spatialReferenceControlViewModel;

        #endregion

        #region Event Handlers

        private async void TmpFeatureLayerParameter_ValueChanged(IToolParameter parameter)
        {
            await ((ToolParameter2)parameter).ValidateAsync();
        }

        /// <summary>
        /// The same validation result is forwarded under each of the four bound names so every
        /// bound input shows it.
        /// </summary>
        private void _parameter_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            OnDetailedValidationChanged(nameof(_parameter.Left), validationResult);
            OnDetailedValidationChanged(nameof(_parameter.Right), validationResult);
            OnDetailedValidationChanged(nameof(_parameter.Top), validationResult);
            OnDetailedValidationChanged(nameof(_parameter.Bottom), validationResult);
        }

        private void _parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to an Extent change or to an empty name, which means all properties
            // changed.
            if (string.IsNullOrEmpty(e.PropertyName) == false && e.PropertyName != nameof(Extent))
            {
                return;
            }

            // Skips updates that come from this class's own write in OnExtentChanged, which would
            // otherwise feed the value straight back through SetExtentInternal.
            if (_canUpdateExtentFromParameter == false)
            {
                return;
            }

            SetExtentInternal(_parameter.Extent);
        }

        #endregion

        #region Properties

        public DataSourceSelectorViewModel DataSourceSelectorViewModel => _dataSourceSelectorViewModel;

        public SpatialReferenceControlViewModel SpatialReferenceControlViewModel => _spatialReferenceControlViewModel;

        public bool ShowCustomOption
        {
            get => _showCustomOption;
            set
            {
                if (value == _showCustomOption)
                {
                    return;
                }

                OnPropertyChanging(nameof(ShowCustomOption));
                _showCustomOption = value;
                OnPropertyChanged(nameof(ShowCustomOption));
            }
        }

        public bool ShowFullOption
        {
            // Hidden while there is no map, whatever value was set.
            get => _showFullOption && _map != null;
            set
            {
                if (value == _showFullOption)
                {
                    return;
                }

                OnPropertyChanging(nameof(ShowFullOption));
                _showFullOption = value;
                OnPropertyChanged(nameof(ShowFullOption));
            }
        }

        public bool ShowCurrentOption
        {
            // Like ShowFullOption, this needs a map before it can be shown.
            get => _showCurrentOption && _map != null;
            set
            {
                if (value == _showCurrentOption)
                {
                    return;
                }

                OnPropertyChanging(nameof(ShowCurrentOption));
                _showCurrentOption = value;
                OnPropertyChanged(nameof(ShowCurrentOption));
            }
        }

        public bool ShowLayerOrDatasetOption
        {
            get => _showLayerOrDatasetOption;
            set
            {
                if (value == _showLayerOrDatasetOption)
                {
                    return;
                }

                OnPropertyChanging(nameof(ShowLayerOrDatasetOption));
                _showLayerOrDatasetOption = value;
                OnPropertyChanged(nameof(ShowLayerOrDatasetOption));
            }
        }

        public string UseExtentTooltip
        {
            get
            {
                // A null or empty tooltip falls back to the default resource text, so setting an
                // empty string restores the default.
                if (string.IsNullOrEmpty(_useExtentTooltip) == false)
                {
                    return _useExtentTooltip;
                }

                return Resources.SR.ExtentControlViewModel_UseExtent_Tooltip_Default;
            }
            set
            {
                if (value == _useExtentTooltip)
                {
                    return;
                }

                OnPropertyChanging(nameof(UseExtentTooltip));
                _useExtentTooltip = value;
                OnPropertyChanged(nameof(UseExtentTooltip));
            }
        }

        public bool Complete
        {
            get
            {
                // With no constraint requested there is nothing to fill in, so the control counts
                // as complete.
                if (UseExtent == false)
                {
                    return true;
                }

                // ObtainExtent returns a null task when any bound or the spatial reference is
                // missing, so the null-conditional gives a null envelope; otherwise this blocks
                // until the runtime has built one.
                IEnvelope envelope = ObtainExtent()?.Result;

                if (envelope == null ||
                    envelope.IsValid == false)
                {
                    return false;
                }

                // Only a custom extent also needs the spatial reference control to be complete;
                // map and layer sources bring their own spatial reference.
                return SourceType != ExtentSourceType.Custom || SpatialReferenceControlViewModel.Complete;
            }
        }

        public double? Top
        {
            get => _top;
            set
            {
                // Changes within _tolerance are ignored, so reformatted input with the same value
                // does not switch the source to Custom.
                if (AreBoundsEqual(_top, value))
                {
                    return;
                }

                OnPropertyChanging(nameof(Top));
                _top = value;
                OnPropertyChanged(nameof(Top));
                // Typing a bound switches the source to Custom, then rebuilds the envelope.
                // SwitchToCustom sets the field directly because the SourceType setter would run
                // UpdateExtent, and UpdateExtent clears the bounds for Custom.
                SwitchToCustom();
                SaveCustomExtent();
                UpdateBounds();
            }
        }

        public double? Bottom
        {
            get => _bottom;
            set
            {
                if (AreBoundsEqual(_bottom, value))
                {
                    return;
                }

                OnPropertyChanging(nameof(Bottom));
                _bottom = value;
                OnPropertyChanged(nameof(Bottom));
                // Same sequence as Top: switch to Custom, then rebuild and notify.
                SwitchToCustom();
                SaveCustomExtent();
                UpdateBounds();
            }
        }

        public double? Left
        {
            get => _left;
            set
            {
                if (AreBoundsEqual(_left, value))
                {
                    return;
                }

                OnPropertyChanging(nameof(Left));
                _left = value;
                OnPropertyChanged(nameof(Left));
                // Same sequence as Top: switch to Custom, then rebuild and notify.
                SwitchToCustom();
                SaveCustomExtent();
                UpdateBounds();
            }
        }

        public double? Right
        {
            get => _right;
            set
            {
                if (AreBoundsEqual(_right, value))
                {
                    return;
                }

                OnPropertyChanging(nameof(Right));
                _right = value;
                OnPropertyChanged(nameof(Right));
                // Same sequence as Top: switch to Custom, then rebuild and notify.
                SwitchToCustom();
                SaveCustomExtent();
                UpdateBounds();
            }
        }

        public ExtentSourceType SourceType
        {
            get => _sourceType;
            set
            {
                if (value == _sourceType)
                {
                    return;
                }

                OnPropertyChanging(nameof(SourceType));
                _sourceType = value;
                // The two visibility properties depend on SourceType and are notified with it.
                OnPropertyChanged(nameof(SourceType), nameof(IsDataSourceSelectorVisible), nameof(IsSpatialReferenceControlVisible));
                // Fetches the envelope of the new source. Choosing Custom here clears the bounds,
                // because UpdateExtent fetches nothing for Custom.
                UpdateExtent();
            }
        }

        /// <summary>
        /// The layer picker is shown only when the extent is used and comes from a layer or
        /// dataset.
        /// </summary>
        public bool IsDataSourceSelectorVisible => SourceType == ExtentSourceType.LayerOrDataset && UseExtent;

        public bool IsSpatialReferenceControlVisible => SourceType == ExtentSourceType.Custom && UseExtent;

        public bool ShowExtent
        {
            get => _showExtent;
            set
            {
                if (value == _showExtent)
                {
                    return;
                }

                _showExtent = value;
                OnPropertyChanged(nameof(ShowExtent));
            }
        }

        public IEnvelope Extent
        {
            get
            {
                // Once built, the envelope is cached and returned without looking at the bound
                // fields again until SetExtentInternal or UpdateBounds replaces it.
                if (_extent != null)
                {
                    return _extent;
                }

                // Done in a task because somehow this happens outside of the main thread (even if the View Model is created in the main thread).
                _extent = Task.Run(async () => await ArcGisProRuntime.Instance.CreateEnvelope(_left.Value, _bottom.Value, _right.Value, _top.Value, _spatialReference))
                              .Result;

                return _extent;
            }
        }

        /// <summary>
        /// Unlike Extent, this builds a fresh envelope on each call and caches nothing, which lets
        /// Complete check the current bounds.
        /// </summary>
        private Task<IEnvelope> ObtainExtent()
        {
            if (_left == null ||
                _right == null ||
                _bottom == null ||
                _top == null ||
                _spatialReference == null)
            {
                return null;
            }

            return Task.Run(async () => await ArcGisProRuntime.Instance.CreateEnvelope(_left.Value, _bottom.Value, _right.Value, _top.Value, _spatialReference));
        }

        /// <summary>
        /// Directly sets the extent/SourceType indicating an the user selected a particular (already existing) IEnvelope. Does not raise events.
        /// </summary>
        internal void SetExtentInternal(IEnvelope extent)
        {
            // The passed envelope is kept even when it is null or invalid, while in that case the
            // bound fields and spatial reference are cleared.
            _extent = extent;

            if (extent == null ||
                extent.IsValid == false)
            {
                ResetBounds();
            }
            else
            {
                // Bounds are copied straight into the fields, bypassing the setters, so the source
                // does not switch to Custom and no rebuild runs. Unlike UpdateExtent, the
                // tolerance is not refreshed here.
                _top = _extent.GetYMax();
                _left = _extent.GetXMin();
                _bottom = _extent.GetYMin();
                _right = _extent.GetXMax();
                _spatialReference = extent.SpatialReference;
            }

            OnPropertyChanged(BoundsPropertiesNames);
            // The units range is notified as well, since it depends on the spatial reference that
            // may have changed.
            OnPropertyChanged(LengthValueParameter.PropertyNames.UnitsRange);
        }

        public IEnumerable<EnumUIItem<ExtentSourceType>> ListOfSourceTypes { get; private set; }

        /// <summary>
        /// Returns if the tool should constrain the input.
        /// </summary>
        public bool UseExtent
        {
            get => _useExtent;
            set
            {
                if (_useExtent == value)
                {
                    return;
                }

                OnPropertyChanging(nameof(UseExtent));
                _useExtent = value;
                OnPropertyChanged(nameof(UseExtent), nameof(IsDataSourceSelectorVisible), nameof(IsSpatialReferenceControlVisible));

                // Turning the constraint on recomputes the extent from the current source. Turning
                // it off raises ExtentChanged so OnExtentChanged writes null into the parameter.
                if (_useExtent)
                {
                    UpdateExtent();
                }
                else
                {
                    OnExtentChanged();
                }

                // Validation failures are only logged at debug level so toggling the option never
                // throws into the UI.
                try
                {
                    ValidateExtent();
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, KnownMessages.RESPONSIVE_FAILED_TOUPDATE);
                }
            }
        }

        public bool ShowUseExtentOption
        {
            get
            {
                // An explicit value wins; otherwise the option is offered only for an optional
                // parameter, and never when there is no parameter.
                if (_showUseExtentOption.HasValue)
                {
                    return _showUseExtentOption.Value;
                }

                if (_parameter == null)
                {
                    return false;
                }

                return _parameter.ParameterType == ParameterType.Optional;
            }
            set
            {
                // The bool is compared with a nullable field, so the first assignment always goes
                // through while the field is still null.
                if (value == _showUseExtentOption)
                {
                    return;
                }

                OnPropertyChanging(nameof(ShowUseExtentOption));
                _showUseExtentOption = value;
                OnPropertyChanged(nameof(ShowUseExtentOption));
            }
        }

        #endregion

        #region Private Methods

        private string GenerateParameterName(string initialName)
        {
            return initialName + "_" + Guid.NewGuid().ToString("N");
        }

        private void OnDataSourceSelectorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the data source, the selected-features flag and an all-properties notification
            // cause the layer extent to be fetched again.
            if (DataSourceSelectorPropertiesToTrack.Contains(e.PropertyName) == false)
            {
                return;
            }

            UpdateExtent();
        }

        private void OnSpatialReferenceControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the chosen spatial reference matters here.
            if (e.PropertyName != nameof(SpatialReferenceControlViewModel.SpatialReference))
            {
                return;
            }

            OnPropertyChanging(nameof(Extent));

            // Only the stored spatial reference is replaced; the bounds keep their values.
            if (sender is SpatialReferenceControlViewModel scvm)
            {
                ISpatialReference scvmSpatialReference = scvm.SpatialReference;

                _spatialReference = scvmSpatialReference;
            }

            OnPropertyChanged(nameof(Extent));
            OnExtentChanged();
        }

        /// <summary>
        /// Rebuilds the envelope from the current bounds, then notifies Extent, raises
        /// ExtentChanged and refreshes the bound inputs. It does nothing while Complete is false,
        /// for example when a bound is still empty with UseExtent on.
        /// </summary>
        public void UpdateBounds()
        {
            if (Complete == false)
            {
                return;
            }

            OnPropertyChanging(nameof(Extent));
            UpdateBounds(Extent);
            OnPropertyChanged(nameof(Extent));
            OnExtentChanged();
            OnPropertyChanged(BoundsPropertiesNames);
        }

        /// <summary>
        /// Builds a new envelope from the bound fields and stores it as both the current and the
        /// custom extent; it returns without change if any bound or the spatial reference is null.
        /// </summary>
        private void UpdateBounds(IEnvelope extent)
        {
            if (_left == null ||
                _right == null ||
                _bottom == null ||
                _top == null ||
                _spatialReference == null)
            {
                return;
            }

            _extent = Task.Run(async () => await ArcGisProRuntime.Instance.CreateEnvelope(_left.Value, _bottom.Value, _right.Value, _top.Value, _spatialReference)).Result;
            _customExtent = _extent;
        }

        /// <summary>
        /// Sets the backing field rather than SourceType so that UpdateExtent does not run and
        /// clear the bounds the user is typing.
        /// </summary>
        private void SwitchToCustom()
        {
            OnPropertyChanging(nameof(SourceType));
            _sourceType = ExtentSourceType.Custom;
            OnPropertyChanged(nameof(SourceType), nameof(IsDataSourceSelectorVisible), nameof(IsSpatialReferenceControlVisible));
        }

        /// <summary>
        /// Stores the typed bounds as the custom extent, but only once they form a complete, valid
        /// envelope.
        /// </summary>
        private void SaveCustomExtent()
        {
            if (Complete == false)
            {
                return;
            }

            UpdateBounds(_customExtent);
        }

        private void OnExtentChanged()
        {
            // The delegate is copied first so the null check and the call use the same invocation
            // list.
            EventHandler extentChanged = ExtentChanged;
            if (extentChanged != null)
            {
                extentChanged(this, EventArgs.Empty);
            }

            if (_parameter == null)
            {
                return;
            }

            // The flag makes _parameter_PropertyChanged ignore the notification this assignment
            // may raise, so the value is not read back through SetExtentInternal.
            _canUpdateExtentFromParameter = false;
            // With the constraint off the parameter is cleared rather than given the last
            // envelope.
            _parameter.Extent = UseExtent ? Extent : null;
            _canUpdateExtentFromParameter = true;

            try
            {
                ValidateExtent();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to validate the extent.");
            }
        }

        private Task ValidateExtent()
        {
            return Task.CompletedTask;
        }

        private void UpdateTolerance()
        {
            // With no spatial reference, or no tolerance from it, the default is used. For
            // example, a tolerance of 0.001 makes 100.0 and 100.0005 compare equal.
            _tolerance = _spatialReference?.Tolerance ?? DefaultTolerance;
        }

        private void UpdateExtent()
        {
            // Custom has no source to fetch from, so a null envelope sends it down the reset
            // branch.
            IEnvelope newExtent = SourceType == ExtentSourceType.Custom ? null : GetExtentBySource(SourceType);

            if (newExtent == null ||
                newExtent.IsValid == false)
            {
                ResetBounds();
            }
            else
            {
                _top = newExtent.GetYMax();
                _left = newExtent.GetXMin();
                _bottom = newExtent.GetYMin();
                _right = newExtent.GetXMax();
                _spatialReference = newExtent.SpatialReference;
                // The tolerance follows the new spatial reference so later bound edits are
                // compared at its precision.
                UpdateTolerance();
            }

            // Bound inputs are refreshed before UpdateBounds, which returns early when the bounds
            // were reset.
            OnPropertyChanged(BoundsPropertiesNames);
            UpdateBounds();
        }

        private bool AreBoundsEqual(double? oldValue, double? newValue)
        {
            // Two empty values are equal and one empty value is a change. Otherwise the difference
            // is checked against _tolerance: with 1e-10, 10.0 against 10.00000000005 is equal,
            // while 10.0 against 10.001 is not.
            if (oldValue == null &&
                newValue == null)
            {
                return true;
            }

            if (oldValue == null ||
                newValue == null)
            {
                return false;
            }

            return Math.Abs(oldValue.Value - newValue.Value) <= _tolerance;
        }

        private void ResetBounds()
        {
            // The spatial reference is cleared as well, so no envelope can be built until a new
            // one is set.
            _top = _right = _bottom = _left = null;
            _spatialReference = null;
        }

        private bool ValidateBounds()
        {
            string[] boundsPropertiesNames = BoundsPropertiesNames;

            for (var i = 0; i < boundsPropertiesNames.Length; i++)
            {
                var name = boundsPropertiesNames[i];
                ClearOtherErrors(name);
            }

            if (_right != null &&
                _left != null &&
                _top != null &&
                _bottom != null)
            {
                if (_right < _left)
                {
                    AddOtherError(nameof(Right), Resources.SR.DrawControlViewModel_InvalidExtent);
                    AddOtherError(nameof(Left), Resources.SR.DrawControlViewModel_InvalidExtent);
                }

                if (_top < _bottom)
                {
                    AddOtherError(nameof(Top), Resources.SR.DrawControlViewModel_InvalidExtent);
                    AddOtherError(nameof(Bottom), Resources.SR.DrawControlViewModel_InvalidExtent);
                }
            }

            OnErrorsChanged(BoundsPropertiesNames);

            var hasErrors = BoundsPropertiesNames.Any(name => HasError(name));

            return !hasErrors;
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before each child view model is disposed so neither can call
            // back into this instance afterwards.
            if (_disposed == false && disposing)
            {
                if (_dataSourceSelectorViewModel != null)
                {
                    _dataSourceSelectorViewModel.PropertyChanged -= OnDataSourceSelectorPropertyChanged;
                    _dataSourceSelectorViewModel.Dispose();
                }

                if (_spatialReferenceControlViewModel != null)
                {
                    _spatialReferenceControlViewModel.PropertyChanged -= OnSpatialReferenceControlPropertyChanged;
                    _spatialReferenceControlViewModel.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Overrides

        public override string Error
        {
            get
            {
                // No errors are reported while the extent is not used.
                if (UseExtent == false)
                {
                    return string.Empty;
                }

                string separator = Environment.NewLine;
                // Duplicate messages are removed, so a message raised for several bounds appears
                // once.
                IEnumerable<string> viewModelMessages = GetViewModelMessages().Select(m => m.Description).Distinct();
                string result = string.Join(separator, viewModelMessages);

                string controlErrors = string.Empty;
                ExtentSourceType sourceType = SourceType;

                // Only the child control visible for the current source adds its errors; the map
                // sources add none.
                if (sourceType == ExtentSourceType.Custom)
                {
                    controlErrors = SpatialReferenceControlViewModel.Error;
                }
                else if (sourceType == ExtentSourceType.LayerOrDataset)
                {
                    controlErrors = DataSourceSelectorViewModel.Error;
                }

                // Trim drops the separating new line when either part is empty, for example a
                // single message with no control errors gives just that message.
                return ((result ?? string.Empty) + Environment.NewLine + (controlErrors ?? string.Empty)).Trim();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns an extent depending on the source type.
        /// </summary>
        private IEnvelope GetExtentBySource(ExtentSourceType sourceType)
        {
            // The lookup runs on a worker task and is blocked on with Result, so the property
            // setters that call it stay synchronous.
            return Task.Run<IEnvelope>(async () =>
            {
                switch (sourceType)
                {
                    case ExtentSourceType.Custom:
                        return null;

                    case ExtentSourceType.MapCurrent:
                        return await _mapView?.ZoomedExtent;

                    case ExtentSourceType.MapFull:
                        return await _map?.FullExtent;

                    case ExtentSourceType.LayerOrDataset:
                        IMapMember dataSource = DataSourceSelectorViewModel.DataSource;

                        if (dataSource == null)
                        {
                            return null;
                        }

                        // Only feature layers give an extent here; any other map member gives
                        // null, and UpdateExtent then clears the bounds.
                        IFeatureLayer featureLayer = dataSource as IFeatureLayer;

                        if (featureLayer == null)
                        {
                            return null;
                        }

                        bool useSelection = DataSourceSelectorViewModel.UseSelectedFeatures;

                        // The selection is used only if it has at least one feature, otherwise the
                        // whole layer extent is taken even when the selected-features option is
                        // on.
                        if (useSelection)
                        {
                            useSelection = await featureLayer.SelectionCount > 0;
                        }

                        IEnvelope layerExtent = await featureLayer.GetExtent(useSelection);

                        // A new envelope is built from the layer extent's four bounds and spatial
                        // reference rather than returning the layer's own envelope.
                        return await ArcGisProRuntime.Instance.CreateEnvelope(layerExtent.GetXMin(), layerExtent.GetYMin(), layerExtent.GetXMax(), layerExtent.GetYMax(), layerExtent.SpatialReference);

                    default:
                        return null;
                }
            })
                           .Result;
        }
        #endregion
    }
}
