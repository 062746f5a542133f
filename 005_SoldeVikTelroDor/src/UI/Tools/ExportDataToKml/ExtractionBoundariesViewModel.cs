/*
 * Presents the page of KML export settings that chooses how the extraction is bounded: no
 * boundaries, an extent, or selected features of a mask layer. The constructor wraps the extent
 * parameter in an extent selector and the mask layer list in a data source selector, and passes
 * both to AddSubPage. Error and Complete read the current boundaries type and defer only to the
 * child that matches it. Statistics subscriptions, statistics initialization and disposal are
 * forwarded to both children.
 */
using System;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.ExportDataToKml;

public sealed class ExtractionBoundariesViewModel : ParameterPageViewModel
{
    /// <summary>
    /// Nothing is stored here. Each handler is attached to both children, so one subscriber hears
    /// events from either child, and removal must pass the same delegate to detach it from both.
    /// </summary>
    public override event EventHandler<StatEventArgs>? StatisticsPropertyChanged
    {
        add
        {
            ExtentControlVM.StatisticsPropertyChanged += value;
            DataSourceSelectorVM.StatisticsPropertyChanged += value;
        }
        remove
        {
            ExtentControlVM.StatisticsPropertyChanged -= value;
            DataSourceSelectorVM.StatisticsPropertyChanged -= value;
        }
    }

    public override void InitializeStatistics()
    {
        ExtentControlVM.InitializeStatistics();
        DataSourceSelectorVM.InitializeStatistics();
    }

    public ExtractionBoundariesViewModel(IMapHolder mapSource,
        EnumValueParameter<KmlExtractionBoundariesType> boundariesTypeParameter, EnvelopeParameter extentParameter,
        SourceItemList maskLayerParameter)
        : base(boundariesTypeParameter, extentParameter, maskLayerParameter)
    {
        // These assignments must come before the children are built, because the children are
        // constructed from these properties.
        ExtentParameter = extentParameter;
        BoundariesTypeParameter = boundariesTypeParameter;
        MaskLayerParameter = maskLayerParameter;

        ExtentControlVM = new ExtentSelectorViewModel(ExtentParameter, mapSource);
        ExtentControlVM.ShowLayerOrDatasetOption = true;
        ExtentControlVM.ShowCurrentOption = false;
        AddSubPage(ExtentControlVM);

        // The selector's ChangedByStatisticsProperty is set to MaskDataPathChangedBy, so its
        // changes are reported under that statistics property.
        DataSourceSelectorVM = new DataSourceSelectorViewModelEx(MaskLayerParameter, mapSource, null);
        DataSourceSelectorVM.ChangedByStatisticsProperty = StatisticsPropertyType.MaskDataPathChangedBy;
        AddSubPage(DataSourceSelectorVM);
    }

    public ExtentSelectorViewModel ExtentControlVM { get; }
    public DataSourceSelectorViewModelEx DataSourceSelectorVM { get; }

    protected override void Dispose(bool disposing)
    {
        // The IsDisposed check keeps the children from being disposed twice, and base.Dispose
        // still runs on every call.
        if (!IsDisposed && disposing)
        {
            ExtentControlVM?.Dispose();
            DataSourceSelectorVM?.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Only the child for the chosen type is asked for its error. For example, with EXTENT
    /// selected, an error in the mask selector shows nothing here, and NO_BOUNDARIES or an unknown
    /// type yields an empty string.
    /// </summary>
    public override string? Error
    {
        get
        {
            return BoundariesType switch
            {
                KmlExtractionBoundariesType.NO_BOUNDARIES => string.Empty,
                KmlExtractionBoundariesType.EXTENT => ExtentControlVM.Error,
                KmlExtractionBoundariesType.SELECTED_FEATURES => DataSourceSelectorVM.Error,
                _ => string.Empty
            };
        }
    }

    /// <summary>
    /// SELECTED_FEATURES counts as complete when the mask selector's Error is null or whitespace.
    /// Unknown types fall back to base.Complete, whereas Error returns an empty string for them.
    /// </summary>
    public override bool Complete
    {
        get
        {
            return BoundariesType switch
            {
                KmlExtractionBoundariesType.NO_BOUNDARIES => true,
                KmlExtractionBoundariesType.EXTENT => ExtentControlVM.Complete,
                KmlExtractionBoundariesType.SELECTED_FEATURES => string.IsNullOrWhiteSpace(DataSourceSelectorVM.Error),
                _ => base.Complete
            };
        }
    }

    public EnumValueParameter<KmlExtractionBoundariesType> BoundariesTypeParameter { get; }
    public EnvelopeParameter ExtentParameter { get; }
    public IDataSourceCollection2 MaskLayerParameter { get; }
    public KmlExtractionBoundariesType BoundariesType
    {
        get => BoundariesTypeParameter.Value;
        // Changing is raised before the shared parameter is written and Changed after it, so
        // listeners see the old value and then the new one. Error and Complete read the same
        // parameter, so they follow the change at once.
        set
        {
            OnPropertyChanging(PropertyNames.BoundariesType);
            BoundariesTypeParameter.Value = value;
            OnPropertyChanged(PropertyNames.BoundariesType);
        }
    }

    /// <summary>
    /// Each name is computed once from a lambda over the property, so renaming a property keeps its
    /// notifications in step.
    /// </summary>
    private static class PropertyNames
    {
        public static readonly string BoundariesType =
            ReflectionNameHelper.GetMemberNameWithArg<ExtractionBoundariesViewModel, KmlExtractionBoundariesType>(
                viewModel => viewModel.BoundariesType);
    }
}
