/*
 * Keeps a most-recent list of data source items, newest first, trimmed by one entry whenever an
 * insert pushes it past three items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    public class DSMRecentsVM : ItemListControlViewModel
    {
        private const int MAX_ITEMS = 3;

        public DSMRecentsVM() { }

        public override string ClearCommandCaption => "Clear recent entries";

        public override void Add(DataSourceItem item)
        {
            Items.Insert(0, item); // newest first, so the last is the oldest
            // For example, adding a fourth item to three makes the count 4, so the last and oldest
            // item is passed to Remove.
            if (Items.Count > MAX_ITEMS)
            {
                DataSourceItem toRemove = Items.LastOrDefault();
                if (toRemove != null) { Remove(toRemove); }
            }
        }
    }
}
