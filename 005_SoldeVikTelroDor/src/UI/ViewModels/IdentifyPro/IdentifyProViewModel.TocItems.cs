/*
 * Adds the table-of-contents side of the identify view model: two saved options that reshape the
 * result nodes, the tree selection and the object context it drives, clearing, and swapping a
 * layer item throughout the result tree. Each option setter saves the value and records it in
 * statistics before touching nodes. The _preventChangingContext flag lets option setters refresh
 * nodes and restore the selection without the detail pane switching objects.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.View.AttachedBehavior;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SoldeVik.TelroDor.Internal;
using System.Windows.Data;
using SoldeVik.TelroDor.Core.Customization_old;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool>, IAvailabilityChecker, IDisposable
    {
        /***************************
         * Properties with logic
         * *************************/
        #region UseDisplayExpression

        public bool UseDisplayExpression
        {
            get => _useDisplayExpression;
            set
            {
                // SetProperty returns false for an unchanged value, so nothing is saved, recorded
                // or refreshed twice.
                if (!SetProperty(ref _useDisplayExpression, value, () => UseDisplayExpression)) return;
                Model.UseDisplayExpression = value;
                ToolCustomizer.Save(Model);
                //Persist
                StatisticsManager.SetValue(ComponentName, StatisticsPropertyType.UseDisplayExpression, (object)value);
                StatisticsManager.CommitProperties(ComponentName);
                if (TocItemsCollection == null) return;
                // Refreshing views can drop the tree selection; the flag makes ObjectContext
                // ignore that, and the saved selection is restored before the flag is cleared, so
                // the detail pane keeps its object.
                _preventChangingContext = true;
                var selected = SelectedItem;
                //Update nodes
                foreach (var node in TocItemsCollection)
                {
                    foreach (var obj in node.Items)
                        obj.UseDisplayExpression = UseDisplayExpression;
                    // Each node's default view is refreshed so every item is redrawn with the new
                    // setting.
                    CollectionViewSource.GetDefaultView(node.Items).Refresh();
                }
                SetSelectedItem(selected);
                _preventChangingContext = false;
            }
        }

        #endregion UseDisplayExpression

        #region SortByName

        public bool SortByName
        {
            get => _sortByName;
            set
            {
                if (!SetProperty(ref _sortByName, value, () => SortByName)) return;
                Model.SortAscending = value;
                ToolCustomizer.Save(Model);
                StatisticsManager.SetValue(ComponentName, StatisticsPropertyType.SortByName, (object)value);
                StatisticsManager.CommitProperties(ComponentName);
                if (TocItemsCollection == null) return;
                _preventChangingContext = true;
                var selected = SelectedItem;
                // True gives Name ordering and false gives None; each node then re-sorts its own
                // items.
                SortType = value ? ListSortType.Name : ListSortType.None;
                foreach (var node in TocItemsCollection)
                    node.SortByName = value;
                SetSelectedItem(selected);
                _preventChangingContext = false;
            }
        }

        #endregion SortByName

        /***************************
         * Properties
         * *************************/
        public ICollectionView TocItems { get; }

        /// <summary>
        /// Answers whether nodeA sits under nodeB: true only when nodeA is a result object and
        /// nodeB is a layer node holding an item whose Model compares equal with ==; any other pair
        /// gives false.
        /// </summary>
        public TreeViewSelectionBehavior.IsChildOfPredicate HierarchyPredicate =>
             delegate (object nodeA, object nodeB)
            {
                if (nodeA is not IdentifyObjectViewModel obj) return false; //Exit
                if (nodeB is not TocItemViewModel tocItem) return false; //Exit
                var objModel = obj.Model;
                return tocItem.Items.Any(o => o.Model == objModel);
            };
        /***************************
         * SelectedItem
         * *************************/
        #region SelectedItem

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetSelectedItem(value);
            }
        }
        /// <summary>
        /// Returns false when unchanged. Null clears ObjectContext, a result object becomes the
        /// context, and any other selected type, such as a layer node, keeps the current context.
        /// </summary>
        private bool SetSelectedItem(object value) //Overriding SetProperty on our needs
        {
            //base
            if (!SetProperty(ref _selectedItem, value, () => SelectedItem)) return false;
            //extra logic
            var curr = _selectedItem;
            if (curr is null)
            {
                ObjectContext = null;
                return true;
            }
            if (_selectedItem is IdentifyObjectViewModel selected)
                ObjectContext = selected;

            return true;
        }
        #endregion SelectedItem
        /***************************
         * ObjectContext
         * *************************/
        #region ObjectContext

        public IdentifyObjectViewModel ObjectContext
        {
            get => _object;
            set
            {
                if (_preventChangingContext) return;
                if (!SetProperty(ref _object, value, () => ObjectContext)) return;
                // ObjectInfoSelectedIndex must be 0, 1 or 2 to pick attributes, geometry or
                // attachments. Example: with index 2 and a new object whose attachments are
                // unsupported, the index falls back to 0.
                if (_object != null && !new ObjectInfoViewModel[] { _object.Attributes, _object.Geometry, _object.Attachments }[ObjectInfoSelectedIndex].IsSupported)
                    ObjectInfoSelectedIndex = 0;
            }
        }
        #endregion ObjectContext

        private void ClearContent()
        {
            //Clear Children.
            TocItemsCollection.Clear();
            // Ignored while _preventChangingContext is set.
            ObjectContext = null; //Unselect the item.
        }

        public void Clear()
        {
            ClearContent();
            // A Custom identify type reverts to Topmost; other types are kept.
            if (IdentifyType == IdentifyType.Custom) //Switch to Topmost if is custom.
                IdentifyType = IdentifyType.Topmost;
        }


        /*********************************
         * TOC Items Update
         * ******************************/
        public void UpdateTocItem(BasicFeatureLayerItem2 tocItem)
        {
            try
            {
                ITableItem curr1 = _oldTocItem;
                // With no pending old item there is nothing to replace. It is cleared before the
                // walk so a later call cannot apply the same replacement again, even if the walk
                // throws.
                if (curr1 == null) return;
                _oldTocItem = null;
                UpdateToc(curr1, tocItem, TocItemsCollection);
            }
            catch (Exception ex)
            {
                Log.Error(ex, Resources.UpdateTocItemError);
            }
        }
        /// <summary>
        /// Depth-first: each node whose Model equals the old item is told to switch to the new one,
        /// then each object's related-records collection, when provided, is walked the same way, so
        /// nested matches are updated too.
        /// </summary>
        private void UpdateToc(ITableItem oldTocItem, ITableItem newTocItem, ObservableCollection<TocItemViewModel> collection)
        {
            foreach (var node in collection)
            {
                if (node.Model == oldTocItem)
                    node.UpdateTocRequestDispatcher(newTocItem);
                foreach (var obj in node.Items)
                {
                    var legendInfo = obj.Relates;
                    if (legendInfo.IsValueProvided)
                        UpdateToc(oldTocItem, newTocItem, legendInfo.Value);
                }
            }
        }
    }
}
