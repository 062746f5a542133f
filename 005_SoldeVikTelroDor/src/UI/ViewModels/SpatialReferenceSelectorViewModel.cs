/*
 * Wraps one SpatialReferenceParameter as a view model for a spatial reference picker control. The
 * value, display name and completeness are read from the parameter, while label, tooltip,
 * watermark and quick-links text prefer local overrides and fall back to the parameter or
 * resources. When a map source is given, the spatial references of its feature layers are gathered
 * lazily, with duplicates removed, as quick links. The value can be set from a quick-link tuple
 * command or from a host resolver command, and both first record how the change was made.
 * Parameter change events are forwarded until Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.Common;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class SpatialReferenceSelectorViewModel : ParameterPageViewModel
{
    /// <summary>
    /// Backing store for the value; SpatialReference, Enabled and Complete all read or write
    /// through it.
    /// </summary>
    private readonly SpatialReferenceParameter _spatialReferenceParam;
    /// <summary>
    /// May be null, in which case both map-related Has properties report false.
    /// </summary>
    private readonly IMapHolder _mapSource;

    /// <summary>
    /// Created on first access of SetSpatialReferenceCommand and reused after that.
    /// </summary>
    private ICommand _setSpatialReferenceCmd;

    private IAsyncCommand _selectSpatialReferenceByUserCommand;

    private bool _isMapSpatialReferencesPopupOpen;

    private string _tooltip;
    private string _watermark;
    private string _quickLinksLabel;
    private string _label;
    private bool _showLabel = true;

    /// <summary>
    /// Plain auto-property with no change notification; it only feeds IsClearButtonVisible.
    /// </summary>
    public bool ShowClearButton { get; set; } = true;

    /// <summary>
    /// Read by ValidateSpatialReference after each value change made through the SpatialReference
    /// setter.
    /// </summary>
    public bool ValidateOnChange { get; set; } = true;

    public SpatialReferenceSelectorViewModel(
        SpatialReferenceParameter spatialReferenceParam,
        IMapHolder mapSource)
        : base(new IParameter[] { spatialReferenceParam })
    {
        // The base constructor has already received the parameter array by the time this check
        // runs.
        ArgumentNullException.ThrowIfNull(spatialReferenceParam);

        _spatialReferenceParam = spatialReferenceParam;

        _mapSource = mapSource;
        // Read once here, so later changes to the map's spatial reference are not reflected.
        MapSpatialReference = _mapSource?.Map?.SpatialReference;

        // ObtainMapSpatialReferences returns null when there is no map; the result is passed to
        // the wrapper as is.
        MapSpatialReferences = WrapperFactory.Wrap(ObtainMapSpatialReferences());
        // Unsubscribed in Dispose; without that the parameter would keep this view model alive.
        spatialReferenceParam.PropertyChanged += ParameterPropertyChanged;

        InitializeToolTipWatermarkLabel(
            _spatialReferenceParam,
            "Base.Label.SpatialReference");
    }

    private void ParameterPropertyChanged(
        object sender,
        PropertyChangedEventArgs e)
    {
        // A Name change is forwarded alone and does not refresh the value-dependent properties.
        if (string.Equals(e.PropertyName, nameof(SpatialReferenceParameter.Name), StringComparison.OrdinalIgnoreCase))
        {
            OnPropertyChanged(nameof(SpatialReferenceParameter.Name));
            return;
        }

        // Changes to any property other than Name, Kind or SpatialReference are ignored.
        if (!string.Equals(e.PropertyName, nameof(SpatialReferenceParameter.Kind), StringComparison.OrdinalIgnoreCase) &&
            !string.Equals(e.PropertyName, nameof(SpatialReferenceParameter.SpatialReference), StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        OnPropertyChanged(nameof(SpatialReferenceParameter.Kind));

        OnPropertyChanged(
            nameof(SpatialReference),
            nameof(SpatialReferenceName),
            nameof(HasMapSpatialReference),
            nameof(HasMapSpatialReferences));
    }

    public override bool Complete
    {
        get
        {
            // A missing name or a null spatial reference makes the page incomplete whatever the
            // kind is.
            if (!base.Complete ||
                _spatialReferenceParam.Name.IsNullOrEmpty() ||
                _spatialReferenceParam.SpatialReference is null)
            {
                return false;
            }

            // For example, an Optional parameter with a name and a value is complete even when
            // HasError is true, while any other kind with an error is not.
            return _spatialReferenceParam.Kind switch
            {
                ParameterType.Optional => true,
                _ => !_spatialReferenceParam.HasError,
            };
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Guards against a second Dispose detaching the handler or disposing the base twice.
        if (IsDisposed) return;
        if (disposing)
        {
            _spatialReferenceParam.PropertyChanged -= ParameterPropertyChanged;
        }
        base.Dispose(disposing);
    }

    public bool HasMapSpatialReference
    {
        get
        {
            if (_mapSource is null) return false;

            return MapSpatialReference is not null;
        }
    }

    public ISpatialReference MapSpatialReference { get; }

    public bool HasMapSpatialReferences
    {
        get
        {
            if (_mapSource is null) return false;

            return MapSpatialReferences is not null;
        }
    }

    public AsyncLoadedCollection<ISpatialReference> MapSpatialReferences { get; }

    public StatisticsPropertyType? ChangedByStatisticsProperty { get; set; }

    public bool ShowLabel
    {
        get => _showLabel;
        set => SetProperty(ref _showLabel, value);
    }

    public string Label
    {
        get
        {
            // A non-empty local value always takes precedence over the parameter's own text.
            if (!_label.IsNullOrEmpty()) return _label;
            return _spatialReferenceParam.Label;
        }
        set => SetProperty(ref _label, value);
    }

    public string Tooltip
    {
        get
        {
            if (!_tooltip.IsNullOrEmpty()) return _tooltip;
            return _spatialReferenceParam.Tooltip;
        }
        set => SetProperty(ref _tooltip, value);
    }

    public string Watermark
    {
        get
        {
            if (!_watermark.IsNullOrEmpty()) return _watermark;
            return _spatialReferenceParam.Hint;
        }
        set => SetProperty(ref _watermark, value);
    }

    public bool Enabled
    {
        get => _spatialReferenceParam.Enabled;
        set => _spatialReferenceParam.Enabled = value;
    }

    public string QuickLinksLabel
    {
        get
        {
            if (!_quickLinksLabel.IsNullOrEmpty()) return _quickLinksLabel;
            return UI.Properties.Resources.XtSpatialReferenceControl_QuickLinks_Label;
        }
        set => SetProperty(ref _quickLinksLabel, value);
    }

    public bool IsMapSpatialReferencesPopupOpen
    {
        get => _isMapSpatialReferencesPopupOpen;
        set => SetProperty(ref _isMapSpatialReferencesPopupOpen, value);
    }

    public string SpatialReferenceName
    {
        get
        {
            var sr = _spatialReferenceParam.SpatialReference;
            var srName = sr?.Name;
            // A null spatial reference or a null name both display as Strings.Undefined.
            srName ??= Strings.Undefined;
            return srName;
        }
    }

    public ISpatialReference SpatialReference
    {
        get => _spatialReferenceParam.SpatialReference;
        set
        {
            // Setting the current value again raises no notifications and runs no validation.
            if (SpatialReference == value) return;

            // Steps run in order: changing, assign to the parameter, changed, validate, then
            // refresh the dependent properties.
            OnPropertyChanging(nameof(SpatialReference));
            _spatialReferenceParam.SpatialReference = value;
            OnPropertyChanged(nameof(SpatialReference));
            ValidateSpatialReference();
            OnPropertyChanged(
                nameof(SpatialReferenceName),
                nameof(SpatialReferenceName),
                nameof(SpatialReference),
                nameof(IsClearButtonVisible));
        }
    }

    public IDictionary<string, string> SpatialReferenceInfo =>
        _spatialReferenceParam.Choices;

    /// <summary>
    /// For example, a required parameter never shows the clear button, and neither does an empty
    /// value.
    /// </summary>
    public bool IsClearButtonVisible =>
        ShowClearButton &&
        !_spatialReferenceParam.IsRequired &&
        SpatialReference is not null;

    public ICommand SetSpatialReferenceCommand =>
        _setSpatialReferenceCmd ?? (_setSpatialReferenceCmd = new RelayCommand(p =>
        {
            // The command parameter must be a Tuple<object, object>; anything else is ignored. An
            // Item1 that is not an ISpatialReference becomes null, which clears the value.
            if (p is not Tuple<Object, Object> tuple) return;
            var sr = tuple.Item1 as ISpatialReference;

            // Item2 is unboxed with a direct cast, so it must hold a
            // SpatialReferenceChangedByType.
            var changedBy = (SpatialReferenceChangedByType)tuple.Item2;
            // The change source is reported before the value is assigned.
            UpdateChangedBy(changedBy);

            SpatialReference = sr;
            // Closes the quick-links popup after a pick.
            IsMapSpatialReferencesPopupOpen = false;
        }));

    public IAsyncCommand SelectSpatialReferenceByUserCommand =>
        _selectSpatialReferenceByUserCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
        {
            try
            {
                // Catalog is reported before the resolver runs, whether or not the user ends up
                // choosing anything.
                UpdateChangedBy(SpatialReferenceChangedByType.Catalog);

                var spatRef = await new HostSpatialReferenceResolver().ResolveAsync(
                    SpatialReference, true);

                // A null result leaves the current value unchanged.
                if (spatRef != null) SpatialReference = spatRef;
            }
            catch (Exception ex)
            {
                // The exception is reported and swallowed, so the command itself does not fault.
                ex.Report("Failed to select a spatial reference.");
            }
        }, null, false);

    private void UpdateChangedBy(SpatialReferenceChangedByType changedBy)
    {
        // Without a configured statistics property, nothing is reported.
        var propType = ChangedByStatisticsProperty;
        if (propType.HasValue)
            InvokeStatisticsPropertyChanged(
                propType.Value,
                changedBy);
    }

    private IAwaitableQuery<ISpatialReference> ObtainMapSpatialReferences()
    {
        // Shared by all the per-layer selectors, so access to it is locked.
        var cache = new List<ISpatialReference>();
        IMap xMap = _mapSource?.Map;
        if (xMap is null) return null;

        // Only IFeatureDataLayer layers contribute, and each one is awaited for its spatial
        // reference.
        return xMap.Layers
                   .Where(x => x is IFeatureDataLayer)
                   .SelectAwaited(async x =>
                   {
                       var spatialReference = await x.SpatialReferenceSource.GetValueAsync();
                       if (spatialReference is null) return null;

                       lock (cache)
                       {
                           // A match on either WkId or Wkt counts as a duplicate. For example, two
                           // layers with the same WkId but different Wkt text give a single entry,
                           // whichever finishes first.
                           if (cache.Any(cachedSr =>
                               cachedSr.WkId == spatialReference.WkId ||
                               cachedSr.Wkt == spatialReference.Wkt))
                           {
                               // Duplicates and null references become null here and are dropped
                               // by the final Where.
                               return null;
                           }
                           cache.Add(spatialReference);
                       }
                       return spatialReference;
                   })
                   .Where(sr => sr != null);
    }


    private void InitializeToolTipWatermarkLabel(IParameter parameter, string labelResourceName)
    {
        // Sets the local label override only when the parameter has no label of its own.
        if (parameter.Label.IsNullOrEmpty())
            _label = UI.Properties.Resources.ResourceManager.GetString(labelResourceName, UI.Properties.Resources.Culture);
    }

    private async Task ValidateSpatialReference()
    {
        // When off, no validation runs here and earlier messages stay as they were.
        if (ValidateOnChange)
        {
            await _spatialReferenceParam.Validate();
        }
    }

    internal void SetMessagesSpatialReference(
        IMessageLog validationResult)
    {
        // Messages are keyed by the SpatialReference property name so the control can show them
        // next to the value.
        SetMessages(
            $"{nameof(SpatialReference)}",
            validationResult,
            true);
    }
}
