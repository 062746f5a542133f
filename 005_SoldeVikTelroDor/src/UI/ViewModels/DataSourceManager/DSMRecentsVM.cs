using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    public class DSMRecentsVM : ItemListControlViewModel
    {
        private const int MAX_ITEMS = 3;

        public DSMRecentsVM() : base(ManagerType.Recent, false) { }

        public override string ClearCommandCaption => "Clear recent entries";

        public override void Add(DataSourceItem item)
        {
            base.Add(item);
            if (Items.Count > MAX_ITEMS)
            {
                DataSourceItem toRemove = Items.LastOrDefault();
                if (toRemove != null) { Remove(toRemove); }
            }
        }

        public override void Save()
        {
            ObservableCollection<DataSourceItem> olditems = Items;
            foreach (DataSourceItem item in olditems.Where(item => !item.IsTransient).ToList())
            {
                Items.RemoveEx(item);
            }
            base.Save();
        }

        public override void Update(ItemListControlViewModel other)
        {
            if (other is null) { return; }

            IEnumerable<DataSourceItem> oldItems = other.Items.Where(item => !item.IsTransient)
                                                              .Intersect(Items.Where(item => item.IsTransient));

            foreach (DataSourceItem item in oldItems)
            {
                Items.RemoveEx(item);
            }

            foreach (DataSourceItem item in other.Items.Where(item => item.IsTransient)
                                                       .Except(Items))
            {
                Items.AddEx(item);
            }
            Reset();
        }

        protected override void Clear()
        {
            foreach (DataSourceItem item in Items)
            {
                item.MarkedForRemoval = false;
            }
            UpdateFavoritesSource();
        }
    }
}
