/*
 * Wraps one record as a node in an identify tree: its name is the object ID, or the display name
 * when display expressions are on. Related records load on demand, grouped by source into
 * TocItemViewModel owners, and each related record becomes a child IdentifyObjectViewModel. A list
 * of (table, object ID) pairs passed down the tree turns off relates for any record already on the
 * path above it. Changes to display expression, sorting, reload and selection reach only relates
 * that are already loaded. The attribute, geometry and attachment view models are created on first
 * access.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;
#nullable enable

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyObjectViewModel :
        BaseViewModel<IFeatureRecord>,
        ITocObject
    {
        public string _name;
        private bool _useDisplayExpression;
        private bool _sortByName;
        private AttributesViewModel? _attributes;
        private GeometryViewModel? _geometry;
        private AttachmentsViewModel? _attachments;

        public IdentifyObjectViewModel(IFeatureRecord model, TocItemViewModel owner, bool useDisplayExpression, IReadOnlyList<Tuple<ITableItem, long>>? ancestors)
        {
            Model = model;
            Owner = owner;
            _useDisplayExpression = useDisplayExpression;
            IsFeature = model.HasGeometry();
            // A record with geometry becomes a Feature node; a record without geometry becomes a
            // Row node.
            Type = IsFeature ? TocItemType.Feature : TocItemType.Row;
            ShowRelates = true;
            UpdateName();
            IsSelected = new AsyncProperties.AsyncProperty<bool>(model.GetIsSelectedAsync);
            // The lambda captures the constructor's ancestors and owner, so related items are
            // built from the path that was known when this node was created.
            Relates = new AsyncProperties.AsyncProperty<ObservableCollection<TocItemViewModel>>(() => LoadRelatedItemsAsync(ancestors, owner));
            // If GetChoicesAsync returns null, the comparison null > 0 is false, so HasAttachments
            // is true only for a non-empty array.
            HasAttachments = new AsyncProperties.AsyncProperty<bool>(async () => (await model.GetChoicesAsync())?.Length > 0);
        }

        private void ProcessObjects(IEnumerable<IFeatureRecord> objects, TocItemViewModel owner, List<Tuple<ITableItem, long>> ancestors)
        {
            // Only ancestors from the same table as this owner count. For example, if the path
            // holds (TableA, 7), a related TableA record with ID 7 gets ShowRelates false. Its
            // Relates then loads empty. The query is evaluated again for each object.
            var ancestorOids = ancestors.Where(x => Equals(x.Item1, owner.Model)).Select(x => x.Item2);

            // Process all objects
            foreach (var o in objects)
            {
                // Children inherit the current display expression setting and the shared ancestor
                // list, so relates that load later match their parent.
                var vm = new IdentifyObjectViewModel(o, owner, _useDisplayExpression, ancestors);
                vm.SortByName = SortByName;
                vm.ShowRelates = !ancestorOids.Contains(o.ObjectId);
                owner.Items.Add(vm);
            }
        }

        public bool IsExpanded { get; set; }

        private static void Sort(ListSortType sortType, ObservableCollection<TocItemViewModel> collection)
        {
            // A null or empty collection returns without touching its view.
            if (collection == null || collection.Count == 0) return;
            var view = CollectionViewSource.GetDefaultView(collection);
            // Existing descriptions are cleared first, so ListSortType.None leaves the view
            // unsorted.
            view.SortDescriptions.Clear();
            if (sortType == ListSortType.Name)
            {
                var sort = view.SortDescriptions;
                sort.Add(new SortDescription("", ListSortDirection.Ascending));
            }
        }

        internal long ID => Model.ObjectId;

        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private void UpdateName()
        {
            // Default to object ID
            var name = Model.ObjectId.ToString();

            // Then to display field
            if (_useDisplayExpression)
            {
                // Blocks until the display name is available. A null, empty or whitespace result
                // keeps the object ID.
                var displayName = Geoprocessing.AsyncUtil.RunSync(Model.GetDisplayNameAsync);
                if (!string.IsNullOrWhiteSpace(displayName))
                    name = displayName;
            }

            // Assigns the field directly, so no change notification is raised. UpdateNameAsync
            // goes through the Name setter instead.
            _name = name;
        }

        private async Task UpdateNameAsync()
        {
            // Default to object ID
            var name = Model.ObjectId.ToString();

            // Then to display field
            if (_useDisplayExpression)
            {
                var displayName = await Model.GetDisplayNameAsync();
                if (!string.IsNullOrWhiteSpace(displayName))
                    name = displayName;
            }

            Name = name;
        }

        public TocItemType Type { get; }
        public bool IsFeature { get; }

        internal bool UseDisplayExpression
        {
            set
            {
                if (SetProperty(ref _useDisplayExpression, value))
                {
                    // The rename is started and not awaited, so Name can change after this setter
                    // returns.
                    _ = UpdateNameAsync();
                    // Relates that are not loaded yet are skipped. Their children pick up the new
                    // value later through ProcessObjects.
                    if (Relates.IsValueProvided)
                        foreach (var item in Relates.Value)
                        {
                            // The cast holds because ProcessObjects adds only
                            // IdentifyObjectViewModel items to an owner.
                            foreach (IdentifyObjectViewModel i in item.Items)
                                i.UseDisplayExpression = _useDisplayExpression;
                            // Refreshing the view makes bound lists show the renamed children.
                            CollectionViewSource.GetDefaultView(item.Items).Refresh();
                        }
                }
            }
        }

        internal bool SortByName
        {
            get => _sortByName;
            set
            {
                if (SetProperty(ref _sortByName, value))
                {
                    if (Relates.IsValueProvided == false) return;
                    // Re-sorts the top-level owners, then passes the setting to each owner for its
                    // own items.
                    Sort(SortByName ? ListSortType.Name : ListSortType.None, Relates.Value);
                    foreach (var relateOwner in Relates.Value)
                        relateOwner.SortByName = value;
                }
            }
        }

        public AsyncProperties.AsyncProperty<bool> IsSelected { get; }

        private bool ShowRelates { get; set; }
        public AsyncProperties.AsyncProperty<ObservableCollection<TocItemViewModel>> Relates { get; }

        internal void RefreshRelates()
        {
            Relates.Refresh();
        }

        private async Task<ObservableCollection<TocItemViewModel>> LoadRelatedItemsAsync(IReadOnlyList<Tuple<ITableItem, long>>? parents, TocItemViewModel owner)
        {
            var collection = new List<TocItemViewModel>();
            // When this record already appears on its ancestor path, the result is an empty
            // collection, which ends the recursion.
            if (ShowRelates)
            {
                var relatedObjects = await Model.GetRelatedRecordsAsync();
                if (relatedObjects != null && relatedObjects.Length != 0)
                {
                    // The parents list is copied, so adding this node does not change the list
                    // held by siblings or parents.
                    var ancestors = parents == null
                        ? new List<Tuple<ITableItem, long>>()
                        : new List<Tuple<ITableItem, long>>(parents);
                    // This node is recorded as (its owner's table, its object ID) for all
                    // descendants.
                    ancestors.Add(Tuple.Create(owner.Model, Model.ObjectId));
                    // Records are grouped by Source, and each group gets one owner node.
                    foreach (var group in relatedObjects.GroupBy(x => x.Source))
                    {
                        TocItemViewModel? relateOwner;
                        var mapMember = group.Key;
                        relateOwner = collection.FirstOrDefault(x => Equals(x.Model, mapMember));
                        if (relateOwner == null)
                        {
                            relateOwner = new TocItemViewModel(mapMember, this);
                            relateOwner.SortByName = SortByName;
                            ProcessObjects(group, relateOwner, ancestors);
                            // A new owner is kept only if it received at least one item.
                            if (relateOwner.Items.Count > 0)
                                collection.Add(relateOwner);
                            continue;
                        }
                        // When an owner with an equal model already exists, this group's records
                        // are appended to it.
                        ProcessObjects(group, relateOwner, ancestors);
                    }
                }
            }

            var sortedCollection = new ObservableCollection<TocItemViewModel>(collection);
            // Sorting is applied to the new collection before it is returned, so it matches the
            // current SortByName.
            Sort(SortByName ? ListSortType.Name : ListSortType.None, sortedCollection);
            return sortedCollection;
        }

        public AsyncProperties.AsyncProperty<bool> HasAttachments { get; }

        public void Reload(Predicate<IFeatureRecord> changed)
        {
            // Nodes that the predicate rejects are left unchanged, along with their subtree.
            if (changed(Model) is false) return;

            // Update this
            _ = UpdateNameAsync();
            // Reading these properties creates the tab view models if they do not exist yet, so
            // each one is reloaded.
            Attributes.Reload();
            Geometry.Reload();
            Attachments.Reload();

            // Update TOC
            if (Relates.IsValueProvided == false) return;
            var relates = Relates.Value;
            // Only owners whose model is a MapMemberItem2 pass the reload down to their child
            // records.
            foreach (var item in relates.Where(x => x.Model is MapMemberItem2))
                foreach (IdentifyObjectViewModel i in item.Items)
                    i.Reload(changed);
        }

        /// <summary>
        /// Each tab view model is created on first access and then reused.
        /// </summary>
        public AttributesViewModel Attributes => _attributes ??= new AttributesViewModel(this, new AttributesFilterViewModel());
        public GeometryViewModel Geometry => _geometry ??= new GeometryViewModel(this);
        public AttachmentsViewModel Attachments => _attachments ??= new AttachmentsViewModel(this);

        internal TocItemViewModel Owner { get; }

        // The geometry tab shows a feature's shape
        internal bool IsSupportedGeometry() => IsFeature;

        // An edit of the display field renames the object
        internal void ReValidateIdentifySelectionRequest() => _ = UpdateNameAsync();

        internal void UpdateSelection()
        {
            // Re-queries this record's selection, then repeats for every loaded related record
            // down the tree.
            IsSelected.Refresh();
            if (Relates.IsValueProvided == false) return;
            var result = Relates.Value;
            var objects = result.SelectMany(x => x.Items).OfType<IdentifyObjectViewModel>();
            foreach (var item in objects)
                item.UpdateSelection();
        }

        internal void UpdateParent(ITableItem newTocItem)
        {
            // Moves the record to the new source, then renames it, since the display name may
            // depend on the source.
            Model.Source = newTocItem;
            _ = UpdateNameAsync();
        }
    }
}
