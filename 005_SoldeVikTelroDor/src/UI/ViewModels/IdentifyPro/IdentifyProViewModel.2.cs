using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.View.AttachedBehavior;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SoldeVik.TelroDor.Internal;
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
                if (!SetProperty(ref _useDisplayExpression, value, () => UseDisplayExpression)) return;
                Model.UseDisplayExpr = value;
                Model.OnInternalModelChanged();
                //Persist
                ComponentName.WriteStatistics(StatisticsPropertyType.UseDisplayExpression, value);
                ComponentName.RecordEnd(false);
                if (_tocItems == null) return;
                _preventChangingContext = true;
                var selected = SelectedItem;
                //Update nodes
                foreach (var node in _tocItems)
                {
                    foreach (var obj in node.Objects)
                        obj.UpdateExpression(UseDisplayExpression);
                    node.ObjectsView.Refresh();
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
                Model.SortByName = value;
                Model.OnInternalModelChanged();
                ComponentName.WriteStatistics(StatisticsPropertyType.SortByName, value);
                ComponentName.RecordEnd(false);
                if (_tocItems == null) return;
                _preventChangingContext = true;
                var selected = SelectedItem;
                ListType = value ? ListSortType.SortByName : ListSortType.SortByDisplayId;
                foreach (var node in _tocItems)
                    node.SortChildren(value);
                SetSelectedItem(selected);
                _preventChangingContext = false;
            }
        }

        #endregion SortByName

        /***************************
         * Properties
         * *************************/
        public ICollectionView TocItems { get; }

        public TreeViewSelectionBehavior.IsChildOfPredicate HierarchyPredicate =>
             delegate (object nodeA, object nodeB)
            {
                if (nodeA is not IdentifyObjectViewModel obj) return false; //Exit
                if (nodeB is not TocItemViewModel tocItem) return false; //Exit
                var objModel = obj.Model;
                return tocItem.Objects.Any(o => o.Model == objModel);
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
                if (SetSelectedItem(value)) //Exit
                    OnSelectedItemChanged(value);
            }
        }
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
                if (_object != null && !new ObjectInfoViewModel[] { _object.AttributesInfo, _object.GeometryInfo, _object.RelationsInfo }[SelectedTabIndex].IsAvailable)
                    SelectedTabIndex = 0;
                NotifyChanges();
            }
        }
        #endregion ObjectContext

        private void ClearContent()
        {
            //Clear Children.
            var children = _tocItems.ToArray();
            this._tocItems.Clear();
            for (var i = 0; i < children.Length; i++)
            {
                children[i].RemoveMe();
            }
            ObjectContext = null; //Unselect the item.
        }

        public void Clear()
        {
            ClearContent();
            if (IdentifyType == IdentifyType.Custom) //Switch to Topmost if is custom.
                SetIdentifyType(IdentifyType.Topmost);
        }


        /*********************************
         * TOC Items Update
         * ******************************/
        public void UpdateTocItem(BasicFeatureLayerItem2 tocItem)
        {
            try
            {
                ITableItem curr1 = _oldTocItem;
                if (curr1 == null) return;
                _oldTocItem = null;
                UpdateToc(curr1, tocItem, _tocItems);
            }
            catch (Exception ex)
            {
                LoggerHelper.LogError(Resources.UpdateTocItemError, ex);
            }
        }
        private void UpdateToc(ITableItem oldTocItem, ITableItem newTocItem, ObservableCollection<TocItemViewModel> collection)
        {
            foreach (var node in collection)
            {
                if (node.Model == oldTocItem)
                    node.UpdateTocRequestDispatcher(newTocItem);
                foreach (var obj in node.Objects)
                {
                    var legendInfo = obj.LegendInfo;
                    if (legendInfo.HasValue)
                        UpdateToc(oldTocItem, newTocItem, legendInfo.Value);
                }
            }
        }
    }
}
