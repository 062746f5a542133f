/*
 * Connects a coordinate-system tool parameter to a spatial reference picker. The SpatialReference
 * property reads and writes the parameter's Value, and the parameter's PropertyChanged and
 * Validated events are passed on as change notifications and validation results. Two commands set
 * the value: one takes a tuple supplied by the view, the other asks a host resolver. When a
 * statistics property is configured, both commands first report where the change came from. The
 * map source supplies the map's own spatial reference and a duplicate-free list of spatial
 * references taken from its feature layers, both exposed as async properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.Mvvm.ViewModels;
using SoldeVik.Mvvm.Commands;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Validation;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI;
using SoldeVik.TelroDor.Tools.CalculateGeometry;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class SpatialReferenceControlViewModel : ControlViewModelBase
    {
        /// <summary>
        /// Holds all value, label, enabled and validation state; the view model keeps only text
        /// overrides and UI flags of its own.
        /// </summary>
        private readonly CoordinateSystemParameter _spatialReferenceParam;
        private ICommand _setSpatialReferenceCmd;
        private IAsyncCommand _selectSpatialReferenceByUserCommand;
        private bool _isMapSpatialReferencesPopupOpen;
        private IDictionary<string, string> _spatialRefInfo;
        private string _label;
        private string _tooltip;
        private string _watermark;
        private string _quickLinksLabel;
        private readonly IMapSource _mapSource;
        /// <summary>
        /// Defaults to true, so the clear button depends only on the value and read-only state
        /// until a caller turns it off.
        /// </summary>
        private bool _showClearButton = true;

        /// <summary>
        /// Only the parameter is null-checked; mapSource is stored as given and is dereferenced
        /// later by Map and by both map-derived properties.
        /// </summary>
        public SpatialReferenceControlViewModel(IMapSource mapSource, CoordinateSystemParameter spatialReferenceParam)
        {
            if (spatialReferenceParam is null)
            {
                throw new ArgumentNullException(nameof(spatialReferenceParam));
            }

            _spatialReferenceParam = spatialReferenceParam;
            _mapSource = mapSource;
            // The map's spatial reference is produced by ObtainMapSpatialReference through an
            // async property rather than read here.
            MapSpatialReference = AsyncProperty.Create(ObtainMapSpatialReference);
            // Builds the async query over the map's feature layers; its items come from
            // ObtainMapSpatialReferences.
            MapSpatialReferences = new(ObtainMapSpatialReferences());
            _spatialReferenceParam.PropertyChanged += ParameterPropertyChanged;
            _spatialReferenceParam.Validated += SpatialReferenceParam_Validated;
        }

        private void SpatialReferenceParam_Validated(IToolParameter parameter, IValidationResult validationResult)
        {
            // Validation results are recorded under the SpatialReference name so that errors
            // attach to the bound picker field.
            SetValidationResult(nameof(SpatialReference), validationResult, true);
        }

        private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nameof(_mapSource.Map) is just the string "Map", so any parameter property named Map
            // triggers the Map notification.
            if (e.PropertyName == nameof(_mapSource.Map))
            {
                OnPropertyChanged(nameof(Map));
                return;
            }
            // A change to Value or to Category refreshes the value and the three properties
            // derived from it; Complete is not raised on this path.
            if (e.PropertyName == nameof(CoordinateSystemParameter.Value) ||
                e.PropertyName == nameof(CoordinateSystemParameter.Category))
            {
                OnPropertyChanged(nameof(CoordinateSystemParameter.Value));
                RaisePropertiesChanged(nameof(SpatialReference), nameof(SpatialReferenceInfo), nameof(SpatialReferenceName));
            }
        }

        public StatisticsPropertyType? ChangedByStatisticsProperty { get; set; }

        public bool Complete
        {
            get
            {
                // An optional parameter counts as complete even when empty; a required one needs a
                // value.
                if (_spatialReferenceParam.ParameterType == ParameterType.Optional)
                {
                    return true;
                }

                return !_spatialReferenceParam.IsEmpty;
            }
        }

        public IMap Map => _mapSource.Map.GetResult();

        public AsyncProperty<ISpatialReference> MapSpatialReference { get; }

        public AsyncEnumerableProperty<ISpatialReference> MapSpatialReferences { get; }


        public string Label
        {
            // A null, empty or whitespace override counts as unset; for example, Label = "  "
            // makes the getter return the parameter's label.
            get => !string.IsNullOrWhiteSpace(_label) ? _label : _spatialReferenceParam.Label;
            set => SetProperty(ref _label, value);
        }

        public string Tooltip
        {
            get => !string.IsNullOrWhiteSpace(_tooltip) ? _tooltip : _spatialReferenceParam.Tooltip;
            set => SetProperty(ref _tooltip, value);
        }

        public string Watermark
        {
            get => !string.IsNullOrWhiteSpace(_watermark) ? _watermark : _spatialReferenceParam.Watermark;
            set => SetProperty(ref _watermark, value);
        }

        public bool Enabled
        {
            get => _spatialReferenceParam.Enabled;
            // Writes straight to the parameter; this view model raises no notification for Enabled
            // itself.
            set => _spatialReferenceParam.Enabled = value;
        }

        public string QuickLinksLabel
        {
            get => !string.IsNullOrWhiteSpace(_quickLinksLabel) ? _quickLinksLabel : _("Map spatial references");
            set => SetProperty(ref _quickLinksLabel, value);
        }

        public bool IsMapSpatialReferencesPopupOpen
        {
            get => _isMapSpatialReferencesPopupOpen;
            set
            {
                // Changing and changed events fire only when the value actually differs.
                if (_isMapSpatialReferencesPopupOpen != value)
                {
                    OnPropertyChanging(nameof(IsMapSpatialReferencesPopupOpen));
                    _isMapSpatialReferencesPopupOpen = value;
                    OnPropertyChanged(nameof(IsMapSpatialReferencesPopupOpen));
                }
            }
        }

        public string SpatialReferenceName
        {

            get
            {
                var sr = _spatialReferenceParam.Value;
                // A null value and a value with a null Name both fall through to the placeholder
                // text.
                return (sr != null
                ? sr.Name
                : null) ?? _("(Not selected)");
            }
        }

        public ISpatialReference SpatialReference
        {
            get => _spatialReferenceParam.Value;
            set
            {
                // Assigning the current value does nothing. Otherwise Complete's changing event
                // fires before the write and its changed event fires after validation starts.
                if (this.SpatialReference != value)
                {
                    OnPropertyChanging(nameof(Complete));
                    _spatialReferenceParam.Value = value;
                    // The returned task is not awaited; validation results come back through the
                    // Validated handler.
                    ValidateSpatialReference();
                    OnPropertyChanged(nameof(Complete));
                    RaisePropertiesChanged(nameof(SpatialReference), nameof(SpatialReferenceInfo), nameof(SpatialReferenceName));
                    // Runs after the notifications, so SpatialReferenceInfo is raised once above
                    // and again by its setter if the dictionary is replaced.
                    UpdateSpatialRefInfo();
                }
            }
        }

        private void UpdateSpatialRefInfo()
        {
            // Clearing the value to null leaves the previous info dictionary in place.
            if (_spatialReferenceParam.Value is null)
            {
                return;
            }
            SpatialReferenceInfo = _spatialReferenceParam.GetSpatialReferenceInfo();
        }

        public IDictionary<string, string> SpatialReferenceInfo
        {
            get => _spatialRefInfo;
            private set
            {
                // Compares references, so a new dictionary with the same contents still raises a
                // change.
                if (_spatialRefInfo != value)
                {
                    _spatialRefInfo = value;
                    OnPropertyChanged(nameof(SpatialReferenceInfo));
                }
            }
        }

        public bool HasMapSpatialReferences => MapSpatialReferences?.All(x => x is null) is true;

        public bool ShowClearButton
        {
            get => _showClearButton;
            set
            {
                _showClearButton = value;
            }
        }

        public bool IsClearButtonVisible
        {
            get
            {
                // Visible only when the caller allows the button, a value is set and the parameter
                // is not read-only.
                if (ShowClearButton && SpatialReference is not null && !_spatialReferenceParam.IsReadOnly)
                {
                    return true;
                }
                return false;
            }
        }

        public ICommand SetSpatialReferenceCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                if (_setSpatialReferenceCmd is null)
                {
                    _setSpatialReferenceCmd = new RelayCommand(p =>
                    {
                        // The view must pass a Tuple<object, object> of (spatial reference, change
                        // source); any other parameter is ignored.
                        var p2 = p as Tuple<object, object>;
                        if (p2 == null)
                        {
                            return;
                        }
                        // If Item1 is not an ISpatialReference, sr becomes null and the value is
                        // cleared.
                        ISpatialReference sr = p2.Item1 as ISpatialReference;
                        // This unboxing cast requires Item2 to be a boxed
                        // SpatialReferenceChangedByType.
                        SpatialReferenceChangedByType changedBy = (SpatialReferenceChangedByType)p2.Item2;
                        // The change source is reported before the value changes, so listeners
                        // learn the origin first.
                        UpdateChangedBy(changedBy);
                        SpatialReference = sr;
                        IsMapSpatialReferencesPopupOpen = false;
                    });
                }
                return _setSpatialReferenceCmd;
            }
        }

        public IAsyncCommand SelectSpatialReferenceByUserCommand
        {
            get
            {
                if (_selectSpatialReferenceByUserCommand is null)
                {
                    _selectSpatialReferenceByUserCommand = AsyncCommand.Create(async () =>
                    {
                        try
                        {
                            // Catalog is reported before resolving, even if the resolver returns
                            // null and the value then stays unchanged.
                            UpdateChangedBy(SpatialReferenceChangedByType.Catalog);
                            var sr = await new HostSpatialReferenceResolver().ResolveAsync(SpatialReference, true);
                            if (sr != null)
                            {
                                SpatialReference = sr;
                            }
                        }
                        catch (Exception exc)
                        {
                            // Exceptions are logged and swallowed, so the command finishes
                            // normally and SpatialReference keeps its old value.
                            Log.Exception(exc);
                        }
                    });
                }
                return _selectSpatialReferenceByUserCommand;
            }
        }

        private void UpdateChangedBy(SpatialReferenceChangedByType changedBy)
        {
            // Runs only when a statistics property is configured; the pattern binds its non-null
            // value.
            if (ChangedByStatisticsProperty is StatisticsPropertyType prop)
            {
                RaisePropertyChanged(prop, changedBy);
            }
        }

        /// <summary>
        /// Obtain the spatial reference of the map.
        /// </summary>
        private async Task<ISpatialReference> ObtainMapSpatialReference()
        {
            // Waits for the map first, then for its spatial reference.
            var map = await _mapSource.Map;
            return await map.SpatialReference;
        }

        private EnumerableAsync<ISpatialReference> ObtainMapSpatialReferences()
        {
            // Shared set of references already seen across all per-layer lambdas; the lock below
            // protects it from layer lookups running at the same time.
            var layerSpatialReferences = new List<ISpatialReference>();
            return EnumerableAsync.Create(async () =>
                {
                    var map = await _mapSource.Map;
                    // Flattens nested layers so that feature layers inside groups are included.
                    return map.Layers.Flatten();
                })
                .Unwrap()
                .OfType<IFeatureLayer>()
                .SelectMany(async layer =>
                {
                    var spatialReference = await layer.SpatialReference;
                    if (spatialReference == null)
                    {
                        // Null results mark layers that have no reference or a duplicate one; the
                        // final Where drops them.
                        return null;
                    }
                    lock (layerSpatialReferences)
                    {
                        // Counts as a duplicate if either Wkid or WkText matches. For example, a
                        // second layer with the same Wkid but different text is dropped.
                        if (layerSpatialReferences.Any(x =>
                            x.Wkid == spatialReference.Wkid
                            || x.WkText == spatialReference.WkText))
                        {
                            return null;
                        }
                        layerSpatialReferences.Add(spatialReference);
                    }
                    return spatialReference;
                })
                .Where(sr => sr != null);
        }

        private async Task ValidateSpatialReference()
        {
            // A disabled control skips validation, so the last recorded result stays in place.
            if (!Enabled) return;

            await _spatialReferenceParam.Validation;
        }
    }
}
