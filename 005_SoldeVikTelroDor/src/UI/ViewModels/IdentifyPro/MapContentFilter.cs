/*
 * Holds the name, layer-content-type and selectable filter settings for a table-of-contents tree
 * of map elements, and supplies the predicate that decides whether each element is shown. Changing
 * any filter raises FilterChanged and recomputes DisplayType, which becomes Filtered while a
 * filter is active and falls back to All when every filter is cleared. Filter is meant to run per
 * element: groups are judged by whether any child survives a refresh of their own child view, and
 * leaf elements must pass name, content-type and selectable checks in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class MapContentFilter : BaseViewModel
    {
        /// <summary>
        /// Raised after any filter value changes, before DisplayType is recomputed, so listeners
        /// can refresh their views.
        /// </summary>
        public event EventHandler FilterChanged;

        private void RaiseFilterChanged()
        {
            // The delegate is copied to a local so a handler removed between the null check and
            // the call cannot cause a null invocation.
            var FilterChanged = this.FilterChanged;
            if (FilterChanged == null)
                return;

            FilterChanged(this, EventArgs.Empty);
        }

        private bool canFilterByName = true;
        public bool CanFilterByName
        {
            get => canFilterByName;
            set => canFilterByName = value;
        }

        private string _nameFilter = null;
        public string NameFilter
        {
            get => _nameFilter;
            set
            {
                // SetProperty reports a change only when the value differs, so assigning the same
                // text again raises nothing.
                if (SetProperty(ref _nameFilter, value))
                {
                    RaiseFilterChanged();
                    UpdateDisplayType();
                }
            }
        }

        private ElementsDisplayType _displayType = ElementsDisplayType.All;
        public ElementsDisplayType DisplayType
        {
            get => _displayType;
            set => SetProperty(ref _displayType, value);
        }

        private ICommand _setDisplayTypeCommand;
        public ICommand SetDisplayTypeCommand
        {
            get => _setDisplayTypeCommand ?? (_setDisplayTypeCommand = new RelayCommand(SetDisplayType));
        }

        /// <summary>
        /// Any active filter forces Filtered; when all filters are cleared only a Filtered mode
        /// reverts to All, so a Selected mode is left as it was.
        /// </summary>
        private void UpdateDisplayType()
        {
            if (LayerContentTypes.Any() || !string.IsNullOrEmpty(NameFilter) || SelectableFilter)
                DisplayType = ElementsDisplayType.Filtered;
            else if (DisplayType == ElementsDisplayType.Filtered)
                DisplayType = ElementsDisplayType.All;

            // OtherLayerTypeFilterSelected has no backing field, so it is re-announced here after
            // every content-type change.
            OnPropertyChanged(nameof(OtherLayerTypeFilterSelected));
        }

        #region Filter by LayerContentType

        private bool canFilterByLayerContentType = true;
        public bool CanFilterByLayerContentType
        {
            get => canFilterByLayerContentType;
            set => canFilterByLayerContentType = value;
        }

        private readonly IList<LayerContentType> layerContentTypes = new List<LayerContentType>();
        public IList<LayerContentType> LayerContentTypes => layerContentTypes;

        private ICommand _setLayerContentTypeFilterCommand;
        /// <summary>
        /// Toggles the passed LayerContentType: clicking Point once adds it, clicking it again
        /// removes it; a parameter of another type fails the cast.
        /// </summary>
        public ICommand SetLayerContentTypeFilterCommand =>
            _setLayerContentTypeFilterCommand ??
            (_setLayerContentTypeFilterCommand = new RelayCommand(param =>
                {
                    LayerContentType contentType = (LayerContentType) param;
                    if (LayerContentTypes.Contains(contentType))
                        LayerContentTypes.Remove(contentType);
                    else
                        LayerContentTypes.Add(contentType);

                    OnPropertyChanged(nameof(LayerContentTypes));
                    RaiseFilterChanged();
                    UpdateDisplayType();
                }));

        /// <summary>
        /// These four types are reported together as one "other" flag.
        /// </summary>
        private static List<LayerContentType> _otherFilters = new List<LayerContentType>
        {
            LayerContentType.Multipoint,
            LayerContentType.Annotation,
            LayerContentType.Multipatch,
            LayerContentType.Raster
        };
        public bool OtherLayerTypeFilterSelected
        {
            // True when at least one of the "other" types is in the current content-type set; the
            // setter ignores assigned values.
            get => _otherFilters.Any(t => LayerContentTypes.Contains(t));
            set { }
        }

        #endregion

        #region Filter by Selectable

        private bool _selectableFilter = false;
        public bool SelectableFilter
        {
            get => _selectableFilter;
            set
            {
                if (SetProperty(ref _selectableFilter, value))
                {
                    RaiseFilterChanged();
                    UpdateDisplayType();
                }
            }
        }

        #endregion

        /// <summary>
        /// In Selected mode only selection matters; otherwise a leaf must pass every enabled
        /// filter, and the first failing check rejects it.
        /// </summary>
        public bool Filter(object obj)
        {
            var item = (TocElementViewModel)obj;

            if (DisplayType == ElementsDisplayType.Selected)
            {
                if (item is TocGroupElementViewModel selectedGroup)
                    selectedGroup.Children.Refresh(); // refresh filtered children to be able to check whether group or all or nothing selected

                // A group whose children are partly selected reports null, and null passes, so
                // partly selected groups stay visible.
                return item.IsSelected != false;
            }

            if (item is TocGroupElementViewModel group)
            {
                // Refreshing re-evaluates the group's own child view, so the group is shown only
                // while at least one child remains after filtering.
                group.Children.Refresh();
                return !group.Children.IsEmpty;
            }

            if (CanFilterByName)
            {
                // FilterParentsByName is reached only when the text is non-empty, because an empty
                // filter already passes FilterByName; an element named "Main" inside a group named
                // "Roads" passes for the text "road".
                if (!FilterByName(item, NameFilter) && !FilterParentsByName(item, NameFilter))
                    return false;
            }

            if (CanFilterByLayerContentType)
            {
                // An empty content-type set means no restriction, so this check applies only once
                // a type has been chosen.
                if (LayerContentTypes.Any() && !FilterByContentType(item, LayerContentTypes))
                    return false;
            }

            // Selectable is checked last, so it only narrows elements that already passed the name
            // and type checks.
            if (SelectableFilter)
                return FilterBySelectable(item);

            return true;
        }
        /// <summary>
        /// A null or empty filter matches everything; otherwise the match is a case-insensitive
        /// substring search.
        /// </summary>
        private static bool FilterByName(TocElementViewModel tocElement, string nameFilter)
        {
            return string.IsNullOrEmpty(nameFilter) ||
                   tocElement.Name.IndexOf(nameFilter.ToLower(), StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
        private static bool FilterParentsByName(TocElementViewModel tocElement, string nameFilter)
        {
            // Walks every ancestor up to the root, so a match at any level of nesting keeps the
            // element.
            var parent = tocElement.GetParent();
            while (parent != null)
            {
                if (parent.Name.IndexOf(nameFilter.ToLower(), StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return true;

                parent = parent.GetParent();
            }

            return false;
        }
        private static bool FilterByContentType(TocElementViewModel tocElement, IList<LayerContentType> layerContentTypes)
        {
            // Items that are not feature layers never match a content-type filter, so they are
            // hidden while any type is selected.
            switch (tocElement.TocItem as BasicFeatureLayerTocItem)
            {
                case null:
                    return false;
                // Annotation layers are tested before the geometry switch, so they match only the
                // Annotation type, whatever their geometry.
                case AnnotationLayerTocItem _:
                    return layerContentTypes.Contains(LayerContentType.Annotation);
                default:
                    {
                        switch (((BasicFeatureLayerTocItem)tocElement.TocItem).GeometryType)
                        {
                            case Objects.Geometry.GeometryType.Point:
                                return layerContentTypes.Contains(LayerContentType.Point);
                            case Objects.Geometry.GeometryType.Polyline:
                                return layerContentTypes.Contains(LayerContentType.Polyline);
                            case Objects.Geometry.GeometryType.Polygon:
                                return layerContentTypes.Contains(LayerContentType.Polygon);
                            case Objects.Geometry.GeometryType.Multipoint:
                                return layerContentTypes.Contains(LayerContentType.Multipoint);
                            case Objects.Geometry.GeometryType.MultiPatch:
                                return layerContentTypes.Contains(LayerContentType.Multipatch);
                            // Geometry types with no LayerContentType counterpart never pass a
                            // content-type filter.
                            default:
                                return false;
                        }
                    }
            }
        }
        private static bool FilterBySelectable(TocElementViewModel tocElement) =>
            tocElement.TocItem.GetSelectable();
    }
}
