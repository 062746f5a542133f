/*
 * Wraps a list of domain filters in a WPF collection view and exposes one flag that says whether
 * all of them are active. Reading the flag checks every filter the view holds, and setting it
 * pushes the value to each filter. The flag's change notice is raised when the view's collection
 * changes, and also on demand through the command, because a single filter's IsActive changing
 * does not raise the view's CollectionChanged.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class DomainManagerFilterViewModel : BaseViewModel
    {
        private ICommand? _notifyAllActiveChanged = null;

        public DomainManagerFilterViewModel(IList<DomainFilterViewModel> filters)
        {
            // The list must also implement the non-generic IList, or this cast throws
            // InvalidCastException.
            Filters = new ListCollectionView((System.Collections.IList)filters);
            Filters.CollectionChanged += delegate (object? sender, NotifyCollectionChangedEventArgs e)
            {
                OnPropertyChanged(nameof(AreAllFiltersActive));
            };
        }

        public ICollectionView Filters { get; }

        public bool AreAllFiltersActive
        {
            get
            {
                var filters = Filters.OfType<DomainFilterViewModel>().ToList();
                // With no filters the flag reads false, whereas All alone would return true for an
                // empty list.
                if (filters.Count > 0)
                {
                    return filters.All(f => f.IsActive);
                }

                return false;
            }

            set
            {
                foreach (var filter in Filters.OfType<DomainFilterViewModel>())
                {
                    filter.IsActive = value;
                }
            }
        }

        public ICommand NotifyAllActiveChanged =>
            _notifyAllActiveChanged ??= new RelayCommand(_ =>
            {
                OnPropertyChanged(nameof(AreAllFiltersActive));
            });
    }
}
