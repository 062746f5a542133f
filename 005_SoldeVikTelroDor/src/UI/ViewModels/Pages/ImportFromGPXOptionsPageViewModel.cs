/*
 * Backs the GPX import options page, which has an output spatial reference picker and a time zone
 * choice. Both parameters go to the base page. The spatial reference control tags its changes with
 * the OutputSpatialReferenceChangedBy statistics property. The time zone collection is shown
 * through an item selector wrapped in a values button. The tooltip falls back to the time zone
 * watermark whenever it has no text of its own.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Events;
using ArcGIS.Desktop.Framework.Events;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    sealed public class ImportFromGPXOptionsPageViewModel : ParameterPageViewModel
    {
        /// <summary>
        /// Backing text for TimeZoneTooltip. Null or empty means the watermark is used instead.
        /// </summary>
        string _watermark;

        public ImportFromGPXOptionsPageViewModel(SoldeVik.TelroDor.Objects.IMapSource mapSource,
                                                 CoordinateSystemParameter outputSpatialReferenceParam,
                                                 CollectionParameter timeZoneInfoParameter
            ) : base(timeZoneInfoParameter, outputSpatialReferenceParam)
        {
            _title = Statistics.OutputSpatialReferenceTitle;

            OutputSpatialReferenceParam = outputSpatialReferenceParam;

            OutputSpatialReferenceControlVM = new SpatialReferenceControlViewModel(mapSource, OutputSpatialReferenceParam)
            {
                StatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy
            };

            var itemSelectorVM = new CollectionItemSelectorViewModel(timeZoneInfoParameter);
            ItemsViewModel = new CollectionValuesButtonViewModel(itemSelectorVM, false);
        }

        public CollectionValuesButtonViewModel ItemsViewModel { get; }
        public SpatialReferenceControlViewModel OutputSpatialReferenceControlVM { get; }

        public string TimeZoneTooltip
        {
            get
            {
                // Example: after the tooltip is set to "", the next read stores
                // TimeZoneTextWatermark and returns it, so later reads return that cached text.
                if (string.IsNullOrEmpty(_watermark))
                    return _watermark = TimeZoneTextWatermark;
                else
                    return _watermark;
            }
            // Changing and changed notifications surround the assignment. An empty value is
            // accepted but reads back as the watermark.
            set { OnPropertyChanging(nameof(TimeZoneTooltip)); _watermark = value; OnPropertyChanged(nameof(TimeZoneTooltip)); }
        }

        /// <summary>
        /// Private and read only once, when the spatial reference control is built.
        /// </summary>
        CoordinateSystemParameter OutputSpatialReferenceParam { get; }
    }
}
