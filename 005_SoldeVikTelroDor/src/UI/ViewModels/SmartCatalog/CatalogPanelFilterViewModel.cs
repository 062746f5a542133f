/*
 * Holds the filter state for a catalog panel: a display mode, a name filter text and a set of
 * content types toggled from three fixed values. Changing the name or the content types recomputes
 * the mode through UpdateDisplayType and raises FilterChanged. Choosing any mode other than
 * Filtered through SetDisplayTypeCommand clears both filters and raises the same event. User
 * actions also pass ComponentName and a StatisticsPropertyType to the SingletonHolder types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Extensions;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;


namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public sealed class CatalogPanelFilterViewModel : BaseViewModel
    {
        public string ComponentName { get; set; }

        public bool CanFilterByName { get; set; } = true;
        public bool CanFilterByContentType { get; set; } = true;
        public event EventHandler FilterChanged;

        private void RaiseFilterChanged() => FilterChanged?.Invoke(this, EventArgs.Empty);

        private ElementsDisplayType _displayType;
        public ElementsDisplayType DisplayType
        {
            get => _displayType;
            set => SetProperty(ref _displayType, value, () => DisplayType);
        }

        private ICommand _setDisplayTypeCommand;
        public ICommand SetDisplayTypeCommand =>
            _setDisplayTypeCommand ??= new RelayCommand(param =>
            {
                // The command parameter must be an ElementsDisplayType; any other type fails the
                // cast.
                var value = (ElementsDisplayType)param;

                DisplayType = value;

                // Only the default mode records UseFilter here.
                if (DisplayType == default(ElementsDisplayType))
                {
                    SingletonHolder2475.Record(ComponentName, StatisticsPropertyType.UseFilter, DisplayType);
                    SingletonHolder2265.RecordEnd(ComponentName, false);
                }

                if (DisplayType != ElementsDisplayType.Filtered)
                {
                    // This writes the field directly instead of going through NameFilter. The
                    // setter would call UpdateDisplayType while ContentTypes may still be
                    // non-empty, which would switch the mode back to Filtered.
                    SetProperty(ref _nameFilter, string.Empty, () => NameFilter);
                    // The list raises no notifications of its own, so the view is told manually,
                    // and only when something was actually removed.
                    if (ContentTypes.Any())
                    {
                        ContentTypes.Clear();
                        OnPropertyChanged(nameof(ContentTypes));
                        OnPropertyChanged(nameof(OtherContentTypeSelected));
                    }

                    // This is raised once after both filters are cleared, even when they were
                    // already empty.
                    RaiseFilterChanged();
                }
            });

        /// <summary>
        /// Any active filter forces Filtered. With no filters, Filtered falls back to All, and
        /// other modes are kept. For example, with NameFilter set to "abc" the mode becomes
        /// Filtered; clearing it with no content types gives All.
        /// </summary>
        private void UpdateDisplayType()
        {
            if (ContentTypes.Any() || !string.IsNullOrEmpty(NameFilter))
            {
                DisplayType = ElementsDisplayType.Filtered;
            }
            else if (DisplayType == ElementsDisplayType.Filtered)
            {
                DisplayType = ElementsDisplayType.All;
            }
        }


        /// <summary>
        /// The list is changed only in place and never replaced.
        /// </summary>
        public IList<DatasetContentType> ContentTypes { get; } = new List<DatasetContentType>();

        public string _nameFilter;
        public string NameFilter
        {
            get => _nameFilter;
            set
            {
                // SetProperty returns false for an unchanged value, so re-entering the same text
                // records nothing and raises no event.
                if (!SetProperty(ref _nameFilter, value, () => NameFilter)) return;

                SingletonHolder2255.RecordStart(ComponentName, StatisticsPropertyType.FilterByName);
                SingletonHolder2265.RecordEnd(ComponentName, false);

                UpdateDisplayType();
                RaiseFilterChanged();
            }
        }

        /// <summary>
        /// These are the three types that OtherContentTypeSelected checks.
        /// </summary>
        private static readonly IList<DatasetContentType> _otherFilters;

        static CatalogPanelFilterViewModel()
        {
            var list = new List<DatasetContentType>();

            list.Add(DatasetContentType.Multipoint);
            list.Add(DatasetContentType.Annotation);
            list.Add(DatasetContentType.Multipatch);


            _otherFilters = list;
        }

        public bool OtherContentTypeSelected
        {
            // This is true if any of the three types is selected; for example, ContentTypes =
            // [Annotation] gives true.
            get => _otherFilters.Any(t => ContentTypes.Contains(t));
            set { } // For binding
        }

        private ICommand _setContentTypeFilterCommand;
        public ICommand SetContentTypeFilterCommand =>
            _setContentTypeFilterCommand ??= new RelayCommand(param =>
            {    
                // This is recorded before the toggle, for every parameter, including ones the
                // switch ignores.
                SingletonHolder2475.Record(ComponentName, StatisticsPropertyType.FilterByContentType, param);
                SingletonHolder2265.RecordEnd(ComponentName, false);

                // The parameter is matched as a string. An unmatched value leaves ContentTypes
                // unchanged but still updates the mode and raises FilterChanged.
                switch (param)
                {
                    case "Multipoint":
                        // Remove returns false when the type is absent, so each call toggles it
                        // and no duplicates build up.
                        if (!ContentTypes.Remove(DatasetContentType.Multipoint)) ContentTypes.Add(DatasetContentType.Multipoint);
                        break;
                    case "Annotation":
                        if (!ContentTypes.Remove(DatasetContentType.Annotation)) ContentTypes.Add(DatasetContentType.Annotation);
                        break;
                    case "Multipatch":
                        if (!ContentTypes.Remove(DatasetContentType.Multipatch)) ContentTypes.Add(DatasetContentType.Multipatch);
                        break;
                }

                UpdateDisplayType();
                RaiseFilterChanged();
            });
    }
}
