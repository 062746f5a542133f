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
                var value = (ElementsDisplayType)param;

                DisplayType = value;

                if (DisplayType == default(ElementsDisplayType))
                {
                    SingletonHolder2475.RecordValue(ComponentName, StatisticsPropertyType.DisplayType, DisplayType);
                    SingletonHolder2265.RecordEnd(ComponentName, false);
                }

                if (DisplayType != ElementsDisplayType.Filtered)
                {
                    SetProperty(ref _nameFilter, string.Empty, () => NameFilter);
                    if (ContentTypes.Any())
                    {
                        ContentTypes.Clear();
                        NotifyPropertyChanged(nameof(ContentTypes));
                        NotifyPropertyChanged(nameof(OtherContentTypeSelected));
                    }

                    RaiseFilterChanged();
                }
            });

        private void UpdateDisplayType()
        {
            if (ContentTypes.Any() || NameFilter.IsNotEmpty())
            {
                DisplayType = ElementsDisplayType.Filtered;
            }
            else if (DisplayType == ElementsDisplayType.Filtered)
            {
                DisplayType = ElementsDisplayType.All;
            }
        }


        public IList<DatasetContentType> ContentTypes { get; } = new List<DatasetContentType>();

        public string _nameFilter;
        public string NameFilter
        {
            get => _nameFilter;
            set
            {
                if (!SetProperty(ref _nameFilter, value, () => NameFilter)) return;

                SingletonHolder2255.RecordStart(ComponentName, StatisticsPropertyType.FilterByName);
                SingletonHolder2265.RecordEnd(ComponentName, false);

                UpdateDisplayType();
                RaiseFilterChanged();
            }
        }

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
            get => _otherFilters.Any(t => ContentTypes.HasFlag(t));
            set { } // For binding
        }

        private ICommand _setContentTypeFilterCommand;
        public ICommand SetContentTypeFilterCommand =>
            _setContentTypeFilterCommand ??= new RelayCommand(param =>
            {    
                Task.Run(() => ObservableArgChanged(
                    ComponentName,
                    $"Set content filter {param}",
                    HasRunChanged(
                        ComponentName,
                        false,
                        nameof(ContentTypes),
                        Equals(param, "Multipoint")
                            ? StatisticsPropertyType.FilterByTypeMultipoint
                            : Equals(param, "Annotation")
                                ? StatisticsPropertyType.FilterByTypeAnnotation
                                : Equals(param, "Multipatch") 
                                   ? StatisticsPropertyType.FilterByTypeMultipatch
                                   : StatisticsPropertyType.FilterByTypeAny
                    )
                ));

                switch (param)
                {
                    case "Multipoint":
                        ContentTypes.ToggleFlag(DatasetContentType.Multipoint);
                        break;
                    case "Annotation":
                        ContentTypes.ToggleFlag(DatasetContentType.Annotation);
                        break;
                    case "Multipatch":
                        ContentTypes.ToggleFlag(DatasetContentType.Multipatch);
                        break;
                }

                UpdateDisplayType();
                RaiseFilterChanged();
            });
    }
}
