using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IdentifyPro;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    // The identify results handler that the constructor subscribes: the identified records, grouped under their layer or table
    public sealed partial class IdentifyProViewModel
    {
        private void OnIdentifyCompleted(object sender, ItemsChangedEventArgs2 e)
        {
            if (e.IsNew)
            {
                ClearObjects(false);
            }

            IdentifyObjectViewModel firstAdded = null;
            foreach (var group in (e.Items ?? []).GroupBy(x => x.Source))
            {
                var parent = TocItemsCollection.FirstOrDefault(x => Equals(x.Model, group.Key));
                if (parent == null)
                {
                    parent = new TocItemViewModel(group.Key, null) { SortByName = SortByName };
                    TocItemsCollection.Add(parent);
                }

                ProcessObjects(group, parent, ref firstAdded);
            }

            if (firstAdded != null)
            {
                SelectedItem = firstAdded;
            }
        }

        // The order of the listed objects (by name or as identified), set with SortByName
        public ListSortType SortType
        {
            get => _sortType;
            private set => SetProperty(ref _sortType, value);
        }
        private ListSortType _sortType;

        // The location of the pointer on the map, shown under the results (the pane hands it)
        public LocationViewModel LocationViewModel { get; set; }

        // Whether the active map shows a feature layer to identify (the pane sets it when the map view changes)
        public bool IsAnyVisibleFeatureLayer
        {
            get => _isAnyVisibleFeatureLayer;
            set => SetProperty(ref _isAnyVisibleFeatureLayer, value);
        }
        private bool _isAnyVisibleFeatureLayer;

        // The records that an edit deleted leave the results
        public void RemoveRecords(Func<IFeatureRecord, bool?> deleted) => RemoveObjects(TocItemsCollection, deleted);

        // The records that an edit modified are read again
        public void RefreshRecords(Predicate<IFeatureRecord> changed)
        {
            foreach (var obj in TocItemsCollection.SelectMany(x => x.Items).ToArray())
            {
                obj.Reload(changed);
            }
        }

        // A layer removed from the map leaves the results with its objects
        public void RemoveLayer(ITableItem layer)
        {
            var node = TocItemsCollection.FirstOrDefault(x => Equals(x.Model, layer));
            if (node == null) return;
            TocItemsCollection.Remove(node);
            Model.Remove(node.Items.Select(x => x.Model).ToArray());
            if (node.Items.Contains(ObjectContext)) SelectedItem = null;
        }

        // An object leaves its layer or table (and the layer the results once it is empty)
        private void RemoveObject(IdentifyObjectViewModel identifyObjectViewModel)
        {
            var owner = identifyObjectViewModel.Owner;
            owner.Items.Remove(identifyObjectViewModel);
            if (owner.Items.Count == 0) TocItemsCollection.Remove(owner);
            if (owner.Parent == null) Model.Remove(identifyObjectViewModel.Model);
            if (ObjectContext == identifyObjectViewModel) SelectedItem = null;
        }

        private bool NotIdentifying() => !IsBusy;

        // The object whose attributes are shown
        public object OpenAttributesOID => ObjectContext;

        public void CloseAttributes(object item)
        {
            if (Equals(ObjectContext, item)) SelectedItem = null;
        }

        // A click on a listed object or layer selects it; false when it is neither
        public Task<bool> SelectGeometryOfFeature(object item, bool changeSelection)
        {
            if (item is not IdentifyObjectViewModel && item is not TocItemViewModel) return Task.FromResult(false);
            if (changeSelection) SelectedItem = item;
            return Task.FromResult(true);
        }

        // Empties the results (and the tool's list of identified records with clearModel)
        private void ClearObjects(bool clearModel)
        {
            SelectedItem = null;
            TocItemsCollection.Clear();
            if (clearModel)
            {
                Model.Clear();
            }
        }
    }
}
