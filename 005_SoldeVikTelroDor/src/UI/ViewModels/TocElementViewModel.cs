/*
 * A view model wraps a map node as one entry of a table-of-contents tree, exposing its display
 * text, whether it gets an icon, and a three-state selection value kept in a private field and
 * surfaced through an async property. The toggle command reads that property and calls
 * SetIsSelected, which stores a changed value and then calls UpdateIsSelected. UpdateIsSelected
 * refreshes this node's property and, when asked, each ancestor's in turn up the Parent chain.
 * Derived types can override HasIcon, IsSelectable, IsSelected and SetIsSelected.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeVik.TelroDor.Common;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class TocElementViewModel : BaseViewModel
    {
        private ICommand _toggleIsSelected;
        /// <summary>
        /// Nullable to allow a third state; it starts false, and SetIsSelected here only ever
        /// writes true or false.
        /// </summary>
        private bool? _isSelected = false;

        public TocElementViewModel(IMapNode tocItem, TocElementViewModel parent)
        {
            if (tocItem is null)
            {
                throw new ArgumentNullException(nameof(tocItem));
            }

            TocItem = tocItem;
            DisplayName = tocItem.ToString();
            // The getter wraps the field's current value in a completed task, and false is passed
            // as the initial value.
            IsSelected = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<bool?>(() => Task.FromResult(_isSelected), false);
            Parent = parent;
        }

        public TocElementViewModel Parent { get; }

        public IMapNode TocItem { get; }

        public string DisplayName { get; }

        public virtual bool HasIcon
        {
            get
            {
                var item = TocItem;
                if (item is IRasterLayer)
                {
                    return true;
                }
                else if (item is IFeatureLayer)
                {
                    return true;
                }
                // Raster and feature layers always get an icon; other feature data layers get one
                // only for the geometry types listed below, and any other node gets none.
                if (!(item is IFeatureDataLayer layerItem))
                {
                    return false;
                }

                bool result;
                switch (layerItem.ShapeType)
                {
                    case GeometryType.Polyline:
                    case GeometryType.Polygon:
                    case GeometryType.Multipoint:
                    case GeometryType.MultiPatch:
                    case GeometryType.Point:
                        result = true;
                        break;
                    default:
                        result = false;
                        break;
                }

                return result;
            }
        }

        public virtual bool IsSelectable => true;

        public virtual AsyncProperties.AsyncProperty<bool?> IsSelected { get; }

        /// <summary>
        /// Built on first access and reused afterwards. Only a current value of false becomes true;
        /// true and null both become false, so null toggles to false.
        /// </summary>
        public ICommand ToggleIsSelected => _toggleIsSelected ??= SoldeVik.Mvvm.Commands.RelayCommand.Create<object>(async p =>
        {
            var value = await IsSelected;
            await SetIsSelected(value == false, true);
        });

        public override string ToString()
        {
            return DisplayName;
        }

        public virtual Task SetIsSelected(bool value, bool notifyParent = true)
        {
            // An unchanged value returns at once, so neither this node nor its parents are
            // refreshed.
            if (_isSelected == value)
            {
                return Task.CompletedTask;
            }

            _isSelected = value;
            this.UpdateIsSelected(notifyParent);
            return Task.CompletedTask;
        }

        public void UpdateIsSelected(bool updateParent = true)
        {
            IsSelected.Refresh();
            if (!updateParent)
            {
                return;
            }

            var parent = Parent;
            if (parent is null)
            {
                return;
            }

            // Passing true keeps the refresh climbing until it reaches a node whose Parent is
            // null.
            parent.UpdateIsSelected(true);
        }
    }
}
