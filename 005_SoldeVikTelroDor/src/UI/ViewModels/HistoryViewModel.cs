/*
 * Adapts the item list view model to history entries by supplying the clear-history caption and
 * clearing favorite flags to match another list.
 */
using System.Linq;
using SoldeVik.TelroDor.Internal;

#nullable enable

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// View model for the history item list.
    /// </summary>
    public class HistoryViewModel : ItemListControlViewModel
    {
        #region Constructors

        public HistoryViewModel(System.Collections.ObjectModel.ObservableCollection<DataSourceItem> items) : base(items)
        {
        }

        #endregion Constructors

        #region Properties

        public override string ClearCommandCaption => UI.Properties.Resources.XtItemListControl_ClearHistory;

        #endregion Properties

        #region Public methods

        public override void Update(ItemListControlViewModel other)
        {
            // A null other leaves the list and its display unchanged.
            if (!(other is { }))
                return;

            // A history item loses its favorite flag if it is still flagged but missing from the
            // other list; Except matches by the items' equality, so this depends on how
            // DataSourceItem defines it.
            foreach (var item in Items.Where(item => item.IsFavorite).Except(other.Items))
                item.IsFavorite = false;
            Refresh();
        }

        #endregion Public methods
    }
}
