using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.MapContent
{
    // ReSharper disable once InconsistentNaming

    /// <summary>
    /// Filters the <see cref="TocElementViewModel"/>s depending on the filter properties.
    /// </summary>
    public sealed class MapContentFilter : BaseViewModel
    {
        // Events

        /// <summary>
        /// Occurs when filter is changed by the user.
        /// </summary>
        public event EventHandler FilterChanged;

        // Backing fields

        private string _nameFilter;
        private ElementsDisplayType _displayType;
        private ICommand _setDisplayTypeCommand;
        private ICommand _setDatasetContentTypeFilterCommand;
        private static IList<DatasetContentType> _otherFilters;
        private bool _selectableFilter;

        /// <summary>
        /// For calling event handlers when something changes.
        /// </summary>
        private void RaiseFilterChanged()
        {
            var handlers = FilterChanged;
            handlers?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets or sets a string used to filter layers by name.
        /// </summary>
        public string NameFilter
        {
            get => _nameFilter;
            set
            {
                var changed = SetProperty(ref _nameFilter, value);
                if (!changed) return;
                UpdateDisplayType();
                RaiseFilterChanged();
            }
        }

        /// <summary>
        /// Gets or sets the display type (all, filtered or selected).
        /// </summary>
        public ElementsDisplayType DisplayType
        {
            get => _displayType;
            set => SetProperty(ref _displayType, value);
        }

        /// <summary>
        /// Gets a collection of available content type filters.
        /// </summary>
        public IList<DatasetContentType> DatasetContentTypes { get; } = new List<DatasetContentType>(8);

        /// <summary>
        /// Gets a command used to set the <see cref="DisplayType"/>.
        /// </summary>
        public ICommand SetDisplayTypeCommand => _setDisplayTypeCommand ?? (_setDisplayTypeCommand = new RelayCommand2(param =>
        {
            DisplayType = (ElementsDisplayType)param;
            if (DisplayType == ElementsDisplayType.Filtered) return;

            // Switching to all or selected resets the filters
            SetProperty(ref _nameFilter, string.Empty, nameof(NameFilter));
            if (DatasetContentTypes.Any())
            {
                DatasetContentTypes.Clear();
                OnPropertyChanged(nameof(OtherLayerTypeFilterSelected));
                OnPropertyChanged(nameof(DatasetContentTypes));
            }
            SetProperty(ref _selectableFilter, false, nameof(SelectableFilter));
            RaiseFilterChanged();
        }));

        /// <summary>
        /// Updates the <see cref="DisplayType"/> property.
        /// </summary>
        private void UpdateDisplayType()
        {
            if (DatasetContentTypes.Any() || !string.IsNullOrEmpty(NameFilter) || SelectableFilter)
            {
                DisplayType = ElementsDisplayType.Filtered;
            }
            else if (DisplayType == ElementsDisplayType.Filtered)
            {
                // Only change if it was the filtering that changed the state
                DisplayType = ElementsDisplayType.All;
            }
            OnPropertyChanged(nameof(OtherLayerTypeFilterSelected));
        }

        /// <summary>
        /// Gets a command used to add or remove one of the <see cref="DatasetContentType"/> filters.
        /// </summary>
        public ICommand SetDatasetContentTypeFilterCommand => _setDatasetContentTypeFilterCommand ??
            (_setDatasetContentTypeFilterCommand = new RelayCommand2(param =>
            {
                var contentType = (DatasetContentType)param;
                if(DatasetContentTypes.Contains(contentType))
                {
                    DatasetContentTypes.Remove(contentType);
                }
                else
                {
                    DatasetContentTypes.Add(contentType);
                }

                OnPropertyChanged(nameof(OtherLayerTypeFilterSelected));
                UpdateDisplayType();
                RaiseFilterChanged();
            }));

        /// <summary>
        /// Gets or set a flag indicating whether the user can filter by name.
        /// </summary>
        public bool CanFilterByName { get; set; } = true;

        /// <summary>
        /// Gets or set a flag indicating whether the user can filter by content type (e.g. point, line, polygon, ...).
        /// </summary>
        public bool CanFilterByContentType { get; set; } = true;

        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Gets or sets a flag indicating if "other" filters are selected.
        /// </summary>
        public bool OtherLayerTypeFilterSelected
        {
            get => _otherFilters.Any(t => DatasetContentTypes.Contains(t));
            // Needed for UI toggle binding even though it's a read-only
            set { /* Do nothing */ }
        }

        /// <summary>
        /// Gets or sets a flag indicating if only selectable layers should be displayed.
        /// </summary>
        public bool SelectableFilter
        {
            get => _selectableFilter;
            set
            {
                var changed = SetProperty(ref _selectableFilter, value);
                if (!changed) return;
                UpdateDisplayType();
                RaiseFilterChanged();
            }
        }

        /// <summary>
        /// The filter delegate.
        /// </summary>
        /// <param name="obj">An object implementing <see cref="TocElementViewModel"/>.</param>
        /// <returns><c>true</c> or <c>false</c> depending on the filter options.</returns>
        public bool Filter(object obj)
        {
            var tocElement = (TocElementViewModel)obj;

            // Only selected elements are displayed
            if (DisplayType == ElementsDisplayType.Selected)
            {
                if (tocElement is TocGroupElementViewModel selectedGroup)
                {
                    selectedGroup.Children.Refresh();
                }
                return tocElement.IsSelected != false;
            }

            if (tocElement is TocGroupElementViewModel tocGroup)
            {
                // Check if any child layers are visible
                var childLayers = tocGroup.Children;
                childLayers.Refresh();
                return !childLayers.IsEmpty;
            }

            // Filter by name, including the names of the parent groups
            if (CanFilterByName && !FilterByName(tocElement, NameFilter) && !FilterParentsByName(tocElement, NameFilter))
            {
                return false;
            }

            // Filter by content type
            if (CanFilterByContentType && DatasetContentTypes.Any() && !FilterByContentType(tocElement, DatasetContentTypes))
            {
                return false;
            }

            // Filter by selection state
            return !SelectableFilter || FilterBySelectable(tocElement);
        }

        /// <summary>
        /// Checks if the <see cref="TocElementViewModel"/> should be displayed when filered by name.
        /// </summary>
        /// <param name="tocElement">The <see cref="TocElementViewModel"/> element.</param>
        /// <param name="nameFilter">The name filter.</param>
        /// <returns><c>true</c> or <c>false</c> depending on the name filter.</returns>
        private static bool FilterByName(TocElementViewModel tocElement, string nameFilter)
        {
            // Layer is visible if the name contains the name filter string
            return string.IsNullOrEmpty(nameFilter) ||
                tocElement.DisplayName.IndexOf(nameFilter.Trim(), StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// Checks if name of the parent matches the filter.
        /// </summary>
        /// <param name="tocElement">The <see cref="TocElementViewModel"/> element.</param>
        /// <param name="nameFilter">The name filter.</param>
        /// <returns><c>true</c> if the name of any parent contains the name filter.</returns>
        private static bool FilterParentsByName(TocElementViewModel tocElement, string nameFilter)
        {
            TocElementViewModel parentElement = tocElement.Parent;
            while (parentElement != null)
            {
                int index = parentElement.DisplayName.IndexOf(nameFilter.Trim(), StringComparison.InvariantCultureIgnoreCase);
                if (index >= 0) return true;
                parentElement = parentElement.Parent;
            }

            return false;
        }

        /// <summary>
        /// Checks if the <see cref="TocElementViewModel"/> should be displayed when filered by content type.
        /// </summary>
        /// <param name="tocElement">The <see cref="TocElementViewModel"/> element.</param>
        /// <param name="contentTypes">A collection of <see cref="DatasetContentType"/> that narrows the filter.</param>
        /// <returns>
        /// <c>true</c> or <c>false</c> depending on if the geometry type is found in the collection.
        /// </returns>
        private static bool FilterByContentType(TocElementViewModel tocElement, IList<DatasetContentType> contentTypes)
        {
            switch (tocElement.Model)
            {
                case IFeatureItem featureLayer:
                    if (featureLayer is TocAnnotationItem)
                    {
                        return contentTypes.Contains(DatasetContentType.Annotation);
                    }
                    switch (featureLayer.GeometryType)
                    {
                        case GeometryType.Point:
                            return contentTypes.Contains(DatasetContentType.Point);
                        case GeometryType.Polyline:
                            return contentTypes.Contains(DatasetContentType.Polyline);
                        case GeometryType.Polygon:
                            return contentTypes.Contains(DatasetContentType.Polygon);
                        case GeometryType.Multipoint:
                            return contentTypes.Contains(DatasetContentType.Multipoint);
                        case GeometryType.MultiPatch:
                            return contentTypes.Contains(DatasetContentType.Multipatch);
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Checks if the <see cref="TocElementViewModel"/> is selectable.
        /// </summary>
        /// <param name="tocElement">The <see cref="TocElementViewModel"/> element.</param>
        /// <returns><c>true</c> if the layer of the element is selectable.</returns>
        private static bool FilterBySelectable(TocElementViewModel tocElement)
        {
            return tocElement.Model.IsSelected;
        }

        static MapContentFilter()
        {
            var otherFilters = new[]
            {
                DatasetContentType.Multipoint, DatasetContentType.Annotation,
                DatasetContentType.Multipatch, DatasetContentType.Raster
            }.ToList();
            _otherFilters = otherFilters;
        }
    }
}
