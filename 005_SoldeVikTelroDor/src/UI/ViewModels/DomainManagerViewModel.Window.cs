using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using ArcGIS.Desktop.Catalog;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    // What the domain manager's window asks of its view model and no file holds, written from the window's calls.
    public sealed partial class DomainManagerViewModel
    {
        private string _busyMessage;

        /// <summary>The message of the work the window is busy with (its progress reporter sets it).</summary>
        public string BusyMessage
        {
            get => _busyMessage;
            set
            {
                if (string.Equals(_busyMessage, value))
                    return;
                OnPropertyChanging();
                _busyMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>Lets the user pick a geodatabase in the host's item dialog and loads its domains.</summary>
        public async Task BrowseDatabaseAsync()
        {
            var dialog = new OpenItemDialog { Title = Caption, Filter = ItemFilters.geodatabases, MultiSelect = false };
            if (dialog.ShowDialog() != true)
                return;
            string path = dialog.Items.FirstOrDefault()?.Path;
            if (!string.IsNullOrEmpty(path))
                await ChangeDatabase(path);
        }

        /// <summary>Edits copies of the domain filters in the filter window; on OK they replace the filters and the list is filtered again.</summary>
        public Task OpenFilterDialogAsync()
        {
            var filters = new ObservableCollection<DomainFilterViewModel>(Filters.Select(f => f.Clone()));
            var window = new DomainManagerFilterWindow
            {
                DataContext = new DomainManagerFilterViewModel(filters),
                Owner = Application.Current.MainWindow
            };
            if (WindowPersistence.ShowDialog(nameof(DomainManagerFilterWindow), window) == true)
            {
                Filters.Clear();
                foreach (DomainFilterViewModel filter in filters)
                    Filters.Add(filter);
                NotifyHasActiveCustomFiltersChanged();
                RefreshDomainsList();
            }
            return Task.CompletedTask;
        }
    }
}
