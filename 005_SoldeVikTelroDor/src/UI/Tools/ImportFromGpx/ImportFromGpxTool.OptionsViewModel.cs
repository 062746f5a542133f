/*
 * Builds the options page for GPX import from a time-zone dictionary parameter and an output
 * spatial reference parameter, and passes both to the base page. The time-zone parameter feeds a
 * selector that is wrapped by a collection button and also registered as a sub-page. The spatial
 * reference parameter drives a selector tied to the map source, which records which statistics
 * property changed it.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ImportFromGpx
{
    public sealed class OptionsViewModel : ParameterPageViewModel
    {
        private string _timeZoneTooltip;

        public OptionsViewModel(
            DictionaryParameter timeZoneInfoParameter,
            SpatialReferenceParameter outputSpatialReferenceParam,
            IMapHolder mapSource)
            : base([timeZoneInfoParameter, outputSpatialReferenceParam])
        {
            _title = Resources.GpxPropertiesTitle;
            var timeZoneItems = new CollectionItemSelectorViewModel(timeZoneInfoParameter);
            ItemsViewModel = new CollectionValuesButtonViewModel(timeZoneItems, false);
            OutputSpatialReferenceParam = outputSpatialReferenceParam;
            OutputSpatialReferenceControlVM = new SpatialReferenceSelectorViewModel(OutputSpatialReferenceParam, mapSource)
                { ChangedByStatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy };
            AddSubPage(timeZoneItems);
        }

        public CollectionValuesButtonViewModel ItemsViewModel { get; }

        public SpatialReferenceSelectorViewModel OutputSpatialReferenceControlVM { get; }

        public string TimeZoneTooltip
        {
            // A null or empty tooltip is replaced by the watermark resource and cached straight
            // into the field, bypassing SetProperty, so that substitution raises no change
            // notification.
            get => string.IsNullOrEmpty(_timeZoneTooltip)
                ? _timeZoneTooltip = Resources.TimeZoneTextWatermark
                : _timeZoneTooltip;
            set => SetProperty(ref _timeZoneTooltip, value);
        }

        private SpatialReferenceParameter OutputSpatialReferenceParam { get; }
    }
}
